/*
 * Drives a potion burner as a small state machine. Activate and Deactivate both route to
 * InteracteWithBurner, which picks one action from the burner flags and what the player holds:
 * brewing first, then handing back a potion after the gas was turned off, then toggling the gas,
 * lighting with a candle, and placing a potion. Lighting and brewing run as coroutines that call
 * CreateBuildAnimation and wait solveDelay. A full run is: gas on empty-handed, light with a lit
 * candle, place a potion, then use a second potion on it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Potion burner.
/// </summary>
public class PotionBurner : ToggleObject {
	public GameObject burnerRadialLight;
	public GameObject buildingAnimObj;
	public bool burnerIsOn; //burner input is on
	public bool burnerIsLit; //burner is on
	public bool hasPotionOnBurner; //has potion on burner
	public GameObject potionOnBurner; //potion on burner
	public GameObject potionBurnerPFX; //fire here

	public bool previouslyTurnedOffGas; //if this is true, then if the player touches it with no puzzle object, remove the potion from the burner

	public float solveDelay = 1.5f;
	
	void Start() {
		// The branch chosen in InteracteWithBurner depends on the bool flags and the held object,
		// not on toggleState.
		toggleState = ToggleState.INACTIVE;
	}
	
	public override void Activate() {
		Debug.Log("$ACTIVATE Burner$");
		toggleState = ToggleState.ACTIVE;
		InteracteWithBurner();
	}
	
	public void InteracteWithBurner() {
		bool playerIsHoldingPuzzleObj = ToolBox.playerInteractions.isHoldingPuzzleObject;
		PuzzleObject playerHeldPuzzleObj = ToolBox.playerInteractions.puzzleObjectHolding;

		Debug.Log("$#############INTERACT WITH Burner##############$");
		// Brewing needs the gas on, the burner lit, a potion already on the burner and a held
		// potion whose name lacks EMPTY. For example, holding RED with BLUE on the burner brews
		// purple, and any pairing not listed plays the negative sound.
		if(hasPotionOnBurner && burnerIsOn && burnerIsLit && playerIsHoldingPuzzleObj && playerHeldPuzzleObj.name.ToUpper().Contains("POTION") && !playerHeldPuzzleObj.name.ToUpper().Contains("EMPTY")) {
			//CHECK RECIPES HERE
			if(playerHeldPuzzleObj.name.ToUpper().Contains("RED") && potionOnBurner.name.ToUpper().Contains("BLUE")) {
				StartCoroutine("PauseAndCreatePurplePotion");
				AudioController.Play("magic_jingle", this.gameObject.transform);
			}
            else if (playerHeldPuzzleObj.name.ToUpper().Contains("YELLOW") && potionOnBurner.name.ToUpper().Contains("GREEN")) {
				StartCoroutine("PauseAndCreateBluePotion");
				AudioController.Play("magic_jingle", this.gameObject.transform);
			}
			else if(playerHeldPuzzleObj.name.ToUpper().Contains("GREEN") && potionOnBurner.name.ToUpper().Contains("YELLOW")) {
				StartCoroutine("PauseAndCreateBluePotion");
				AudioController.Play("magic_jingle", this.gameObject.transform);
			}
			else {
				AudioController.Play("negative", this.gameObject.transform);
			}
		}
		else if(previouslyTurnedOffGas && hasPotionOnBurner) {
			Debug.Log("$#############remove the potion from the burner##############$");
            potionOnBurner.tag = "Pickup Puzzle Object";
            previouslyTurnedOffGas = false;
			hasPotionOnBurner = false;
            ToolBox.playerInteractions.ForcePlayerHoldPuzzleObject(potionOnBurner.GetComponent<PuzzleObject>());
		}
		else if(!burnerIsOn && !playerIsHoldingPuzzleObj) {
			Debug.Log("$#############turn on the gas on the burner##############$");
			burnerIsOn = true;
			this.GetComponent<Animator>().SetBool("burnerIsOn",true);

			if(potionBurnerPFX != null) {
				potionBurnerPFX.SetActive(true);
			}

		}
		else if(burnerIsOn && !playerIsHoldingPuzzleObj) {
			Debug.Log("$#############turn off the gas on the burner##############$");
			burnerIsOn = false;
			burnerIsLit = false;
			this.GetComponent<Animator>().SetBool("burnerIsOn",false);
			this.GetComponent<Animator>().SetBool("isActivated",false);

			if(burnerRadialLight != null) {
				burnerRadialLight.SetActive(false);
			}

			buildingAnimObj.GetComponent<FadeOutAndDestroyObj>().ResetFadeObj();
			buildingAnimObj.SetActive(false);

			previouslyTurnedOffGas = true;

			if(potionBurnerPFX != null) {
				potionBurnerPFX.SetActive(false);
			}

		}
		else if(playerIsHoldingPuzzleObj && playerHeldPuzzleObj.name.ToUpper().Contains("CANDLE") && playerHeldPuzzleObj.GetComponent<Animator>().GetBool("isActivated") && burnerIsOn && !burnerIsLit) {
			Debug.Log("$#############light the burner with the candle##############$");
			StartCoroutine("PasueAndLightBurner");
		}
		else if(playerIsHoldingPuzzleObj && playerHeldPuzzleObj.name.ToUpper().Contains("POTION") && !hasPotionOnBurner) {
			// Placing untags the potion, takes it from the player and sets it 0.05 left of and 0.2
			// above the burner, the same offset the brewing coroutines use.
			Debug.Log("$#############place potion on burner##############$");
			PuzzleObject potionObj =  ToolBox.playerInteractions.puzzleObjectHolding;
			potionObj.tag = "Untagged";
			ToolBox.playerInteractions.RemovePuzzleObjectPlayerHolding(false);
			potionObj.transform.position = new Vector3(this.transform.position.x - 0.05f, this.transform.position.y + 0.2f, this.transform.position.z);
			potionOnBurner = potionObj.gameObject;
			hasPotionOnBurner = true;
		}
	}
	
	public override void Deactivate() {
		Debug.Log("$DEACTIVATE Burner$");
		toggleState = ToggleState.INACTIVE;
		InteracteWithBurner();

	}

	/// <summary>
	/// Plays the build effect for solveDelay seconds and stuns the player, with input and movement
	/// stopped, for the same span.
	/// </summary>
	public void CreateBuildAnimation() {
		buildingAnimObj.GetComponent<FadeOutAndDestroyObj>().ResetFadeObj();
		if(buildingAnimObj != null) {
			buildingAnimObj.SetActive(true);
			buildingAnimObj.transform.position = this.transform.position;
			buildingAnimObj.GetComponent<FadeOutAndDestroyObj>().StartFadeProcess(solveDelay);
		}
		ToolBox.playerAnimator.animator.SetBool("isBlinking", true);
		ToolBox.playerController.raycastController.stun = StunType.STOP_INPUT_AND_ALL_MOVEMENT;
		ToolBox.playerController.raycastController.Stun(solveDelay);
	}

	/// <summary>
	/// Loads the Empty Potion prefab at the player's position and forces the player to hold it,
	/// replacing the potion used in brewing.
	/// </summary>
	public void CreateEmptyPotionBottle() {
		GameObject newObj = (GameObject)Instantiate(Resources.Load("Prefabs/Puzzle Objects/Empty Potion"));
		newObj.transform.position = new Vector3(ToolBox.playerInteractions.transform.position.x, ToolBox.playerInteractions.transform.position.y, ToolBox.playerInteractions.transform.position.z);
		ToolBox.playerInteractions.ForcePlayerHoldPuzzleObject(newObj.GetComponent<PuzzleObject>());
	}

	public IEnumerator PauseAndCreatePurplePotion() {
		CreateBuildAnimation();
		yield return new WaitForSeconds(solveDelay);
		
		GameObject newObj = (GameObject)Instantiate(Resources.Load("Prefabs/Puzzle Objects/Purple Potion"));
		newObj.transform.position = new Vector3(this.transform.position.x - 0.05f, this.transform.position.y + 0.2f, this.transform.position.z);
		// The old burner potion is hidden and replaced by the new one, which is untagged like a
		// placed potion.
		potionOnBurner.SetActive(false);
		potionOnBurner = newObj.gameObject;
		potionOnBurner.tag = "Untagged";
		ToolBox.playerInteractions.RemovePuzzleObjectPlayerHolding(true);

		newObj = (GameObject)Instantiate(Resources.Load("Prefabs/Game/Particle Effects/Purple Small Smoke Particles "));
		newObj.transform.position = new Vector3(this.transform.position.x - 0.05f, this.transform.position.y + 0.2f, this.transform.position.z);
		newObj.transform.parent = potionOnBurner.transform;
		CreateEmptyPotionBottle();


	}
	
	public IEnumerator PauseAndCreateBluePotion() {
		CreateBuildAnimation();
		yield return new WaitForSeconds(solveDelay);
		
		GameObject newObj = (GameObject)Instantiate(Resources.Load("Prefabs/Puzzle Objects/Blue Potion"));
		newObj.transform.position = new Vector3(this.transform.position.x - 0.05f, this.transform.position.y + 0.2f, this.transform.position.z);
		potionOnBurner.SetActive(false);
		potionOnBurner = newObj.gameObject;

		potionOnBurner.tag = "Untagged";
		ToolBox.playerInteractions.RemovePuzzleObjectPlayerHolding(true);
		CreateEmptyPotionBottle();
	}
	
	/// <summary>
	/// After the delay, the light and animation switch on and burnerIsLit is set, which brewing
	/// requires; the fire effect started with the gas is turned off here.
	/// </summary>
	public IEnumerator PasueAndLightBurner() {
		CreateBuildAnimation();
		yield return new WaitForSeconds(solveDelay);
		if(burnerRadialLight != null) {
			burnerRadialLight.SetActive(true);
		}
		this.GetComponent<Animator>().SetBool("isActivated",true);
		burnerIsLit = true;

		if(potionBurnerPFX != null) {
			potionBurnerPFX.SetActive(false);
		}

	}
}
