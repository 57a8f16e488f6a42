using UnityEngine;
using System.Collections;

/// <summary>
/// Each cycle waits changeAnimationSpeed seconds, then sets a random animFrame; a new cycle starts
/// only after the previous one finishes.
/// </summary>
public class RandomAnimationFrame : MonoBehaviour
{
	public Animator animator;
	public int animFrameCount = 2; //number of randomized frames to cycle through
	public float changeAnimationSpeed = 1.0f;
	private int frameNum;

	private bool hasUpdatedAnimation = false;

	// Update is called once per frame
	void Update ()
	{
		if (!hasUpdatedAnimation)
		{
			hasUpdatedAnimation = true;
			StartCoroutine ("ChangeAnimationFrame");
		}
	}

	private void OnEnable()
	{
		// Coroutines stop when the object is disabled, so the flag is cleared here or the cycle
		// would never restart.
		hasUpdatedAnimation = false;
	}

	IEnumerator ChangeAnimationFrame ()
	{
		//pause, to prevent each spawned clone of the prefab from having the exact same animation timing
		yield return new WaitForSeconds (changeAnimationSpeed);

		// Integer Random.Range excludes the max, so animFrameCount 2 yields 0 or 1.
		frameNum = Random.Range (0, animFrameCount);//get a random fram from the number of frames available for randomization
		animator.SetInteger ("animFrame", frameNum);//update the animation clips
		hasUpdatedAnimation = false;
	}
}
