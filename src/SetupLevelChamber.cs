using UnityEngine;

/// <summary>
/// This will loop through all levels that need to be in the level chamber and show the appropriate lit stones
/// Displaying the starred collection of accomplished skills and secrets of each level. 
/// Shows the opened door as well.
/// </summary>
public class SetupLevelChamber : MonoBehaviour {
	public GameObject levelDoorsSet;
	private GameObject doorObject;
	private GameObject torchLitObj;
	private GameObject torchUnlitObj;

	public GameObject leftLadder;
	public GameObject rightLadder;
	public GameObject chainedJupiterDoor;
	public GameObject chainedNeptuneDoor;
	public GameObject chainedMercuryDoor;

	private Level gameLevel;

	//1.) Set up all the door torches
	//If complete- open and start the animation. 
	//If complete & accomplished skill- light a thourgh torch
	//If complete & secret found- light the top torch
	//2.) Handle chained proper doors
	
	void Start () {
		//Loop through all levels and if the level name is a normal level
        foreach (Level chapterLevel in ToolBox.gameManager.chapterOneLevelList) {
            Debug.Log("LEVEL PLAYER LIST: " + chapterLevel.Name);
            // The name filter keeps levels and leaves out the chamber and Level 06; each name must
            // match a child of levelDoorsSet, as Find returns null otherwise and .gameObject
            // throws.
            if (chapterLevel.Name.ToUpper().Contains("LEVEL") && !chapterLevel.Name.ToUpper().Contains("CHAMBER") && !chapterLevel.Name.ToUpper().Contains("LEVEL 06")) {
                doorObject = levelDoorsSet.transform.Find(chapterLevel.Name).gameObject;

				if(doorObject != null) {
					//set the unlit and lit left torch
					torchUnlitObj = doorObject.transform.FindChild("Mounted Unlit Torch Left").gameObject;
					torchLitObj = doorObject.transform.FindChild("Mounted Lit Torch Left").gameObject;
                    if (chapterLevel.SecretFound) {
						torchLitObj.SetActive(true);
						torchUnlitObj.SetActive(false);
					}

					//set the unlit and lit right torch
					torchUnlitObj = doorObject.transform.FindChild("Mounted Unlit Torch Right").gameObject;
                    torchLitObj = doorObject.transform.FindChild("Mounted Lit Torch Right").gameObject;
                    if (chapterLevel.SkillAccomplished) {
						torchLitObj.SetActive(true);
						torchUnlitObj.SetActive(false);
					}

					//If the entire level is solved, open the door
                    if (chapterLevel.Solved) {
						doorObject.GetComponent<Animator>().SetBool("isGlowing", true);

                        //If we're on the Chapter 01 Level 01 magic stone path and have it solved, and not in the end and idling the game
                        if (chapterLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_01 && chapterLevel.Solved) {
							if(!ToolBox.gameManager.isPlayingTrial) {
								//We're not in title screen, so open the path to the Jupiter
								//keeping in mind you can't reopen the Jupiter from the Level Chamber, you'll have to find another way back to it if you're not done...
								doorObject = levelDoorsSet.transform.Find("Chapter 01 Level 02").gameObject;
								doorObject.GetComponent<Door>().doorIsLocked = false;
								doorObject.GetComponent<Door>().doorIsChained = false;
								doorObject.GetComponent<Door>().magicParticleFX.SetActive(false);
								chainedJupiterDoor.SetActive(false);
							}

							if(chapterLevel.SecretFound && chapterLevel.SkillAccomplished) {
								ToolBox.gameManager.hasPlayedTrial = true;
							}
						}
                        else if (chapterLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_03 && chapterLevel.Solved)
                        {
							doorObject = levelDoorsSet.transform.Find("Chapter 01 Level 04").gameObject;
							doorObject.GetComponent<Door>().doorIsLocked = false;
							doorObject.GetComponent<Door>().doorIsChained = false;
							doorObject.GetComponent<Door>().magicParticleFX.SetActive(false);
							chainedNeptuneDoor.SetActive(false);
						}
					}
				}
			}
			//handle title screen level logic, idle open door
            else if (chapterLevel.Name.ToUpper().Contains("TITLE START SCENE")) {
				doorObject = levelDoorsSet.transform.Find("Chapter 01 Level Chamber").gameObject;
				doorObject.GetComponent<Door>().animator.SetBool("isActivated", true);
				doorObject.GetComponent<Door>().StartCoroutine("PauseAndResetTheDoor");
			}
		}

		//handle showing world ladders and opening the Level 05: Mars magic stone path
		gameLevel = (Level)ToolBox.gameManager.gameLevelHashTable[GameLevel.CHAPTER_01_LEVEL_05];
        // && binds tighter than ||: ladders open with at least 4 solved levels and at least 4
        // secret-and-skill counts, or when Level 05 is already solved.
        if (ToolBox.gameManager.SolvedChapter01LevelCount() >= 4 && ToolBox.gameManager.SolvedChapter01SecretAndSkillCount() >= 4 || gameLevel.Solved) {
			leftLadder.SetActive(true);
			rightLadder.SetActive(true);
			doorObject = levelDoorsSet.transform.Find("Chapter 01 Level 05").gameObject;
			doorObject.GetComponent<Animator>().SetBool("isChained",false);
			doorObject.GetComponent<Door>().doorIsLocked = false;
			doorObject.GetComponent<Door>().doorIsChained = false;
			doorObject.GetComponent<Door>().magicParticleFX.SetActive(false);
		}
		
		//If we're in the credits (opening title screen) portion, show the Venus chain
		if(ToolBox.gameManager.isPlayingTrial) {
			doorObject = levelDoorsSet.transform.Find("Chapter 01 Level 03").gameObject;
			doorObject.GetComponent<Door>().doorIsLocked = true;
			doorObject.GetComponent<Door>().doorIsChained = true;
			doorObject.GetComponent<Door>().magicParticleFX.SetActive(true);
			chainedMercuryDoor.SetActive(true);
		}
	}
}
