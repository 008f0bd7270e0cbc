/*
 * Drifts along its local x axis every frame and removes itself once world z reaches -6.
 */
using UnityEngine;

public class CloudScript : MonoBehaviour
{
    [SerializeField] private float speed = 1;
    void Update()
    {
        transform.Translate(new Vector3(speed, 0, 0) * Time.deltaTime);
        if (transform.position.z <= -6)
            Destroy(gameObject);
    }
}
