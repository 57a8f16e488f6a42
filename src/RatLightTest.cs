using UnityEngine;

public class RatLightTest : MonoBehaviour
{
	public GameObject childObj;
	private Vector3 theScale;
	private Vector3 originalScale;
	// Use this for initialization
	void Start ()
	{
		theScale = transform.localScale;
		originalScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown ("down"))
		{
			childObj.SetActive (false);
		} else if (Input.GetKeyDown ("up"))
		{
			childObj.SetActive (true);
		} else if (Input.GetKeyDown ("q"))
		{
			// Detaching leaves the child at its current world position, no longer following this
			// object.
			childObj.transform.parent = null;
		} else if (Input.GetKeyDown ("w"))
		{	
			// Unparented first so the rotation and scale below are applied in world space before
			// reattaching.
			childObj.transform.parent = null;

			/* this will reset the child gameobject's transform so that it matches up with the flame
			 */
			childObj.transform.rotation = Quaternion.Euler (0, 0, 0);
			// Uses this object's scale from Start, not the child's own.
			childObj.transform.localScale = originalScale;

			childObj.transform.parent = transform;
		} else if (Input.GetKeyDown ("a"))
		{
			FlipSpriteImageYAxis (childObj.transform);
		} else if (Input.GetKeyDown ("s"))
		{
			FlipSpriteImageYAxis (transform);
		}
	}

	/// <summary>
	/// Negating x mirrors horizontally; applying it twice restores the original scale.
	/// </summary>
	public static void FlipSpriteImageYAxis(Transform myTransform)
	{
		Vector3 theScale = myTransform.localScale;
		theScale.x *= -1;
		myTransform.localScale = theScale;
	}
}
