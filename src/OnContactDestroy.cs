/*
 * Objects whose tag is listed in ExcludedTags are recorded in LastContacted, which LevelManager's
 * race mode reads. Any other entering object is respawned at an offset from positionCamObj, or
 * destroyed after its death sound starts if it is tagged Player.
 */
using UnityEngine;

public class OnContactDestroy : MonoBehaviour
{
    public float volume = 0.5f;

    AudioSource player_source;

    public AudioClip die;

    public string[] ExcludedTags;

    public GameObject LastContacted;

    public bool MakesRespawn;

    public GameObject positionCamObj;

    Transform Respawn;

    public float offsetY;

    // Start is called before the first frame update
    void Start()
    {
        Respawn = positionCamObj.GetComponent<Transform>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        bool CanContact = false;
        for (int i = 0; i < ExcludedTags.Length; i++)
        {
            if (collision.gameObject.tag == ExcludedTags[i])
            {
                CanContact = true;
            }
        }

        if (!CanContact)
        {
            if (MakesRespawn)
            {
                Debug.Log(Respawn.position.ToString());
                // Respawn is positionCamObj's own Transform, so this raises that object by
                // offsetY. The body is placed there and the later move lowers the marker back:
                // with the marker at (0,2) and offsetY 3, the body lands at (0,5) and the marker
                // returns to (0,2).
                Respawn.position = new Vector2(
                    positionCamObj.GetComponent<Transform>().position.x, 
                    positionCamObj.GetComponent<Transform>().position.y + offsetY);

                collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                collision.gameObject.GetComponent<AudioSource>().PlayOneShot(die, volume);
                collision.gameObject.transform.position = Respawn.position;


                positionCamObj.GetComponent<Transform>().position = new Vector2(
                    positionCamObj.GetComponent<Transform>().position.x, 
                    positionCamObj.GetComponent<Transform>().position.y - offsetY);
            }
            
            else if(collision.gameObject.CompareTag("Player"))
            {
                Debug.Log("Sound should be played now");
                collision.gameObject.GetComponent<AudioSource>().PlayOneShot(die, volume);

                // The 0.35 second delay gives the clip, played on the object's own AudioSource,
                // time to sound before the object is removed.
                Destroy(collision.gameObject, 0.35f);
            }
        }
        else
        {
            LastContacted = collision.gameObject;
        }
    }
}
