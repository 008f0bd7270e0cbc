/*
 * Pause button that swaps its sprite between pause and play. Pausing stops every spawner, hides
 * obj and disables each enemy's Moving so enemies freeze in place. Resuming reverses each step.
 * isPaused alone decides which branch runs.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class Pause : MonoBehaviour
{
    
    Image img;
    bool isPaused;
    [SerializeField] Sprite pause;
    [SerializeField] Sprite play;
    [SerializeField] GameObject[] spawners;
    [SerializeField] GameObject[] obj;

    void Start()
    {
        img = GetComponent<Image>();
        isPaused = false;
    }

    public void Change() {
        if (!isPaused)
        {
            img.sprite = play;
            isPaused = true;
            for (int i = 0; i < spawners.Length; i++)
            {
                spawners[i].GetComponent<Spawn>().StopInvoke();
            }
            for (int i = 0; i < obj.Length; i++)
                obj[i].SetActive(false);
            for (int i = 0; i < GameObject.FindGameObjectsWithTag("Enemy").Length; i++)
                GameObject.FindGameObjectsWithTag("Enemy")[i].GetComponent<Moving>().enabled = false;
        }
        else
        {
            img.sprite = pause;
            isPaused = false;
            for (int i = 0; i < spawners.Length; i++)
            {
                spawners[i].GetComponent<Spawn>().StartInvoke();
            }
            for (int i = 0; i < obj.Length; i++)
                obj[i].SetActive(true);
            for (int i = 0; i < GameObject.FindGameObjectsWithTag("Enemy").Length; i++)
                GameObject.FindGameObjectsWithTag("Enemy")[i].GetComponent<Moving>().enabled = true;
        }
    }
}
