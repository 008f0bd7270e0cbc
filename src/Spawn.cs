/*
 * Spawner that instantiates a random enemy prefab here on a repeating timer. The started flag
 * stops duplicate schedules.
 */
using UnityEngine;

public class Spawn : MonoBehaviour
{
    [SerializeField] GameObject[] spawnObjects;
    GameObject cloudspawner;
    Count count;
    private bool started;
    float time, min, max;
    void Start()
    {
        started = false;
        time = Random.Range(3f, 5f);
        count = GameObject.FindGameObjectWithTag("Count").GetComponent<Count>();
    }

    void Update()
    {
        if (count.count > 20)
        {
            // Integer division: a count of 25 gives min 2 and max 3, so spawns come 2 to 3 seconds
            // apart; a count of 31 gives max 2 and falls back to 1 to 3 seconds.
            min = 50 / count.count;
            max = 90 / count.count;
            if (min >= 1 && max >= 3)
                time = Random.Range(min, max);
            else
                time = Random.Range(1f, 3f);
        }
    }
    private void SpawnObj()
    {
       
        Instantiate(spawnObjects[Random.Range(0,spawnObjects.Length)], transform.position, Quaternion.identity);
    }
    public void StartInvoke()
    {
        if (!started)
        {
            // The interval is read only here, so values from Update apply at the next start.
            InvokeRepeating("SpawnObj", Random.Range(1f, 3f), time);
            started = true;
            Debug.Log("started");
        }
    }

    public void StopInvoke()
    {
        if (started)
        {
            CancelInvoke("SpawnObj");
            started = false;
            Debug.Log("stopped");
        }
    }
}
