using UnityEngine;

/// <summary>
/// Gives the body one random starting velocity, with each axis in plus or minus VelocityRange.
/// </summary>
public class ErraticMovement : MonoBehaviour
{
    public float VelocityRange = 2f;
    Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        rb.velocity = new Vector2(Random.Range(-VelocityRange, VelocityRange), Random.Range(-VelocityRange, VelocityRange));
    }


}
