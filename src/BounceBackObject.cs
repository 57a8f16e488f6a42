/*
 * Holds a bounce velocity and a stun time; it contains no logic itself.
 */
using UnityEngine;

public class BounceBackObject : MonoBehaviour {

    public float bounceVelocity;
    public float stunTime;

}
