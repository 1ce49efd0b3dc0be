using UnityEngine;

/// <summary>
/// Pushes objects inside it away from the hurricane by CancelCoeficient times the hurricane's
/// current pull.
/// </summary>
public class SafeZone : MonoBehaviour
{
    public float CancelCoeficient = 0.5f;//The coeficient that reduces Hurricane's effect on a given object.
    GameObject Huracan;
    // Start is called before the first frame update
    void Start()
    {


        // Needs an object named exactly "Huracán", accent included, and uses only that one.
        Huracan = GameObject.Find("Huracán");
    }


    void OnTriggerStay2D(Collider2D collision)
    {
        

        //Forceing Part.
        Rigidbody2D rb2D = collision.gameObject.GetComponent<Rigidbody2D>();

        float GravityAccel = Huracan.GetComponent<HuracanPulling>().GravityAcceletarion;
        // The direction runs from the hurricane's centre out to this zone's centre, not out to the
        // object, so every object inside gets the same push.
        Vector2 PullVector = new Vector2(
            gameObject.transform.position.x - Huracan.transform.position.x, 
            gameObject.transform.position.y - Huracan.transform.position.y).normalized * GravityAccel * CancelCoeficient;

        // Throws for colliders without a Rigidbody2D.
        rb2D.velocity = new Vector2(rb2D.velocity.x + PullVector.x * Time.deltaTime, rb2D.velocity.y + PullVector.y * Time.deltaTime);
    } 
}
