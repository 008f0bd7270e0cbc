/*
 * When the player hits an enemy, marks it as falling so Moving stops advancing it, pushes it along
 * ray with a force of 150, and plays the camera's hit sound unless that sound is already playing.
 */
using UnityEngine;

public class CubeBehaviour : MonoBehaviour
{
    public Vector3 ray;
    AudioSource audiosource;
    void Start()
    {
        audiosource = Camera.main.GetComponent<AudioSource>();
    }
   private void OnCollisionEnter(Collision col){
        if(col.gameObject.tag == "Enemy"){
            Rigidbody enemyrb = col.gameObject.GetComponent<Rigidbody>(); 
            Moving mver = col.gameObject.GetComponent<Moving>();
            mver.fall = true;
            enemyrb.AddForce(ray * 150);
            if (!audiosource.isPlaying)
            {
                audiosource.Play();
            }
         } 
   }
}
