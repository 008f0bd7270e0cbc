/*
 * Floating combo text that plays the combo sound and grows its first child by 0.1 each frame. It
 * begins fading 0.3 seconds after Start, fades over one second, and is destroyed 1.3 seconds after
 * Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class ComboTextScript : MonoBehaviour
{
    TextMeshProUGUI txt;
    [SerializeField] AudioSource audios;
    GameObject child;
    void Start()
    {
        // The child's text component is needed later by CrossFade.
        if(transform.GetChild(0)){
            child = transform.GetChild(0).gameObject;
            txt = child.GetComponent<TextMeshProUGUI>();
        }
        audios = GameObject.FindGameObjectWithTag("ComboSound").GetComponent<AudioSource>();
        StartCoroutine(CrossFade());
        audios.Play();

    }
    void Update()
    {
        if(child)
            child.transform.localScale += new Vector3(0.1f, 0.1f);
    }
    IEnumerator CrossFade()
    {   
        
        yield return new WaitForSeconds(0.3f);
        txt.CrossFadeAlpha(0, 1f, false);
        yield return new WaitForSeconds(1f);
        Destroy(this.gameObject);
    }
}
