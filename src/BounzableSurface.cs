/*
 * Reverses a colliding body's velocity off this object and scales the result by PowerLoss, unless
 * the body's tag is listed in ExcludedTags.
 */
using UnityEngine;

public class BounzableSurface : MonoBehaviour
{
    public float PowerLoss = 0.5f;
    Vector2 AttackVector;
    Rigidbody2D rb;
    public string[] ExcludedTags;
    void OnCollisionEnter2D(Collision2D collision)
    {
        bool BCanBounze = true;

        for (int i = 0; i < ExcludedTags.Length; i++)
        {
            if (collision.gameObject.tag == ExcludedTags[i])
            {
                BCanBounze = false;
            }
        }

        if (BCanBounze)
        {
            rb = collision.gameObject.GetComponent<Rigidbody2D>();
            //We should take into account the velocity vector to compute the final velocity vector.
            Vector2 VelocityVector = rb.velocity;
            Vector2 SurfaceVector = gameObject.transform.right;
            // Reflect uses transform.right as the surface normal: with right (1,0), velocity
            // (3,-2) becomes (-3,-2), and PowerLoss 0.5 then gives (-1.5,-1).
            Vector2 ReflectedVector = Vector2.Reflect(VelocityVector, SurfaceVector);
            rb.velocity = ReflectedVector * PowerLoss;
        }
    }
    


}
