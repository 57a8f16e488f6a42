/*
 * Puts out a lamp fire once all three ice blocks have reached it. The trigger callback latches one
 * flag per block and starts PauseThenFade a single time. After fadeDelay, that coroutine cuts
 * particle emission, the lights, the trigger collider and the fire sound, then sets isFading.
 * Update then fades every child's alpha over fadeDuration and finally deactivates them.
 */
using UnityEngine;
using System.Collections;

public class FadeOutAndDestroyLampFire : MonoBehaviour 
{
	public GameObject objectToTriggerFade1;
	public GameObject objectToTriggerFade2;
	public GameObject objectToTriggerFade3;

	public GameObject radialLight1;
	public GameObject radialLight2;
	public GameObject radialLight3;
	public GameObject radialLight4;
	public GameObject radialLight5;
	public GameObject lightObj;

	public float fadeDelay = 3.0f;

	public float fadeDuration = 3.0f;
	public bool fadeOutSprite = true;

	/// <summary>
	/// Each flag latches true and nothing in this class resets it, so the blocks may arrive at
	/// different times.
	/// </summary>
	public bool foundObj1;
	public bool foundObj2;
	public bool foundObj3;
	
	public GameObject particleEffectObj;
	public GameObject poisonParticleEffectObj;

	float currentTime = 0;
	float fadeValue;
	
	bool respawnObj;
	public bool startFading;
	bool isFading;

	bool hasFaded;


	void OnTriggerStay2D(Collider2D colliderObj)
	{
		if (foundObj1 == false)
		{
			// A block counts either by its own collider name or when the player is inside while
			// holding the matching trigger object.
			if (colliderObj.name.ToUpper().Contains("ICE BLOCK 1") == true || (colliderObj.name.ToUpper().Contains("PLAYER") == true && ToolBox.playerInteractions.isHoldingPuzzleObject == true && ToolBox.playerInteractions.puzzleObjectHolding.gameObject == objectToTriggerFade1))
			{
				foundObj1 = true;
			}
		}

		if (foundObj2 == false)
		{
			if (colliderObj.name.ToUpper().Contains("ICE BLOCK 2") == true || (colliderObj.name.ToUpper().Contains("PLAYER") == true && ToolBox.playerInteractions.isHoldingPuzzleObject == true && ToolBox.playerInteractions.puzzleObjectHolding.gameObject == objectToTriggerFade2))
			{
				foundObj2 = true;
			}
		}

		if (foundObj3 == false)
		{
			if (colliderObj.name.ToUpper().Contains("ICE BLOCK 3") == true || (colliderObj.name.ToUpper().Contains("PLAYER") == true && ToolBox.playerInteractions.isHoldingPuzzleObject == true && ToolBox.playerInteractions.puzzleObjectHolding.gameObject == objectToTriggerFade3))
			{
				foundObj3 = true;
			}
		}

		// hasFaded makes the coroutine start only once, although this callback keeps firing while
		// objects stay inside.
		if (foundObj1 == true && foundObj2 == true && foundObj3 == true && hasFaded == false)
		{
			StartCoroutine("PauseThenFade");
			hasFaded = true;
		}
	}



	void Update() 
	{
		// GetComponentsInChildren includes this object's own transform, so the root fades and is
		// deactivated too. It skips children that are already inactive.
		Transform[] children = gameObject.GetComponentsInChildren<Transform>();
		// Time only accumulates after PauseThenFade sets isFading, so the fade begins after
		// fadeDelay has passed.
		if (isFading == true) currentTime += Time.deltaTime;
		foreach(Transform child in children) 
		{
			if(isFading == true)
			{
				if (currentTime <= fadeDuration)
				{
					// Alpha drops linearly from 1 to 0. With fadeDuration 3 and currentTime 1.5,
					// it is 1 - 1.5/3 = 0.5.
					fadeValue = 1.0f - (currentTime / fadeDuration);
					// Every active child, the root included, must have a Renderer. Its material's
					// _Color alpha carries the fade.
					child.gameObject.GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, fadeValue));
				}

				// Once the fade has run its length the fire is hidden.
				if (currentTime >= fadeDuration)
				{
					// Deactivating the root as well stops Update from being called again, which
					// ends the fade.
					child.gameObject.SetActive(false);
					AudioController.Stop("fire_ambience");
				}
			}
		}
	}
	
	public IEnumerator PauseThenFade()
	{

		yield return new WaitForSeconds(fadeDelay);

		fadeOutSprite = true;
		isFading = true;
		
		particleEffectObj.GetComponent<ParticleSystem>().enableEmission = false;
		poisonParticleEffectObj.GetComponent<ParticleSystem>().enableEmission = false;
		radialLight1.SetActive(false);
		radialLight2.SetActive(false);
		radialLight3.SetActive(false);
		radialLight4.SetActive(false);
		radialLight5.SetActive(false);
		lightObj.SetActive(false);
		// Disabling the trigger collider stops further OnTriggerStay2D calls.
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		AudioController.Stop("fire_ambience");

	}
	

}
