/*
 * Implements a three-lever order puzzle. Each lever holds references to all three levers and, when
 * pulled, reads their toggle states to decide whether the sequence is complete or must be reset. A
 * correct finish fades all three levers out and swaps the inactive warp orbs for active ones. Most
 * wrong combinations start PauseThenDeactiveLevers, which drops every lever half a second later.
 * Lever three is checked before base.Activate runs, so the checks can tell whether it was already
 * up when another lever was pulled.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This is a lever that can only be pulled in a certair order to solve a puzzle
/// </summary>
public class Level6LeverPuzzleObject : ToggleObject {
	public GameObject warpOrbOne;
	public GameObject warpOrbTwo;
	public GameObject inactiveWarpOrbOne;
	public GameObject inactiveWarpOrbTwo;
	public GameObject leverOne;
	public GameObject leverTwo;
	public GameObject leverThree;
	/// <summary>
	/// Set only on the lever whose pull completes the sequence; once true, that lever's Activate
	/// and Deactivate skip the sound, animation and reset logic.
	/// </summary>
	private bool hasBeenSolved;
	

	public override void Activate() {
		bool activatedOutOfOrder = false;
		//if lever 3 was already activated and the player is turning on another lever then it's out of order
		if(leverThree != null && leverThree.GetComponent<Level6LeverPuzzleObject>().toggleState == ToggleState.ACTIVE) {
			activatedOutOfOrder = true;
		}

		base.Activate ();
		if(!hasBeenSolved) {
			AudioController.Play("switch_sound", ToolBox.cameraController.transform.position);
			this.gameObject.GetComponent<Animator>().SetBool("isActivated", true);

			if(leverOne != null && leverTwo != null && leverThree != null) {
				if(!activatedOutOfOrder && leverOne.GetComponent<Level6LeverPuzzleObject>().toggleState == ToggleState.ACTIVE && leverTwo.GetComponent<Level6LeverPuzzleObject>().toggleState == ToggleState.ACTIVE) {
					StartCoroutine("PauseThenDeactiveLevers");
				}
				else if(activatedOutOfOrder && leverOne.GetComponent<Level6LeverPuzzleObject>().toggleState == ToggleState.ACTIVE && leverTwo.GetComponent<Level6LeverPuzzleObject>().toggleState == ToggleState.ACTIVE && leverThree.GetComponent<Level6LeverPuzzleObject>().toggleState == ToggleState.ACTIVE) {
					// Reached only when lever three was already up and all three now report
					// ACTIVE. For example, pull three, then one (no branch matches because two is
					// still down), then two, which lands here.
					hasBeenSolved = true;
					leverOne.GetComponent<FadeOutAndDestroyObj>().StartFadeProcess(0.0f);
					leverTwo.GetComponent<FadeOutAndDestroyObj>().StartFadeProcess(0.0f);
					leverThree.GetComponent<FadeOutAndDestroyObj>().StartFadeProcess(0.0f);

					// The orb swap is skipped entirely unless all four orb references are
					// assigned.
					if(warpOrbOne != null && warpOrbTwo != null && inactiveWarpOrbOne != null && inactiveWarpOrbTwo != null) {
						warpOrbOne.SetActive(true);
						warpOrbTwo.SetActive(true);
						inactiveWarpOrbOne.SetActive(false);
						inactiveWarpOrbTwo.SetActive(false);
						AudioController.Play("button_place_wood_magic", this.gameObject.transform);
					}
				}
				else if(!activatedOutOfOrder && leverOne.GetComponent<Level6LeverPuzzleObject>().toggleState == ToggleState.ACTIVE && leverTwo.GetComponent<Level6LeverPuzzleObject>().toggleState == ToggleState.ACTIVE && leverThree.GetComponent<Level6LeverPuzzleObject>().toggleState == ToggleState.ACTIVE) {
					StartCoroutine("PauseThenDeactiveLevers");
				}
				else if(!activatedOutOfOrder && 
				        leverOne.GetComponent<Level6LeverPuzzleObject>().toggleState == ToggleState.ACTIVE && 
				        leverTwo.GetComponent<Level6LeverPuzzleObject>().toggleState == ToggleState.INACTIVE && 
				        leverThree.GetComponent<Level6LeverPuzzleObject>().toggleState == ToggleState.ACTIVE) {
					StartCoroutine("PauseThenDeactiveLevers");
				}
				else if(leverOne.GetComponent<Level6LeverPuzzleObject>().toggleState == ToggleState.ACTIVE && leverTwo.GetComponent<Level6LeverPuzzleObject>().toggleState == ToggleState.ACTIVE){
					// Levers one and two up together, or two and three up together, outside the
					// solving case above count as a wrong order and get the delayed reset.
					StartCoroutine("PauseThenDeactiveLevers");
				}
				else if(leverTwo.GetComponent<Level6LeverPuzzleObject>().toggleState == ToggleState.ACTIVE && leverThree.GetComponent<Level6LeverPuzzleObject>().toggleState == ToggleState.ACTIVE){
					StartCoroutine("PauseThenDeactiveLevers");
				}
			}
		}
	}

	/// <summary>
	/// After 1.5 seconds, marks the current level's skill as accomplished and shows the skill star
	/// above the player.
	/// </summary>
	public IEnumerator PauseWhileSolvingPuzzle() {
		yield return new WaitForSeconds(1.5f);

		ToolBox.gameManager.currentLevel.SkillAccomplished = true;
		ToolBox.playerInteractions.DisplayStarAbovePlayerHead(false, true, GameAchievementTypes.SKILL);
	}

	/// <summary>
	/// After a 0.5 second wait, deactivates all three levers unless this lever's own hasBeenSolved
	/// has been set in the meantime.
	/// </summary>
	private IEnumerator PauseThenDeactiveLevers() {
		yield return new WaitForSeconds(0.5f);
		if(!hasBeenSolved) {
			leverOne.GetComponent<Level6LeverPuzzleObject>().Deactivate();
			leverTwo.GetComponent<Level6LeverPuzzleObject>().Deactivate();
			leverThree.GetComponent<Level6LeverPuzzleObject>().Deactivate();
		}
	}

	public override void Deactivate() {
		base.Deactivate();
		if(!hasBeenSolved) {
			this.gameObject.GetComponent<Animator>().SetBool("isActivated", false);
			if(leverOne != null && leverTwo != null && leverThree != null) {
			}
		}
	}


}
