/*
 * Freezes the animator while the game is paused; inPausedState makes StopPlayback run once, on the
 * first unpaused frame.
 */
using UnityEngine;

public class PauseAnimationHandler : MonoBehaviour
{
	
	public Animator animator;
	private bool inPausedState;
		
	// Update is called once per frame
	void Update ()
	{
		if(ToolBox.gameManager.isPaused)
		{
			animator.StartPlayback();
			inPausedState = true;
		}
		else if(inPausedState && !ToolBox.gameManager.isPaused)
		{
			animator.StopPlayback();
			inPausedState = false;
		}
	}
	
	
}
