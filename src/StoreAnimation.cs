/*
 * Store preview for the character whose number matches StoreScript.currentchr. While selected, it
 * spins, shows its name, grows toward scale 22 and drives the select button. Otherwise it resets
 * its rotation and shrinks toward 12. Start and Update run only when a GameManager is present.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class StoreAnimation : MonoBehaviour
{
    Vector3 newScale;
    Vector3 oldScale;
    public int number;
    GameObject manager;
    [SerializeField] GameObject select;
    void Start()
    {
        newScale = new Vector3(22, 22, 22);
        oldScale = new Vector3(12, 12, 12);
        if (GameObject.FindGameObjectWithTag("GameManager"))
        {
            manager = GameObject.FindGameObjectWithTag("GameManager");
            select = GameObject.FindGameObjectWithTag("SelectButton");
        }
    }
    void Update()
    {

        if (GameObject.FindGameObjectWithTag("GameManager"))
        {
            if (manager.GetComponent<StoreScript>().currentchr == number)
            {
                transform.Rotate(Vector3.up * Time.deltaTime * 15);
                TextMeshProUGUI txt = GameObject.FindGameObjectWithTag("ChrName").GetComponent<TextMeshProUGUI>();
                txt.text = transform.GetComponent<CharacterScript>().name;
                GetBigger();
                // Characters that are not released hide the select button.
                if (transform.GetComponent<CharacterScript>().isReleased)
                {
                    select.SetActive(true);
                    SelectCharacter();
                }
                else
                    select.SetActive(false);
            }
            else
            {
                transform.localRotation = Quaternion.Euler(0, 180, 0);
                GetSmaller();
            }
        }
    }
    void GetBigger()
    {
        // Halves the gap every frame: 12 becomes 17, then 19.5, settling at 22.
        transform.localScale = Vector3.Lerp(transform.localScale, newScale, 0.5f);
    }
    void GetSmaller()
    {
        transform.localScale = Vector3.Lerp(transform.localScale, oldScale, 0.5f);
    }
    /// <summary>
    /// The button shows Selected in green for the equipped character, Select for one already
    /// bought, and otherwise the price.
    /// </summary>
    void SelectCharacter()
    {
        if (ParamsScript.playerindex == number)
        {
            select.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = "Selected";
            select.GetComponent<Image>().color = Color.green;
        }
        else
        {
            if (ParamsScript.BoughtCharacters.Contains(number))
            {
                select.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = "Select";
                select.GetComponent<Image>().color = Color.white;
            }
            else
            {
                select.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = transform.GetComponent<CharacterScript>().price.ToString();
                select.GetComponent<Image>().color = Color.white;
            }
        }
        
        
    }
}
