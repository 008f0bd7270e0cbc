/*
 * Drives the player from swipe input, where the first movement of each drag picks either a lane
 * change or a jump. Horizontal swipes set cb.ray and step target among one, two and three.
 * FixedUpdate then glides the player toward the target's x. An upward swipe pushes the player's
 * Rigidbody up while grounded. FixedUpdate also raycasts down from the player's first child to set
 * isJumping, and spins the player while airborne.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class Swipe : MonoBehaviour, IDragHandler, IBeginDragHandler
{
    [SerializeField] private AudioSource jumpsound;
    [SerializeField] private Transform green;
    [SerializeField] private GameObject one;
    [SerializeField] private GameObject two;
    [SerializeField] private GameObject three;
    [SerializeField] private GameObject target;
    private CubeBehaviour cb;
    private GameObject start;
    private GameObject obj;
    private Vector3 targetPos;
    public bool isJumping;
    [SerializeField] private GameObject jumpParticle;

    void Start()
    {
        jumpsound = GameObject.FindGameObjectWithTag("JumpSound").GetComponent<AudioSource>();
        green = GameObject.FindGameObjectWithTag("Player").transform;
        start = GameObject.FindGameObjectWithTag("StartButton");
        start.SetActive(false);
        cb = green.GetComponent<CubeBehaviour>();
        target = two;
        isJumping = false;
        obj = green.transform.GetChild(0).gameObject;
    }

    /// <summary>
    /// start is still null on the first enable, before Start runs, hence the check; later enables
    /// hide the start button again.
    /// </summary>
    void OnEnable()
    {
        if (start)
        {
            start.SetActive(false);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Only the drag's first delta is read, so one drag gives one action. The larger of x and y
        // decides between lane change and jump, and downward swipes do nothing.
        if (Mathf.Abs(eventData.delta.x) > Mathf.Abs(eventData.delta.y))
        {
            if (eventData.delta.x > 0)
            {
                cb.ray = Vector3.right;
                // A right swipe steps one lane right, from one to two or from two to three; at
                // three the target stays put.
                if (target != three)
                {
                    if (target == two)
                    {
                        target = three;
                    }
                    else
                    {
                        target = two;
                    }

                }
            }
            else
            {
                cb.ray = -Vector3.right;

                // A left swipe steps one lane left, from two to one or from three to two; at one
                // it stays.
                if (target != one)
                {
                    if (target == two)
                    {
                        target = one;
                    }
                    if (target == three)
                    {
                        target = two;
                    }
                    else
                    {
                        target = one;
                    }

                }
            }
        }
        else if (eventData.delta.y > 0)
        {
            Debug.Log("Up");
            // isJumping is cleared only when FixedUpdate's ray last touched Floor, so a jump can
            // start only from the ground.
            if (!isJumping)
            {
                cb.ray = Vector3.zero;
                // Acceleration mode ignores mass, and the force is applied for a single physics
                // step.
                green.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 1000, ForceMode.Acceleration);
                jumpsound.Play();
                StartCoroutine(SpawnJumpParticleSystem());
                Debug.Log("Up");
            }

        }
    }

    /// <summary>
    /// Kept although empty, because the event system sends OnBeginDrag only to handlers that also
    /// implement IDragHandler.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {

    }

    void FixedUpdate()
    {
        // Only x moves toward the target lane, at up to 20 units per second, while y and z are
        // left to physics.
        green.position = Vector3.MoveTowards(green.position, new Vector3(target.transform.position.x, green.position.y, green.position.z), Time.deltaTime * 20);
        Ray ray = new Ray(obj.transform.position, -Vector3.up);
        RaycastHit hit;
        // The player counts as grounded only when a collider tagged Floor lies within 1.1 units
        // below; a hit on any other tag leaves isJumping unchanged.
        if (Physics.Raycast(ray, out hit, 1.1f))
        {
            if (hit.collider.tag == "Floor")
            {
                isJumping = false;
                green.localRotation = Quaternion.Euler(0, 0, 0);
            }

        }
        else
        {
            isJumping = true;
            // While airborne the player spins 210 degrees per second, and landing resets its
            // rotation.
            green.Rotate(Vector3.up * Time.deltaTime * 210);
        }
    }
    IEnumerator SpawnJumpParticleSystem()
    {
        // Spawns the jump effect one unit above the player at z = 0 and destroys it after half a
        // second.
        GameObject obj = Instantiate(jumpParticle, new Vector3(green.transform.position.x, green.transform.position.y + 1, 0), Quaternion.identity);
        yield return new WaitForSeconds(0.5f);
        Destroy(obj);
    }
}
