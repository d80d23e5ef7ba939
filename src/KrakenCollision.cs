/*
 * Raises a flag on a trigger contact with any object whose name matches one of five cannonball
 * clone names. Nothing here clears the flag.
 */
using System;
using UnityEngine;
[Serializable]
public class KrakenCollision : MonoBehaviour
{
    /// <summary>
    /// Set by OnTriggerEnter and never reset in this class.
    /// </summary>
    public bool hit;

    public void OnTriggerEnter (Collider theCollision)
    {
        if (theCollision.gameObject.name == "CannonBall1(Clone)")
        {
            hit = true;
        }
        if (theCollision.gameObject.name == "CannonBall2(Clone)")
        {
            hit = true;
        }
        if (theCollision.gameObject.name == "CannonBall3(Clone)")
        {
            hit = true;
        }
        if (theCollision.gameObject.name == "CannonBall4(Clone)")
        {
            hit = true;
        }
        if (theCollision.gameObject.name == "CannonBall5(Clone)")
        {
            hit = true;
        }
    }
}
