using UnityEngine;

/// <summary>
/// Pulls every object with AffectedTag toward this object, or pushes them away when Pull is false,
/// with strength Mass over squared distance.
/// </summary>
public class HuracanPulling : MonoBehaviour
{
    public int Mass = 10;

    public bool Pull = true;

    public float NonActiveRadius = 10f;

    public string AffectedTag = "Player";

    GameObject[] AllPlayers;//allows to push many players at the same time.

    Rigidbody2D[] AllRigidBodies;

    int Length;

    int DirectionMultiplier;

    /// <summary>
    /// This is public and rewritten every frame so SafeZone can read the latest value.
    /// </summary>
    public float GravityAcceletarion;




    /// <summary>
    /// Calling Start again re-finds the players whenever the component is re-enabled, as
    /// WaitToActivateComponent does.
    /// </summary>
    private void OnEnable()
    {
        //reset start function
        Start();
    }



    // Start is called before the first frame update
    
    void Start()
    {
        AllPlayers = GameObject.FindGameObjectsWithTag(AffectedTag);

        Length = AllPlayers.Length;

        if (Pull)
        {
            DirectionMultiplier = 1;
        }
        else
        {
            DirectionMultiplier = -1;
        }


        AllRigidBodies = new Rigidbody2D[Length];

        for (int i = 0; i < Length; i++)
        {
            AllRigidBodies[i] = AllPlayers[i].transform.GetComponent<Rigidbody2D>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        //Pulling at the same time multiple rigidbodies

        if (Length > 0)
        {
            for (int i = 0; i < Length; i++)
            {   
                // Destroyed players compare equal to null and are skipped, while Length stays the
                // same.
                if (AllPlayers[i])
                {
                    //Distance and mass and then GravityAcceleration.
                    float distance = Vector2.Distance(gameObject.transform.position, AllPlayers[i].transform.position);
                    distance = distance * distance;
                    // For example, Mass 10 at a distance of 2 gives 10 / 4 = 2.5; a distance of
                    // zero divides by zero.
                    GravityAcceletarion = Mass / distance;

                    //Pull direction vector.
                    Vector2 PullVector = new Vector2(gameObject.transform.position.x - AllPlayers[i].transform.position.x,
                        gameObject.transform.position.y - AllPlayers[i].transform.position.y);

                    //The final velocity vector already normalized must be multiplied by the GravityAcceleration.
                    Vector2 FinalVector = PullVector.normalized * DirectionMultiplier * GravityAcceletarion;


                    //The hurricane mustn't move if the player's distance to the center is lower than NonActiveRadius
                    bool Move = true;
                    if (PullVector.magnitude <= NonActiveRadius)
                    {
                        Move = false;
                    }


                    if (Move)
                    {
                        AllRigidBodies[i].velocity = new Vector2(AllRigidBodies[i].velocity.x + FinalVector.x * Time.deltaTime, AllRigidBodies[i].velocity.y + FinalVector.y * Time.deltaTime);
                    }
                
                }
                
            }
        }
    }
}
