/*
 * Holds no behaviour; its Start and Update methods are both empty.
 */
using UnityEngine;

public class Water : MonoBehaviour
{
    void Start ()
    {
	
	}
	
    void Update ()
    {
	
	}
}
