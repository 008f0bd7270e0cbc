/*
 * Pulses a TextMeshPro label without end. FadeText and UnFadeText each cross-fade the alpha over
 * one second, flip isFade, then start the other, so the text fades out and back in every two
 * seconds. Fade picks the starting coroutine from isFade.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class TextCrossFade : MonoBehaviour
{
    TextMeshProUGUI txt;
    Color color;
    bool isFade;
    void Start()
    {
        isFade = false;
        txt = GetComponent<TextMeshProUGUI>();
        Fade();
    }

    IEnumerator FadeText()
    {
        if (!isFade)
        {
            txt.CrossFadeAlpha(0, 1, false);
            yield return new WaitForSeconds(1f);
            isFade = true;
            StartCoroutine(UnFadeText());
        }


    }

    IEnumerator UnFadeText()
    {
        if (isFade)
        {
            txt.CrossFadeAlpha(1, 1, false);
            yield return new WaitForSeconds(1f);
            isFade = false;
            StartCoroutine(FadeText());
        }

    }

    public void Fade()
    {
        StartCoroutine(isFade ? UnFadeText() : FadeText());
    }

}
