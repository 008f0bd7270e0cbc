/*
 * Enemy behaviour: it walks toward the player and scores a point and a coin once it leaves the
 * field. After the player strikes it, it stops walking and uses raycasts to cost the player
 * health. A falling enemy that hits another enemy scores a combo point.
 */
using UnityEngine;

public class Moving : MonoBehaviour
{
    Count count;
    GameObject healthbar;
    CubeBehaviour cb;
    float speed;
    public bool fall;
    [SerializeField] GameObject comboObject;
    void Start()
    {
        transform.localRotation = Quaternion.Euler(0, 180, 0);
        fall = false;
        speed = 5;
        
        count = GameObject.FindGameObjectWithTag("Count").GetComponent<Count>();
        healthbar = GameObject.FindGameObjectWithTag("HealthBar");
        cb = GameObject.FindGameObjectWithTag("Player").GetComponent<CubeBehaviour>();
    }

    void Update()
    {
        // Integer division: a count of 30 gives speed 7, while counts of 20 and below keep the
        // starting 5.
        if(count.count > 20)
            speed = count.count / 4;
        // Once hit, the enemy is moved only by physics.
        if (!fall)
            transform.Translate(new Vector3(0, 0, speed) * Time.deltaTime);
        // Falling below y -5 or leaving x in -4..4 counts as knocked away.
        if(transform.position.y < -5 || transform.position.x < -4 || transform.position.x > 4 )
            {
                count.count++;
                ParamsScript.money++;
            Destroy(gameObject);
            }

    }

    private void FixedUpdate()
    {
        // A short forward ray from 1.4 above the pivot and an unbounded upward ray each cost one
        // health if they hit the player.
        if (fall)
        {
            RaycastHit hit;
            Vector3 start = new Vector3(transform.position.x, transform.position.y + 1.4f, transform.position.z);
            Ray ray1 = new Ray(start, transform.forward);
            // The health > 0 guard keeps the child index below at zero or higher.
            if (count.health > 0 && Physics.Raycast(ray1, out hit, 0.6f) && hit.collider.tag == "Player")
            {

                count.health--;
                
                // Decrement first, then hide the matching icon: health 3 becomes 2 and hides child
                // 2.
                healthbar.transform.GetChild(count.health).gameObject.SetActive(false);
                Handheld.Vibrate();

                RemoveAfterHit();
            }
            RaycastHit hit1;
            Ray ray = new Ray(transform.position, transform.up);
            if (count.health > 0 && Physics.Raycast(ray, out hit1) && hit1.collider.tag == "Player")
            {
                
                count.health--;

                healthbar.transform.GetChild(count.health).gameObject.SetActive(false);
                Handheld.Vibrate();
                Destroy(gameObject);
            }
            

            
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Finish")
            Destroy(gameObject);
    }
    private void OnCollisionEnter(Collision other)
    {
        // The combo pushes both enemies along the player's ray and clears fall, so this enemy
        // walks forward again.
        if (fall && other.gameObject.tag == "Enemy")
        {
            Rigidbody er = other.gameObject.GetComponent<Rigidbody>();
            er.AddForce(cb.ray * 150);
            Rigidbody erb = GetComponent<Rigidbody>();
            erb.AddForce(cb.ray * 150);
            Instantiate(comboObject, new Vector3(0, 0, 0), Quaternion.identity);
            count.count++;
            Debug.Log("double");
            fall = false;
        }
    }
    void RemoveAfterHit()
    {
        Destroy(gameObject);
    }
}
