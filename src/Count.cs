/*
 * Runs one play session: it shows the score, tracks three hit points, and loads and saves coins,
 * best score and an ad counter in PlayerPrefs. Coins, record and the selected character are shared
 * with the store through ParamsScript's static fields. Moving raises count and lowers health; at
 * zero health, Update starts Death, which freezes play and opens a five-second pay-to-continue
 * bar. ContinueToPlay inside that window charges paycount and resumes play; otherwise Death calls
 * Die, which clears enemies, restores the menu and may show an ad. Start sets neither paycount nor
 * deathcount; SetDefaults does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class Count : MonoBehaviour
{
   public int count;
    public int health;
    /// <summary>
    /// Deaths this round; from the second death on, each one doubles paycount.
    /// </summary>
    public int deathcount;
    /// <summary>
    /// Coins needed to continue; SetDefaults sets 50, so successive deaths cost 50, 100, 200 and so
    /// on.
    /// </summary>
    public int paycount;
    public int advCount;
    [SerializeField] GameObject countobj;
    TextMeshProUGUI txt;
    TextMeshProUGUI txtrecord;
    TextMeshProUGUI txtmoney;
    [SerializeField] GameObject[] spawners;
    [SerializeField] GameObject[] obj;
    /// <summary>
    /// Menu objects, hidden while an ad plays and during the continue window, and shown again by
    /// Die and after an ad ends.
    /// </summary>
    [SerializeField] GameObject[] activeObj;
    [SerializeField] GameObject[] objdeath;
    [SerializeField] GameObject cube;
    [SerializeField] GameObject[] healthbar;
    [SerializeField] GameObject progressbar;
    [SerializeField] GameObject standardPlayer;
    AudioSource music;
    /// <summary>
    /// Latch set while an ad is showing so music and menu objects are restored only once, on the
    /// first frame after it ends.
    /// </summary>
    bool adsWasShowed;
    /// <summary>
    /// Set by ContinueToPlay; Death checks it after its wait to choose between ending quietly and
    /// calling Die.
    /// </summary>
    public bool flag;
    /// <summary>
    /// Keeps Die from fading the start button text more than once per round; SetDefaults clears it.
    /// </summary>
    bool isfade;
    [SerializeField] GameObject[] chrs;

    void Start()
    {
        adsWasShowed = false;
        // The ad counter is persisted so the every-third-death rule spans sessions.
        if (PlayerPrefs.HasKey("AdvCount")){
            advCount = PlayerPrefs.GetInt("AdvCount");
        } else {
            advCount = 0;
            PlayerPrefs.SetInt("AdvCount", advCount);
            PlayerPrefs.Save();
        }

        

        music = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_GAME_ID");
        }
        // Created only if no earlier load built it, so purchases from the store scene are kept.
        if(ParamsScript.BoughtCharacters == null)
            ParamsScript.BoughtCharacters = new List<int>();
        if (PlayerPrefs.HasKey("SelectedChr")){
            ParamsScript.playerindex = PlayerPrefs.GetInt("SelectedChr");
        } else {
            ParamsScript.playerindex = 0;
        }
        // A scene's placeholder player is replaced by the prefab of the saved character, placed at
        // the origin.
        if(GameObject.FindGameObjectWithTag("Player")){
            Destroy(GameObject.FindGameObjectWithTag("Player"));
            Instantiate(chrs[ParamsScript.playerindex], new Vector3(0,0,0), Quaternion.Euler(0, 0, 0));
        }
        flag = false;
        health = 3;
        txtrecord = GameObject.FindGameObjectWithTag("Record").GetComponent<TextMeshProUGUI>();
        txt = countobj.GetComponent<TextMeshProUGUI>();
        txtmoney = GameObject.FindGameObjectWithTag("Money").GetComponent<TextMeshProUGUI>();
        // Missing keys read as 0, so a fresh install starts with no record and no coins.
        ParamsScript.record = PlayerPrefs.GetInt("SaveCount");
        ParamsScript.money = PlayerPrefs.GetInt("MoneyCount");
        txtrecord.text = ParamsScript.record.ToString();
        txtmoney.text = ParamsScript.money.ToString();
    }

    void Update()
    {
        // While an ad plays, music stops and menu objects are hidden.
        if (Advertisement.isShowing)
        {
            music.Stop();
            for (int i = 0; i < activeObj.Length; i++)
                activeObj[i].SetActive(false);
            adsWasShowed = true;
        }
        if (!Advertisement.isShowing && adsWasShowed)
        {
            music.Play();
            for (int i = 0; i < activeObj.Length; i++)
                activeObj[i].SetActive(true);
            adsWasShowed = false;
        }
        // Looked up every frame because Start may have replaced the original player instance.
        cube = GameObject.FindGameObjectWithTag("Player");
        txt.text = count.ToString();
        // Death sets health back to 3 right away, so the coroutine starts once per death rather
        // than every frame.
        if (health == 0)
        {
           StartCoroutine(Death());
        }
        // Holding A wipes every saved preference and refreshes the labels from the now-empty
        // store.
        if (Input.GetKey(KeyCode.A))
        {
            PlayerPrefs.DeleteAll();
            ParamsScript.record = PlayerPrefs.GetInt("SaveCount");
            ParamsScript.money = PlayerPrefs.GetInt("MoneyCount");
            txtrecord.text = ParamsScript.record.ToString();
            txtmoney.text = ParamsScript.money.ToString();
        }
        // Holding Q adds 2000 coins per frame and saves them at once.
        if (Input.GetKey(KeyCode.Q))
        {
            ParamsScript.money += 2000;
            PlayerPrefs.SetInt("MoneyCount", ParamsScript.money);
            PlayerPrefs.Save();
            ParamsScript.money = PlayerPrefs.GetInt("MoneyCount");
            txtmoney.text = ParamsScript.money.ToString();
        }
    }

    /// <summary>
    /// Resets round state before a new run: counters, the cost of 50, three hit points, the labels
    /// read from storage and all health icons.
    /// </summary>
    public void SetDefaults()
    {
        deathcount = 0;
        paycount = 50;
        health = 3;
        count = 0;
        ParamsScript.record = PlayerPrefs.GetInt("SaveCount");
        ParamsScript.money = PlayerPrefs.GetInt("MoneyCount");
        txtrecord.text = ParamsScript.record.ToString();
        txtmoney.text = ParamsScript.money.ToString();
        isfade = false;
        for (int i = 0; i < healthbar.Length; i++)
            healthbar[i].SetActive(true);
    }
    /// <summary>
    /// Does nothing unless coins cover paycount. Stopping the waiting Death coroutine ends it
    /// without calling Die, so it can't end a later death's window.
    /// </summary>
    public void ContinueToPlay()
    {
        if (ParamsScript.money >= paycount)
        {
            StopAllCoroutines();
            flag = true;
            health = 3;

            for (int i = 0; i < healthbar.Length; i++)
                healthbar[i].SetActive(true);
            for (int i = 0; i < spawners.Length; i++)
            {

                spawners[i].GetComponent<Spawn>().StartInvoke();
            }
            // Death froze enemies by disabling their Moving scripts, so enabling them again
            // resumes them where they stand.
            for (int i = 0; i < GameObject.FindGameObjectsWithTag("Enemy").Length; i++)
                GameObject.FindGameObjectsWithTag("Enemy")[i].GetComponent<Moving>().enabled = true;
            for (int i = 0; i < obj.Length; i++)
                obj[i].SetActive(true);
            for (int i = 0; i < activeObj.Length; i++)
                activeObj[i].SetActive(false);
            progressbar.SetActive(false);
            // The check above guarantees coins stay at zero or above after the charge.
            ParamsScript.money -= paycount;
            PlayerPrefs.SetInt("MoneyCount", ParamsScript.money);
            PlayerPrefs.Save();
            Debug.Log("Money Saved");
            ParamsScript.money = PlayerPrefs.GetInt("MoneyCount");
            txtmoney.text = ParamsScript.money.ToString();
        }

    }
    /// <summary>
    /// Each unpaid death raises advCount; for example 2 becomes 3, and 3 % 3 == 0 shows an ad if
    /// one is ready and resets the counter to 0.
    /// </summary>
    void Die()
    {
        advCount++;
        PlayerPrefs.SetInt("AdvCount", advCount);
        PlayerPrefs.Save();
        for (int i = 0; i < spawners.Length; i++)
        {
            spawners[i].GetComponent<Spawn>().StopInvoke();
        }
        // Destroy takes effect at frame end, so the repeated tag search returns the same list
        // throughout the loop.
        for (int i = 0; i < GameObject.FindGameObjectsWithTag("Enemy").Length; i++)
            Destroy(GameObject.FindGameObjectsWithTag("Enemy")[i].gameObject);
        for (int i = 0; i < obj.Length; i++)
            obj[i].SetActive(false);
        for (int i = 0; i < activeObj.Length; i++)
            activeObj[i].SetActive(true);
        // The player is moved back to the origin for the next round.
        cube.transform.position = new Vector3(0, 0, 0);
        if (!isfade)
        {
            GameObject.FindGameObjectWithTag("StartButton").transform.GetChild(0).GetComponent<TextCrossFade>().Fade();
            isfade = true;
        }
        if (Advertisement.IsReady() && advCount % 3 == 0)
        {
            Advertisement.Show();
            advCount = 0;
            PlayerPrefs.SetInt("AdvCount", advCount);
            PlayerPrefs.Save();
        }
    }
    public IEnumerator Death()
    {
        // Coins collected this round are saved before the continue window opens.
        PlayerPrefs.SetInt("MoneyCount", ParamsScript.money);
        PlayerPrefs.Save();
        ParamsScript.money = PlayerPrefs.GetInt("MoneyCount");
        txtmoney.text = ParamsScript.money.ToString();
        flag = false;
        health = 3;
        deathcount++;
        // Example: after SetDefaults, the first death keeps 50 and the second raises it to 100.
        if (deathcount > 1)
        {
            paycount = paycount * 2;
        }
        for (int i = 0; i < spawners.Length; i++)
        {
            spawners[i].GetComponent<Spawn>().StopInvoke();
        }
        for (int i = 0; i < GameObject.FindGameObjectsWithTag("Enemy").Length; i++)
            GameObject.FindGameObjectsWithTag("Enemy")[i].GetComponent<Moving>().enabled = false;
        for (int i = 0; i < obj.Length; i++)
            obj[i].SetActive(false);
        for (int i = 0; i < activeObj.Length; i++)
            activeObj[i].SetActive(false);
        for (int i = 0; i < objdeath.Length; i++)
            objdeath[i].SetActive(true);
        progressbar.SetActive(true);
        // Restarts PayScript's countdown at five seconds to match the wait below.
        progressbar.GetComponent<PayScript>().time = 5;


        yield return new WaitForSeconds(5f);
        
            // Checked in case the coroutine is still running after a paid continue set flag.
            if (flag == true)
        {
            

            yield break;
        }
        
        else
        {
            progressbar.SetActive(false);
            // Not paying ends the round: Die clears the field and may show an ad, and the best
            // score is saved only if count beats it.
            Die();

            health = 3;
           
            PlayerPrefs.SetInt("MoneyCount", ParamsScript.money);
            PlayerPrefs.Save();
            Debug.Log("Money Saved");
            if (count > ParamsScript.record)
            {
                PlayerPrefs.SetInt("SaveCount", count);
                PlayerPrefs.Save();
                Debug.Log("Saved!");
            }
            ParamsScript.record = PlayerPrefs.GetInt("SaveCount");
            ParamsScript.money = PlayerPrefs.GetInt("MoneyCount");
            txtrecord.text = ParamsScript.record.ToString();
            txtmoney.text = ParamsScript.money.ToString();
        }
        
    }
    /// <summary>
    /// Destroys the current player, then loads scene index 1.
    /// </summary>
    public void ToStore(){
        Destroy(cube);
        SceneManager.LoadScene(1);
    }
}
