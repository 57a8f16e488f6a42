/*
 * Spins the object about the Z axis at speed degrees per second while isInRotation is set;
 * movingClockwise flips the sign.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
	public float speed = 10f;
	public bool isInRotation = false;
	public bool movingClockwise = false;

	void Update()
	{
		if (isInRotation == true && movingClockwise == true)
		{
			transform.Rotate(Vector3.back * speed * Time.deltaTime);
		}
		else if (isInRotation == true && movingClockwise == false)
		{
			transform.Rotate(Vector3.back * -speed * Time.deltaTime);
		}
	}
}
