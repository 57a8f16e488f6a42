using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// On the player: keeps track of the puzzle objects and the switch in reach, and on the action uses the
/// switch, uses the carried object on a touched one, puts it down or picks one up. Also shows the star
/// above the player's head.
/// </summary>
public class PlayerInteractions : MonoBehaviour
{
	public bool isHoldingPuzzleObject;
	public PuzzleObject puzzleObjectHolding;
	public bool forcingDropPuzzleObject;
	public bool forcingPickUpPuzzleObject;
	public bool guiActionThisFrame;

	public GameObject breathBubblesParticleEffect;
	public GameObject playerWhiteFlash;
	public GameObject starAboveHeadObj;
	public GameObject starx2ImageObj;

	public Hashtable puzzleObjectCollisionHashTable = new Hashtable();
	public List<string> puzzleObjectCollisionList = new List<string>();
	public List<string> puzzleObjectPickupList = new List<string>();

	private ToggleObject switchInReach;
	private float normalWalkSpeed;
	private Vector2 hand = new Vector2(0.3f, 0.1f); // where a carried object sits, in front of the player

	void Start()
	{
		normalWalkSpeed = GetComponent<RaycastCharacterController2D>().movement.walkSpeed;
	}

	void Update()
	{
		// The on-screen action counts once per press: GameGUI clears ACTION_PROCESSED on release.
		guiActionThisFrame = ToolBox.gameGUI.IsJoystickStateSet(JoystickGUIState.ACTION_PRESSED) && !ToolBox.gameGUI.IsJoystickStateSet(JoystickGUIState.ACTION_PROCESSED);
		if(guiActionThisFrame)
			ToolBox.gameGUI.SetJoystickState(JoystickGUIState.ACTION_PROCESSED);

		if(forcingDropPuzzleObject) {
			forcingDropPuzzleObject = false;
			LetGo(true, false);
		}

		if(ToolBox.gameManager.isPaused || ToolBox.gameManager.isLoadingNewLevel || !ToolBox.playerController.PlayerIsDoingAction())
			return;

		// The held key, torch or potion stays in hand while the switch runs: doors and burners read it.
		if(switchInReach != null && switchInReach.gameObject.activeInHierarchy) {
			if(switchInReach.toggleState != ToggleState.ACTIVE)
				switchInReach.Activate();
			else
				switchInReach.Deactivate();
		} else if(isHoldingPuzzleObject) {
			PuzzleObject target = FirstActive(puzzleObjectCollisionList);
			if(target != null) {
				puzzleObjectHolding.SolvePuzzle(target.gameObject);
			} else {
				puzzleObjectHolding.transform.position = HandPosition(puzzleObjectHolding.transform);
				LetGo(true, false);
			}
		} else {
			PuzzleObject pickup = FirstActive(puzzleObjectPickupList);
			if(pickup != null)
				PickUp(pickup);
		}
	}

	void OnTriggerEnter2D(Collider2D colliderObj)
	{
		ToggleObject toggle = colliderObj.GetComponent<ToggleObject>();
		if(toggle != null)
			switchInReach = toggle;

		PuzzleObject p = colliderObj.GetComponent<PuzzleObject>();
		if(p == null)
			return;
		if(!puzzleObjectCollisionList.Contains(p.name))
			puzzleObjectCollisionList.Add(p.name);
		puzzleObjectCollisionHashTable[p.name] = p;
		if(p.tag.ToUpper().Contains("PICKUP") && p.playerCanPickUp) {
			if(!puzzleObjectPickupList.Contains(p.name))
				puzzleObjectPickupList.Add(p.name);
			// A stove or torch has just put a shovel or torch at the player: take it without an action.
			if(forcingPickUpPuzzleObject) {
				forcingPickUpPuzzleObject = false;
				PickUp(p);
			}
		}
	}

	void OnTriggerExit2D(Collider2D colliderObj)
	{
		if(switchInReach != null && colliderObj.GetComponent<ToggleObject>() == switchInReach)
			switchInReach = null;

		PuzzleObject p = colliderObj.GetComponent<PuzzleObject>();
		if(p != null)
			RemoveName(p.name);
	}

	// The first object of the list that is in play and not the one carried.
	private PuzzleObject FirstActive(List<string> names)
	{
		foreach(string n in names) {
			PuzzleObject p = puzzleObjectCollisionHashTable[n] as PuzzleObject;
			if(p != null && p != puzzleObjectHolding && p.gameObject.activeInHierarchy)
				return p;
		}
		return null;
	}

	private Vector3 HandPosition(Transform t)
	{
		float x = ToolBox.playerAnimator.currentDirectionFacing == DirectionFacing.RIGHT ? hand.x : -hand.x;
		return new Vector3(transform.position.x + x, transform.position.y + hand.y, t.position.z);
	}

	private void PickUp(PuzzleObject p)
	{
		LetGo(true, false);
		Level level = ToolBox.gameManager.currentLevel;

		// The level's story scroll is not carried: it is found, leaves play and its story opens.
		if(p.name.ToUpper().Contains("SCROLL")) {
			level.StoryScrollFound = true;
			ClearPuzzleObjectFromCollisionLists(p.gameObject);
			p.gameObject.SetActive(false);
			GameGUI g = ToolBox.gameGUI;
			GameObject[] buttons = { g.scrollBtnTitleStartScreen, null, g.scrollBtnLvl01, g.scrollBtnLvl02, g.scrollBtnLvl03, g.scrollBtnLvl04, g.scrollBtnLvl05, g.scrollBtnLvl06 };
			int i = level.LevelId - GameLevel.CHAPTER_01_TITLE_START_LEVEL;
			if(i >= 0 && i < buttons.Length && buttons[i] != null)
				UIEventListener.Get(buttons[i]).onClick(buttons[i]);
			return;
		}

		puzzleObjectHolding = p;
		isHoldingPuzzleObject = true;
		p.PickedUp();
		p.transform.parent = transform;
		p.transform.position = HandPosition(p.transform);
		if(p.tag.ToUpper().Contains("EXTRA LARGE"))
			ToolBox.playerController.raycastController.movement.walkSpeed = normalWalkSpeed / 2;
		ToolBox.playerAnimator.PlayBendingAnimation();
		ToolBox.gameManager.PuzzleObjectHintTimeTrackerStop();

		if(p.name.ToUpper().Contains("JEWEL") && !level.SecretFound) {
			level.SecretFound = true;
			DisplayStarAbovePlayerHead(false, true, GameAchievementTypes.JEWEL);
		}
	}

	// Lets go of the carried object where it is: put down (it falls again), kept in place, or used up.
	private void LetGo(bool putDown, bool consume)
	{
		PuzzleObject p = puzzleObjectHolding;
		puzzleObjectHolding = null;
		isHoldingPuzzleObject = false;
		if(p == null)
			return;
		p.transform.parent = null;
		if(putDown)
			p.PutDown();
		else
			p.holdState = HoldState.NOT_HELD;
		if(consume) {
			RemoveName(p.name);
			p.gameObject.SetActive(false);
		}
		ResetPlayerMovementSpeed();
		ToolBox.gameManager.resetPuzzleObjectHintTime = true;
	}

	private void RemoveName(string n)
	{
		puzzleObjectCollisionList.Remove(n);
		puzzleObjectPickupList.Remove(n);
		puzzleObjectCollisionHashTable.Remove(n);
	}

	public void ForcePlayerHoldPuzzleObject(PuzzleObject obj)
	{
		PickUp(obj);
	}

	public void RemovePuzzleObjectPlayerHolding(bool consume = false)
	{
		LetGo(false, consume);
	}

	public void ClearAllPuzzleObjects(bool consume = false)
	{
		LetGo(false, consume);
		puzzleObjectCollisionList.Clear();
		puzzleObjectPickupList.Clear();
		puzzleObjectCollisionHashTable.Clear();
	}

	public void ClearPuzzleObjectFromCollisionLists(GameObject obj)
	{
		RemoveName(obj.name);
		if(puzzleObjectHolding != null && puzzleObjectHolding.gameObject == obj)
			LetGo(false, false);
	}

	public void ResetPlayerMovementSpeed()
	{
		ToolBox.playerController.raycastController.movement.walkSpeed = normalWalkSpeed;
	}

	public void DisplayStarAbovePlayerHead(bool twoStars, bool hideAfterDisplay, GameAchievementTypes achievement)
	{
		StopCoroutine("HideStarAbovePlayerHead");
		starAboveHeadObj.SetActive(true);
		starx2ImageObj.SetActive(twoStars);
		if(hideAfterDisplay)
			StartCoroutine("HideStarAbovePlayerHead");

		GameManager gm = ToolBox.gameManager;
		string[] skillIds = { gm.lvl_1_Skill_Achievement_ID, gm.lvl_2_Skill_Achievement_ID, gm.lvl_3_Skill_Achievement_ID, gm.lvl_4_Skill_Achievement_ID, gm.lvl_5_Skill_Achievement_ID, gm.lvl_6_Skill_Achievement_ID };
		string[] jewelIds = { gm.lvl_1_Jewel_Achievement_ID, gm.lvl_2_Jewel_Achievement_ID, gm.lvl_3_Jewel_Achievement_ID, gm.lvl_4_Jewel_Achievement_ID, gm.lvl_5_Jewel_Achievement_ID, gm.lvl_6_Jewel_Achievement_ID };
		int i = gm.currentLevel.LevelId - GameLevel.CHAPTER_01_LEVEL_01;
		if(achievement != GameAchievementTypes.NONE && i >= 0 && i < 6)
			Social.ReportProgress(achievement == GameAchievementTypes.SKILL ? skillIds[i] : jewelIds[i], 100.0, (bool success) => { });
	}

	public IEnumerator HideStarAbovePlayerHead()
	{
		yield return new WaitForSeconds(ToolBox.gameGUI.starDisplayDuration);
		starAboveHeadObj.SetActive(false);
		starx2ImageObj.SetActive(false);
	}
}
