/*
 * Fades a sprite and its captured child renderers to transparent, then hides them and turns off
 * their 2D box and polygon colliders. A fade starts when the player or a named object enters the
 * trigger, or when StartFadeProcess is called. PauseForFadeDelay shows the particle effect, plays
 * the sound and sets isFading after fadeDelay seconds. Update lowers alpha while isFading is set
 * and the renderer is shown, and at the end clears the objects from the player's collision lists;
 * ResetFadeObj restarts the clock and shows the renderer.
 */
using UnityEngine;
using System.Collections;
using TileSystem.Runtime;

public class FadeOutAndDestroyObj : MonoBehaviour
{
	public GameObject objToTriggerFade;
	
	private float currentTime = 0.0f;
	/// <summary>
	/// Alpha from the last fade step, 1 at the start of a fade and falling toward 0.
	/// </summary>
	private float fadeValue = 0.0f;
	
	public float fadeDelay = 0.0f;
	public float fadeDuration = 2.5f;
	
	private bool respawnObj;
	
	public bool fadeOutSprite = true;
	public bool disableCollider = true;
	public bool startFading;
	public bool playerTriggerFade;
	
	public bool isFading;
	public bool hasPlayedSound;
	
	public float rValue = 1f;
	public float gValue = 1f;
	public float bValue = 1f;
	
	private Material originalMaterial;
	
	public GameObject destroyParticleEffectObj;
	
	private Transform[] allChildren;
	
	public bool playSoundEffect;
	
	public string audioName;
		
	// Use this for initialization
	void Start () 
	{
		originalMaterial = GetComponent<Renderer>().material;
		
		// The transforms are captured once here, so children added after Start are neither faded
		// nor hidden.
		allChildren = GetComponentsInChildren<Transform>();
	}
	
	public void ResetFadeObj()
	{
		currentTime = 0f;
		
		gameObject.GetComponent<Renderer>().enabled = true;
		
		GetComponent<Renderer>().material.SetColor("_Color", new Color(rValue, gValue, bValue, 1f));
	}
		
	void OnTriggerEnter2D(Collider2D colliderObj)
	{
		// The name test is case-insensitive, so any collider whose name contains "player" counts;
		// otherwise the named trigger object is checked.
		if(colliderObj.name.ToUpper().Contains("PLAYER") && playerTriggerFade)
		{
			if(fadeOutSprite)
			{
				StartCoroutine("PauseForFadeDelay");
			}
		}
		else if(objToTriggerFade != null)
		{
			if(colliderObj.name == objToTriggerFade.name)
			{
				// Drops this object from the player's hands before it fades away.
				if(ToolBox.playerInteractions.isHoldingPuzzleObject && ToolBox.playerInteractions.puzzleObjectHolding == gameObject.GetComponent<PuzzleObject>())
				{
					ToolBox.playerInteractions.RemovePuzzleObjectPlayerHolding();
				}
				
				if(fadeOutSprite)
				{
					StartCoroutine("PauseForFadeDelay");
				}
			}
		}
	}
	
	public void StartFadeProcess(float fDelay = -1f)
	{
		// -1 means keep the configured fadeDelay.
		if(fDelay != -1f)
		{
			fadeDelay = fDelay;
		}
		
		fadeOutSprite = true;
		
		StartCoroutine("PauseForFadeDelay");
		
		// Re-enables GUI buttons fadeDuration + 0.5 s later, 3 s with the default 2.5.
		StartCoroutine("PauseNoGUIAllowed");
	}
	
	IEnumerator PauseForFadeDelay()
	{
		if(destroyParticleEffectObj != null)
		{
			destroyParticleEffectObj.transform.position = gameObject.transform.position;
			destroyParticleEffectObj.SetActive(true);
		}
		
		// Nothing in this class clears hasPlayedSound, so the sound plays only on the first fade.
		if(playSoundEffect && !hasPlayedSound)
		{
			AudioController.Play(audioName, gameObject.transform);
			hasPlayedSound = true;
		}
		
		yield return new WaitForSeconds(fadeDelay);
		
		isFading = true;
	}
	
	public IEnumerator PauseNoGUIAllowed()
	{
		yield return new WaitForSeconds(fadeDuration + 0.5f);
		
		ToolBox.gameGUI.canPressGUIButtons = true;
	}
	
	//Code used to fade out an object
	void Update()
	{
		if(isFading && gameObject.GetComponent<Renderer>().enabled)
		{
			currentTime += Time.deltaTime;
			
			// With fadeDuration 2.5 the fade ends once currentTime passes 2.375 s, where alpha
			// falls under 0.05.
			if(currentTime <= fadeDuration)
			{
				// Linear fade: with fadeDuration 2.5, alpha is 0.5 at 1.25 s.
				fadeValue = 1 - (currentTime / fadeDuration);
				
				GetComponent<Renderer>().material.SetColor("_Color", new Color(rValue, gValue, bValue, fadeValue));
				foreach(Transform childObj in allChildren)
				{
					childObj.gameObject.GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, fadeValue));
				}
			}
			
			// Frame steps rarely land on alpha exactly 0, so anything under 0.05 counts as done, and
			// so does a fade that has run its length.
			if(fadeValue < 0.05f || currentTime > fadeDuration)
			{
				// Alpha goes back to 1 while the renderer is hidden, so ResetFadeObj only has to
				// show it again.
				GetComponent<Renderer>().material.SetColor("_Color", new Color(rValue, gValue, bValue, 1f));
				
				isFading = false;
				
				gameObject.GetComponent<Renderer>().enabled = false;
				
				BoxCollider2D[] bColliders = gameObject.GetComponents<BoxCollider2D>();
				PolygonCollider2D[] pColliders = gameObject.GetComponents<PolygonCollider2D>();
								
				if(disableCollider)
				{
					for(int i = 0; i < bColliders.Length; i++)
					{
						bColliders[i].enabled = false;
					}
					
					for(int i= 0; i < pColliders.Length; i++)
					{
						pColliders[i].enabled = false;
					}
				}
				
				// The player's collision lists drop this object and each captured transform's
				// object.
				ToolBox.playerInteractions.ClearPuzzleObjectFromCollisionLists(gameObject);

				
				foreach(Transform childPuzzleObject in allChildren)
				{
					ToolBox.playerInteractions.ClearPuzzleObjectFromCollisionLists(childPuzzleObject.gameObject);
					
					childPuzzleObject.gameObject.GetComponent<Renderer>().enabled = false;
					
					BoxCollider2D[] childBColliders = childPuzzleObject.gameObject.GetComponents<BoxCollider2D>();
					PolygonCollider2D[] childPColliders = childPuzzleObject.gameObject.GetComponents<PolygonCollider2D>();
					
					if(disableCollider)
					{
						for(int j = 0; j < childBColliders.Length; j++)
						{
							childBColliders[j].enabled = false;
						}
						
						for(int j= 0; j < childPColliders.Length; j++)
						{
							childPColliders[j].enabled = false;
						}
					}
				}
			}
		}
		
		
		
	}
}
