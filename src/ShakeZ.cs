/*
 * Moves this object along z each frame, driven by the counter cuenta. With the defaults it climbs
 * by 0.1 per frame for about ten frames, then alternates down and up by shakiness each frame
 * around that offset.
 */
using UnityEngine;

public class ShakeZ : MonoBehaviour
{

    public float shakiness = 0.1f;

    public float factor_crecimiento = 0.1f;

    float cuenta;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        

        if(cuenta < 1)
        {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z + shakiness);
            cuenta += factor_crecimiento;
        }
        else
        {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - shakiness);
            cuenta -= factor_crecimiento;
        }

    }
}
