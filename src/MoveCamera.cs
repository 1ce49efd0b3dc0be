using UnityEngine;

/// <summary>
/// Slides the camera right at a constant rate; desplazamiento is in units per second.
/// </summary>
public class MoveCamera : MonoBehaviour
{
    public float desplazamiento = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime keeps the scroll speed the same at any frame rate.
        gameObject.transform.position += new Vector3(desplazamiento * Time.deltaTime, 0f);
        
    }
}
