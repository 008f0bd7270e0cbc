/*
 * Spawns a random cloud prefab at this object's position on a repeating timer. The started flag
 * keeps StartInvokeClouds from stacking a second schedule. The interval, from 6 to 8 seconds, is
 * drawn once each time spawning starts.
 */
using UnityEngine;

public class CloudSpawn : MonoBehaviour
{
    [SerializeField] GameObject[] clouds;

    private bool started;

    void Start()
    {
        started = false;
        StartInvokeClouds();
    }

    private void SpawnClouds()
    {
        Instantiate(clouds[Random.Range(0, clouds.Length)], transform.position, Quaternion.Euler(0, 90, 0));
    }

    public void StartInvokeClouds()
    {
        if (!started)
        {
            InvokeRepeating("SpawnClouds", 0, Random.Range(6f, 8f));
            started = true;
        }
    }

    public void StopInvokeClouds()
    {
        if (started)
        {
            CancelInvoke("SpawnClouds");
            started = false;
        }
    }
}
