/*
 * Builds a character shop. Start restores the saved selection and spawns a turned copy of each
 * character prefab in a row two units apart. It switches off their gameplay components and fills
 * ParamsScript.BoughtCharacters from PlayerPrefs. ChangeLeft and ChangeRight slide the whole row
 * so the current character sits at x = 0, and Update shows the money and hides the arrow at either
 * end. SelectCharacter selects an owned character or passes an unowned one to BuyCharacter.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using UnityEngine.SceneManagement;

public class StoreScript : MonoBehaviour
{
    /// <summary>
    /// Spawned copies are kept in the same order as characterList, so index i here matches prefab
    /// i; BuyCharacter and DeleteComponents rely on this.
    /// </summary>
    [SerializeField] List<GameObject> spawnedObj = new List<GameObject>();

    [SerializeField] private GameObject[] characterList;
    [SerializeField] private GameObject leftButton;
    [SerializeField] private GameObject rightButton;
    private int chrcount;
    /// <summary>
    /// Index of the character shown at x = 0, kept within 0 to characterList.Length - 1 by
    /// ChangeLeft and ChangeRight.
    /// </summary>
    public int currentchr;
    public int selectedchr;
    private GameObject moneyobj;
    [SerializeField] private AudioSource cash;

    void Start()
    {
        currentchr = 0;
        
        moneyobj = GameObject.FindGameObjectWithTag("Money");
        cash = GameObject.FindGameObjectWithTag("Cash").GetComponent<AudioSource>();
        // The saved selection wins over the default 0, so the last chosen or bought character is
        // kept between runs.
        if (PlayerPrefs.HasKey("SelectedChr"))
        {
            ParamsScript.playerindex = PlayerPrefs.GetInt("SelectedChr");
        }
        else
        {
            ParamsScript.playerindex = currentchr;
        }
        
        // Slots 0, 1 and 2 get fixed x values of 0, 2 and 4, and later slots go 2 units right of
        // the previous copy, so five characters sit at 0, 2, 4, 6 and 8.
        for (int i = 0; i < characterList.Length; i++)
        {
            chrcount = chrcount + 1;

            if (i == 0)
            {
                spawnedObj.Add(Instantiate(characterList[i], new Vector3(0, 0, 0), Quaternion.Euler(0, 180, 0)));
                DeleteComponents(i);
                // Characters 0 and 1 count as owned from the first run: with no saved key, their
                // index is added and stored so later runs read it back.
                if (PlayerPrefs.HasKey("BoughtCharacters" + i))
                {
                    ParamsScript.BoughtCharacters.Add(PlayerPrefs.GetInt("BoughtCharacters" + i));
                }
                else
                {
                    ParamsScript.BoughtCharacters.Add(i);
                    PlayerPrefs.SetInt("BoughtCharacters" + i, i);
                    PlayerPrefs.Save();
                }
            }
            else if (i == 1)
            {
                spawnedObj.Add(Instantiate(characterList[i], new Vector3(2, 0, 0), Quaternion.Euler(0, 180, 0)));
                DeleteComponents(i);
                if (PlayerPrefs.HasKey("BoughtCharacters" + i))
                {
                    ParamsScript.BoughtCharacters.Add(PlayerPrefs.GetInt("BoughtCharacters" + i));
                }
                else
                {
                    ParamsScript.BoughtCharacters.Add(i);
                    PlayerPrefs.SetInt("BoughtCharacters" + i, i);
                    PlayerPrefs.Save();
                }
            }
            else if (i == 2)
            {
                spawnedObj.Add(Instantiate(characterList[i], new Vector3(4, 0, 0), Quaternion.Euler(0, 180, 0)));
                DeleteComponents(i);
                // From index 2 on, a character is listed as owned only when a purchase has already
                // stored its key.
                if (PlayerPrefs.HasKey("BoughtCharacters" + i))
                {
                    ParamsScript.BoughtCharacters.Add(PlayerPrefs.GetInt("BoughtCharacters" + i));
                }
            }
            else
            {
                Vector3 pos = new Vector3(spawnedObj[i - 1].transform.position.x + 2, 0, 0);
                spawnedObj.Add(Instantiate(characterList[i], pos, Quaternion.Euler(0, 180, 0)));
                DeleteComponents(i);
                if (PlayerPrefs.HasKey("BoughtCharacters" + i))
                {
                    ParamsScript.BoughtCharacters.Add(PlayerPrefs.GetInt("BoughtCharacters" + i));
                }
            }
        }
    }

    private void Update()
    {
        moneyobj.GetComponent<TextMeshProUGUI>().text = ParamsScript.money.ToString();
        // The arrows are refreshed every frame, so the right one is hidden on the last character
        // and the left one on the first.
        if (currentchr == characterList.Length - 1)
        {
            rightButton.SetActive(false);
        }
        else
        {
            rightButton.SetActive(true);
        }
        if (currentchr == 0)
        {
            leftButton.SetActive(false);
        }
        else
        {
            leftButton.SetActive(true);
        }
    }

    /// <summary>
    /// Moving every copy 2 units left brings the next character to x = 0. For example, going from
    /// currentchr 1 to 2 moves character 2 from x 2 to x 0.
    /// </summary>
    public void ChangeRight()
    {
        if (currentchr >= characterList.Length - 1)
        {
            return;
        }

        else
        {
            currentchr += 1;

            for (int i = 0; i < spawnedObj.Count; i++)
            {
                spawnedObj[i].gameObject.transform.position = spawnedObj[i].gameObject.transform.position + new Vector3(-2f, 0f, 0);
            }
        }
    }

    /// <summary>
    /// Mirror of ChangeRight: every copy moves 2 units right, so the previous character lands on x
    /// = 0.
    /// </summary>
    public void ChangeLeft()
    {
        if (currentchr <= 0)
        {
            return;
        }

        else
        {
            currentchr -= 1;

            for (int i = 0; i < spawnedObj.Count; i++)
            {
                spawnedObj[i].gameObject.transform.position = spawnedObj[i].gameObject.transform.position + new Vector3(2, 0, 0);
            }
        }
    }

    public void SelectCharacter()
    {
        // Ownership is checked by index, because each stored owned value equals its character's
        // index.
        if (ParamsScript.BoughtCharacters.Contains(currentchr))
        {
            ParamsScript._player = characterList[currentchr];
            ParamsScript.playerindex = currentchr;
            PlayerPrefs.SetInt("SelectedChr", ParamsScript.playerindex);
            PlayerPrefs.Save();
        }
        else
        {
            BuyCharacter(currentchr);
        }
    }

    public void BuyCharacter(int num)
    {
        // The price is read from the CharacterScript on the prefab. With too little money nothing
        // changes and no sound plays.
        if (ParamsScript.money >= characterList[num].GetComponent<CharacterScript>().price)
        {
            ParamsScript.money -= characterList[num].GetComponent<CharacterScript>().price;
            PlayerPrefs.SetInt("MoneyCount", ParamsScript.money);
            // DeleteComponents set number on the copy to its index, so it equals num here.
            ParamsScript.BoughtCharacters.Add(spawnedObj[num].GetComponent<StoreAnimation>().number);
            PlayerPrefs.SetInt("BoughtCharacters" + spawnedObj[num].GetComponent<StoreAnimation>().number, spawnedObj[num].GetComponent<StoreAnimation>().number);
            ParamsScript.playerindex = num;
            PlayerPrefs.SetInt("SelectedChr", ParamsScript.playerindex);
            // One Save call writes the money, the owned key and the selection together.
            PlayerPrefs.Save();
            cash.Play();
        }
    }

    public void BackToGame()
    {
        // Loads the scene at build index 0.
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Turns a spawned copy into a display piece. Its Rigidbody is made kinematic so physics does
    /// not move it, and Moving and CubeBehaviour are disabled if present. StoreAnimation must
    /// exist, since it receives the index used as the owned-character id.
    /// </summary>
    void DeleteComponents(int i)
    {
        if (spawnedObj[i].GetComponent<Rigidbody>())
        {
            spawnedObj[i].GetComponent<Rigidbody>().isKinematic = true;
        }
        if (spawnedObj[i].GetComponent<Moving>())
        {
            spawnedObj[i].GetComponent<Moving>().enabled = false;
        }
        if (spawnedObj[i].GetComponent<CubeBehaviour>())
        {
            spawnedObj[i].GetComponent<CubeBehaviour>().enabled = false;
        }
        spawnedObj[i].GetComponent<StoreAnimation>().number = i;

    }
}
