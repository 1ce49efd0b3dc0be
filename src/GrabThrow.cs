/*
 * Lets this body grab a tagged object it is touching by pressing the Grab key, carry it by copying
 * its own velocity onto it each frame, and throw it with a second press. OnCollisionStay2D starts
 * a grab and Update carries and throws. JustGrabbed keeps the grabbing press from also throwing.
 * Setting isTrigger on the thrown collider lets it leave this body, and OnTriggerExit2D sets it
 * back.
 */
using UnityEngine;

public class GrabThrow : MonoBehaviour
{
    public AudioClip throwSound;
    public float volume = 0.5f;
    AudioSource source;
    public float lowPitch = 0.75f;
    public float HighPitch = 1.25f;
    public string Control = "SPACE";
    bool grabbed;
    bool JustGrabbed;
    public float throw_speed = 5.0f;
    public string[] GrababbleObjects;
    Rigidbody2D rb2D;
    KeyCode Grab;
    // Start is called before the first frame update
    void Start()
    {
        source = gameObject.GetComponent<AudioSource>();
        // Any Control value other than SPACE or ENTER leaves Grab at KeyCode.None.
        if (Control == "SPACE")
        {
            Grab = KeyCode.Space;
        }
        else if (Control == "ENTER")
        {
            Grab = KeyCode.Return;
        }
    }
    



    // Update is called once per frame
    void Update()
    {
        if (grabbed)
        {
            if (rb2D)
            {
                rb2D.velocity = gameObject.GetComponent<Rigidbody2D>().velocity;
            }

            // The grabbing key press is still down in this frame's Update, so skipping one frame
            // keeps it from throwing at once.
            if (JustGrabbed)
            {
                JustGrabbed = false;
            }
            else if (Input.GetKeyDown(Grab)) 
            {
                grabbed = false;
                if (rb2D)
                {
                    rb2D.GetComponent<Collider2D>().isTrigger = true;
                    source.pitch = Random.Range(lowPitch, HighPitch);
                    source.PlayOneShot(throwSound, volume);
                    // The throw scales the carrier's own velocity: moving at (2,0) with
                    // throw_speed 5 gives (10,0).
                    rb2D.velocity = gameObject.GetComponent<Rigidbody2D>().velocity * throw_speed;
                    
                }

            }
            
            
        }

    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        bool CanBeGrabbed = false;
        for (int i = 0; i < GrababbleObjects.Length; i++)
        {
            if(collision.gameObject.tag == GrababbleObjects[i])
            {
                CanBeGrabbed = true;
            }
        }

        if (Input.GetKeyDown(Grab) && CanBeGrabbed && !grabbed)
        {
            GameObject GrabbedObject = collision.gameObject;
            
            if (GrabbedObject)
            {
                rb2D = GrabbedObject.GetComponent<Rigidbody2D>();
            }

            grabbed = true;
            JustGrabbed = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        collision.gameObject.GetComponent<Collider2D>().isTrigger = false;
    }

}
