/*
 * Toggles this object's HuracanPulling on timers by restarting coroutines from Update. Each
 * coroutine clears its own flag while it runs, and while either flag is cleared Update starts
 * neither.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaitToActivateComponent : MonoBehaviour
{
    public float WaitTime = 5f;

    public bool WaitingToActivate;
    public bool FlippingOff;

    bool CanActivate = true;
    bool CanFlipOff = true;

    // Update is called once per frame
    void Update()
    {
        if(CanActivate && CanFlipOff)
        {
            if (WaitingToActivate)
            {
                StartCoroutine(waitingToActivate());

            }

            if (FlippingOff)
            {
                StartCoroutine(flippingOff());
            }
        }
    }


    IEnumerator waitingToActivate()
    {
        CanActivate = false;
        yield return new WaitForSeconds(WaitTime);


        // Enabling runs HuracanPulling's OnEnable, which rescans the tagged players.
        gameObject.GetComponent<HuracanPulling>().enabled = true;

        CanActivate = true;
    }


    IEnumerator flippingOff()
    {
        CanFlipOff = false;
        yield return new WaitForSeconds(WaitTime);
        // One cycle is off after WaitTime and on again after another WaitTime, so 10 seconds per
        // cycle when WaitTime is 5.
        gameObject.GetComponent<HuracanPulling>().enabled = false;
        yield return new WaitForSeconds(WaitTime);
        gameObject.GetComponent<HuracanPulling>().enabled = true;
        CanFlipOff = true;
    } 
}
