/*
 * Blinks objectToToggle off and on forever: the two coroutines each wait timeDelay seconds, flip
 * the object, then start the other.
 */
using UnityEngine;
using System.Collections;

public class TimedDisappearingObject : MonoBehaviour
{
	public float timeDelay = 2.0f;
	public GameObject objectToToggle;
	// Use this for initialization
	void Start ()
	{
		StartCoroutine ("PauseThenSetInactive");
	}

	public IEnumerator PauseThenSetInactive()
	{
		// timeDelay is read again on each wait, so changing it at runtime affects the next toggle.
		yield return new WaitForSeconds (timeDelay);
		objectToToggle.SetActive (false);
		StartCoroutine ("PauseThenSetActive");
	}

	public IEnumerator PauseThenSetActive()
	{
		yield return new WaitForSeconds (timeDelay);
		objectToToggle.SetActive (true);
		StartCoroutine ("PauseThenSetInactive");
	}
}
