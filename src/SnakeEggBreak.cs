/*
 * Breaks a puzzle egg after a hard drop: the fall arms it and the stop that follows triggers
 * BreakEgg, which shows the broken animation, stops it pressing buttons and sets hasBrokenEgg for
 * the level five skill check.
 */
using UnityEngine;

public class SnakeEggBreak : PuzzleObject
{
	public float breakVelocity = 6.0f;
	public AudioClip eggBreakingSound;

	private bool isFalling;
	private float yPosition;
	private bool needsToBreak;

	public bool hasBrokenEgg;

	void Start ()
	{
		base.Start ();
		yPosition = transform.position.y;
	}

	void Update ()
	{
		base.Update ();

		// Arms only when falling faster than breakVelocity while not held, for example a y
		// velocity of -7 against 6; the break then waits until vertical speed rises above -1, as
		// on landing.
		if (transform.GetComponent<Rigidbody2D>().velocity.y < -breakVelocity && hasBrokenEgg == false && ToolBox.playerInteractions.isHoldingPuzzleObject == false)
		{
			needsToBreak = true;

		}

		if (needsToBreak == true)
		{
			if (transform.GetComponent<Rigidbody2D>().velocity.y > -1.0f && hasBrokenEgg == false)
			{
				BreakEgg ();
			}

		}

	}

	public void BreakEgg ()
	{


		gameObject.GetComponent<Animator> ().SetBool ("isBroken", true);
		gameObject.GetComponent<PuzzleObject> ().objectCanPressButton = false;
		gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);

		if (eggBreakingSound != null)
		{
			AudioController.Play(eggBreakingSound.name, ToolBox.cameraController.transform.position, null);
		}
		GetComponent<PuzzleObject> ().objectCanPressButton = false;
		hasBrokenEgg = true;



	}
		
}
