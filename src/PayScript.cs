/*
 * Countdown bar for the pay-to-continue window. Count.Death sets time to 5, and fillAmount tracks
 * time / 5; for example, 2.5 seconds left gives 0.5. The label shows the current paycount. At
 * zero, the object destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class PayScript : MonoBehaviour
{
    [SerializeField] Image fillImage;
    [SerializeField] public float time;
    private float timeAmt = 5;
    Count count;
    TextMeshProUGUI textmesh;

    void Start()
    {
        // Child 0 holds the fill image and child 2 the cost label.
        fillImage = transform.GetChild(0).GetComponent<Image>();
        time = timeAmt;
        count = GameObject.FindGameObjectWithTag("Count").GetComponent<Count>();
        textmesh = transform.GetChild(2).GetComponent<TextMeshProUGUI>();
    }
    void Update()
    {
        if (time > 0)
        {
            time -= Time.deltaTime;
            fillImage.fillAmount = time / timeAmt;
            textmesh.text = count.paycount.ToString();
        }
        else
            Destroy(this.gameObject);
    }
}
