/*
 * Lever that flips up to two target objects, and each one's direct children, between active and
 * inactive, animating the handle and playing sounds at the camera. Activate and Deactivate both
 * invert objectIsActive and objectIsActive2, so each call toggles rather than setting a fixed
 * state. A timed lever plays a ticking sound and calls Deactivate after leverTimer seconds, unless
 * the coroutine is stopped first.
 */
using UnityEngine;
using System.Collections;

public class Lever : ToggleObject
{
	public GameObject objectToToggle;
	public GameObject objectToToggle2;

	public bool objectIsActive;
	public bool objectIsActive2;

	public bool isTimedLever;
	public float leverTimer = 5f;
	
	public AudioClip leverSound;
	
	public AudioObject leverTimerSound;
	
	private AudioSource audioSource;
	
	private GameObject myGameObject;
	
	public Animator animator;
	
	public string secondarySound;
	
	// Use this for initialization
	void Start () 
	{
		// Puts the first target into its configured starting state.
		if(objectToToggle != null)
		{
			objectToToggle.SetActive(objectIsActive);
		}
		
		myGameObject = gameObject;
		
		toggleState = ToggleState.INACTIVE;
	}
	
	public override void Activate()
	{
		Debug.Log ("$ACTIVATE LEVER$");
			
		// Stopping the pending timer first makes a repeated activation restart the countdown
		// instead of running two.
		StopCoroutine("PauseForLeverTimerDuration");
		
        AudioController.Play(leverSound.name, ToolBox.cameraController.transform.position);

		
		if(secondarySound != null)
		{
            AudioController.Play(secondarySound, ToolBox.cameraController.transform.position);
		}
		
		toggleState = ToggleState.ACTIVE;				
		
		if(objectToToggle != null)
		{
			objectToToggle.SetActive(!objectIsActive);
			
			foreach(Transform childTrans in objectToToggle.transform)
			{
				childTrans.gameObject.SetActive(!objectIsActive);
			}
			
			// The stored flag now matches the state just applied.
			objectIsActive = !objectIsActive;
		}
		
		if(objectToToggle2 != null)
		{
			objectToToggle2.SetActive(!objectIsActive2);
			
			foreach(Transform childTrans in objectToToggle2.transform)
			{
				childTrans.gameObject.SetActive(!objectIsActive2);
			}
			
			objectIsActive2 = !objectIsActive2;
		}
		
		animator.SetBool("isActivated", true);
		
		
		if(isTimedLever)
		{
			// Stops any ticking still playing from an earlier activation before starting a new
			// one.
			stopTimerSound();
            leverTimerSound = AudioController.Play("old-clock-ticking", ToolBox.cameraController.transform.position);
			StartCoroutine("PauseForLeverTimerDuration");
		}
	}
	
	
	public override void Deactivate()
	{
		Debug.Log ("$DEACTIVATE LEVER$");
		
		if(leverTimerSound != null && leverTimerSound.IsPlaying())
		{
			leverTimerSound.Stop();
		}
		
		toggleState = ToggleState.INACTIVE;	
		
		if(objectToToggle != null)
		{
			objectToToggle.SetActive(!objectIsActive);
			
			foreach(Transform childTrans in objectToToggle.transform)
			{
				childTrans.gameObject.SetActive(!objectIsActive);
			}
			objectIsActive = !objectIsActive;
		}
		
		if(objectToToggle2 != null)
		{
			objectToToggle2.SetActive(!objectIsActive2);
			
			foreach(Transform childTrans in objectToToggle2.transform)
			{
				childTrans.gameObject.SetActive(!objectIsActive2);
			}
			objectIsActive2 = !objectIsActive2;
		}
		
		StopCoroutine("PauseForLeverTimerDuration");
		
		animator.SetBool("isActivated", false);
		
		stopTimerSound();
	}
	
	public void stopTimerSound()
	{		
		if(leverTimerSound != null && leverTimerSound.IsPlaying())
		{
			leverTimerSound.Stop();
		}
	}
	
	void OnDestroy()
	{
		// Keeps the ticking sound from outliving the lever.
		stopTimerSound();
	}
	
	IEnumerator PauseForLeverTimerDuration()
	{
		yield return new WaitForSeconds(leverTimer);
		
		// Runs only if neither Deactivate nor a fresh Activate stopped this coroutine during the
		// wait.
		Deactivate();
	}
}
