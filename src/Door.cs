/*
 * Drives a level door that can open and close, teleport the player to a paired door, unlock with
 * one specific key object, show stars above the player, and load another level. Activate inspects
 * the held puzzle object and the door's flags and picks one path: a locked teleport, an unlocked
 * teleport, a locked warp door, or a plain warp door. Warp paths set currentlyWarpingFromThisDoor,
 * then either show a star and load the level after a pause, or load it at once. Closing and
 * resetting happen in coroutines started by string name, after the game manager's doorCloseDelay.
 * In Start, a door whose name matches the previous level opens silently and later resets, marking
 * where the player arrived.
 */
using UnityEngine;
using System.Collections;
using Tiling;

public class Door : ToggleObject {

    /// <summary>
    /// Cached in Start before SetupDoorMangement runs, because that method reads its name.
    /// </summary>
    private GameObject myGameObject;
    [HideInInspector]
    public Animator animator;
	
    public AudioClip doorOpenSound;
    public AudioClip doorCloseSound;
    /// <summary>
    /// Activated after a locked teleport door has been opened with its key, while this door's
    /// renderer and collider are turned off.
    /// </summary>
    public GameObject unlockedDoorReplacement;
    public GameObject keyToRemove;
    public GameObject magicParticleFX;
    /// <summary>
    /// Shown while the player holds an object whose name contains LOCKED DOOR KEY.
    /// </summary>
    public GameObject holdingKeyPFX;
	
    public bool doorIsOpen = false;
    public bool doorIsLocked = false;
    /// <summary>
    /// Only changes the refusal sound at a locked door.
    /// </summary>
    public bool doorIsChained = false;
    public bool warpToLevel = false;
    public bool justEnteredDoor = false;
    /// <summary>
    /// Only exit doors show a star before warping at the end of Activate.
    /// </summary>
    public bool isExitDoor = false;
    /// <summary>
    /// Set on the key and plain warp paths; while it is set, the delayed close and reset coroutines
    /// leave the door open.
    /// </summary>
    public bool currentlyWarpingFromThisDoor = false;

    /// <summary>
    /// Star flags are raised in Activate and cleared together by
    /// DisplayStarAbovePlayerCheckAndWarp; hasDisplayedStar stops a second star and also blocks the
    /// immediate warp.
    /// </summary>
    public bool needsDisplayUnlockedStar = false;
    public bool needsDisplaySkillStar = false;
    public bool hasDisplayedStar = false;
	
    public bool canActivateDoor = true;
    public float doorActivationDelay = 3f;
    /// <summary>
    /// Passed as the level name to LoadLevel.
    /// </summary>
    public string gameLevelWarpTo = "<no name>";
	
    /// <summary>
    /// The held object must be this exact instance; a matching name alone is not enough.
    /// </summary>
    public PuzzleObject keyObj;

    public DoorType doorType;
    /// <summary>
    /// When set, Activate moves the player to this door instead of loading a level.
    /// </summary>
    public Door teleportDestDoor; //used to move the player to another door

    // Use this for initialization
    public void Start () {
        myGameObject = gameObject;
        animator = GetComponent<Animator>();

        toggleState = ToggleState.INACTIVE;

        // When SetupDoorMangement finds a match, it sets justEnteredDoor back to false before
        // returning. The two checks below can then only open the door when justEnteredDoor was
        // already true and the names did not match.
        SetupDoorMangement();

        if (gameObject != null && gameObject.activeInHierarchy && justEnteredDoor) {
            doorIsOpen = true;
        }

        if (unlockedDoorReplacement != null && unlockedDoorReplacement.activeInHierarchy && justEnteredDoor) {
            doorIsOpen = true;
        }

        // Opens without sound; PauseAndResetTheDoor turns the collider off and closes the door
        // after the delay.
        if (doorIsOpen) {
            animator.SetBool("isActivated", true);
            StartCoroutine("PauseAndResetTheDoor");
        }
	}

    private void Update() {
        // Holding any other object leaves the effect in its current state; it is hidden only once
        // nothing is held.
        if (holdingKeyPFX != null && !holdingKeyPFX.activeInHierarchy && ToolBox.playerInteractions.isHoldingPuzzleObject
            && ToolBox.playerInteractions.puzzleObjectHolding.gameObject.name.ToUpper().Contains("LOCKED DOOR KEY")) {
            holdingKeyPFX.SetActive(true);
        } else if (holdingKeyPFX != null && holdingKeyPFX.activeInHierarchy && !ToolBox.playerInteractions.isHoldingPuzzleObject) {
            holdingKeyPFX.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the state to ACTIVE but leaves the collider unchanged; used for teleport destinations
    /// and for silent opening on arrival.
    /// </summary>
    public void OpenDoor(bool playSound = true) {
        animator.SetBool("isActivated", true);
        if (playSound) {
            AudioController.Play(doorOpenSound.name, ToolBox.cameraController.transform.position, null);
        }
        toggleState = ToggleState.ACTIVE;
    }

    public void CloseDoor() {
        Deactivate();
    }

    public override void Activate() {

        // While level warps are not allowed, no path runs, not even a teleport.
        if (!ToolBox.gameManager.levelWarpAllowed) {
            return;
        }

        // At an unlocked door with no teleport target, a held object whose name contains KEY gets
        // a negative sound and the door stays shut.
        if (ToolBox.playerInteractions.puzzleObjectHolding != null && ToolBox.playerInteractions.puzzleObjectHolding.gameObject.name.ToUpper().Contains("KEY")
            && !doorIsLocked && teleportDestDoor == null) {
            AudioController.Play("negative", ToolBox.cameraController.transform.position, null);
            return;
        }

        if (ToolBox.playerInteractions.puzzleObjectHolding != null) {
            Debug.Log("$Activate DOOR$ - " + ToolBox.playerInteractions.puzzleObjectHolding.gameObject.name);
        } else {
            Debug.Log("$Activate DOOR$");
        }
		
        // For a locked teleport door, any held object other than keyObj does nothing at all, with
        // no sound.
        if (teleportDestDoor != null && doorIsLocked) {
            if (ToolBox.playerInteractions.puzzleObjectHolding != null && keyObj != null
                && ToolBox.playerInteractions.puzzleObjectHolding.gameObject.name == keyObj.gameObject.name
                && ToolBox.playerInteractions.puzzleObjectHolding == keyObj) {
                animator.SetBool("isActivated", true);
                AudioController.Play(doorOpenSound.name, ToolBox.cameraController.transform.position, null);

                if (doorType == DoorType.LOCKED_WOOD_DOOR) {
                    // Only locked wooden doors award stars. The unlock star is flagged only when
                    // the level was unsolved, and never on the scene named Title Start Scene;
                    // Solved is set afterwards, so a replay gets no star.
                    if (!ToolBox.gameManager.currentLevel.Solved && ToolBox.gameManager.currentLevel.Name != "Title Start Scene") {
                        needsDisplayUnlockedStar = true;
                    } else {
                        needsDisplayUnlockedStar = false;
                    }

                    ToolBox.gameManager.currentLevel.Solved = true;


                    if (!ToolBox.gameManager.currentLevel.SkillAccomplished && ToolBox.gameManager.currentLevel.HasEndLevelSkillReqCheck) {
                        // The skill check runs first so that SkillAccomplished is current when it
                        // is read.
                        if (gameObject.GetComponent<SkillAccomplishedCheck>() != null) {//make sure Skill Accompllished Check is done first
                            gameObject.GetComponent<SkillAccomplishedCheck>().CheckForPassSkillRequirement();
                        }
                        if (ToolBox.gameManager.currentLevel.SkillAccomplished) {
                            needsDisplaySkillStar = true;
                        } else {
                            needsDisplaySkillStar = false;
                        }
                    }

                    // The call passes false, so no level load is scheduled. Because
                    // currentlyWarpingFromThisDoor is not set on this path, the block at the end
                    // of Activate skips it.
                    hasDisplayedStar = true;
                    DisplayStarAbovePlayerCheckAndWarp(false);
                }


                ToolBox.playerInteractions.ClearAllPuzzleObjects(true);

                toggleState = ToggleState.ACTIVE;


                teleportDestDoor.animator.SetBool("isActivated", true);

                AudioController.Play(doorOpenSound.name, ToolBox.cameraController.transform.position, null);

                toggleState = ToggleState.ACTIVE;

                //animate destination door
                teleportDestDoor.OpenDoor();

                // For a destination at (4, 2), the player lands at (4.25, 2.1) and keeps this
                // door's z.
                ToolBox.playerInteractions.gameObject.transform.position = new Vector3(teleportDestDoor.transform.position.x + 0.25f, teleportDestDoor.transform.position.y + 0.1f, myGameObject.transform.position.z);
                StartCoroutine("PauseAndCloseDestinationDoor");
                // After the delay, this locked door is hidden and its unlocked replacement
                // appears.
                StartCoroutine("PauseAndActivateUnlockedDoor");
            }
        } else {
			
            // An unlocked teleport moves the player without the 0.1 lift and sets z to 0. The door
            // then closes itself after the delay instead of being replaced, and the return skips
            // the warp logic below.
            if (teleportDestDoor != null) {
                Debug.Log("$TELEPORT DOOR$");
                animator.SetBool("isActivated", true);
                AudioController.Play(doorOpenSound.name, ToolBox.cameraController.transform.position, null);

                toggleState = ToggleState.ACTIVE;

                //animate destination door
                teleportDestDoor.OpenDoor();

                ToolBox.playerInteractions.gameObject.transform.position = new Vector3(teleportDestDoor.transform.position.x + 0.25f, teleportDestDoor.transform.position.y, 0);
                StartCoroutine("PauseAndCloseDestinationDoor");
                StartCoroutine("PauseAndCloseTheDoor");
                return;
            } else if (doorIsLocked) {
                // A held object with the same name that is not keyObj itself gets no response. No
                // held object, or a different name, plays the chain or negative sound.
                if (ToolBox.playerInteractions.puzzleObjectHolding != null && keyObj != null
                    && ToolBox.playerInteractions.puzzleObjectHolding.gameObject.name == keyObj.gameObject.name) {
                    if (ToolBox.playerInteractions.puzzleObjectHolding == keyObj) {
                        animator.SetBool("isActivated", true);
                        AudioController.Play(doorOpenSound.name, ToolBox.cameraController.transform.position, null);

                        if (doorType == DoorType.LOCKED_WOOD_DOOR) {
                            if (!ToolBox.gameManager.currentLevel.Solved && ToolBox.gameManager.currentLevel.Name != "Title Start Scene") {
                                needsDisplayUnlockedStar = true;
                            }
                            ToolBox.gameManager.currentLevel.Solved = true;
                        }

                        ToolBox.playerInteractions.ClearAllPuzzleObjects(true);

                        // Marks the warp, so the blocks at the end of Activate run the skill
                        // check, the star and the load.
                        currentlyWarpingFromThisDoor = true;

                        toggleState = ToggleState.ACTIVE;

                        ToolBox.gameManager.currentLevel.Solved = true;
                    }
                } else if (doorIsChained) {
                    AudioController.Play("door_chains", ToolBox.cameraController.transform.position, null);
                } else {
                    AudioController.Play("negative", ToolBox.cameraController.transform.position, null);
                }
            } else if (!doorIsLocked) {
                // No open sound plays for the door the player just came through.
                if (!justEnteredDoor) {
                    AudioController.Play(doorOpenSound.name, ToolBox.cameraController.transform.position, null);
                }
                animator.SetBool("isActivated", true);
                currentlyWarpingFromThisDoor = true;
                toggleState = ToggleState.ACTIVE;
            }
        }

        // On warp paths, the skill star is only raised here, never cleared, so an earlier true
        // value stays.
        if (currentlyWarpingFromThisDoor && !ToolBox.gameManager.currentLevel.SkillAccomplished && ToolBox.gameManager.currentLevel.HasEndLevelSkillReqCheck) {
            if (gameObject.GetComponent<SkillAccomplishedCheck>() != null) {//make sure Skill Accompllished Check is done first
                gameObject.GetComponent<SkillAccomplishedCheck>().CheckForPassSkillRequirement();
            }
            if (ToolBox.gameManager.currentLevel.SkillAccomplished) {
                needsDisplaySkillStar = true;
            }
        }
		
        if (currentlyWarpingFromThisDoor) {

            // The collider is turned off so the door cannot be triggered again during the warp.
            GetComponent<BoxCollider2D>().enabled = false;

            if (needsDisplayUnlockedStar || needsDisplaySkillStar) {
                // A pending star on an exit door is shown once, and the level loads after that
                // method's pause. The return prevents an immediate second load below.
                if (!hasDisplayedStar && isExitDoor) {
                    hasDisplayedStar = true;
                    DisplayStarAbovePlayerCheckAndWarp();
                    return;
                }
            }

            // Otherwise the level loads at once, but only for warp doors with no star already
            // shown. A door with warpToLevel false stays open.
            if (warpToLevel && !hasDisplayedStar) {
                WarpToLevel();
            }
        }


    }

    private void DisplayStarAbovePlayerCheckAndWarp(bool warpToLevel = true) {

        // Shows one star display chosen from the two flags and clears both, so a second call shows
        // nothing. On chapter 1 levels 1 and 2, two raised flags fall through to the unlock-only
        // branch.
        if (needsDisplayUnlockedStar && needsDisplaySkillStar
            && ToolBox.gameManager.currentLevel.LevelId != GameLevel.CHAPTER_01_LEVEL_01
            && ToolBox.gameManager.currentLevel.LevelId != GameLevel.CHAPTER_01_LEVEL_02) {

            needsDisplayUnlockedStar = false;
            needsDisplaySkillStar = false;

            ToolBox.gameGUI.HideStarSetOnTopOfScreen(4);

            if (ToolBox.gameManager.currentLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_06) {
                ToolBox.playerInteractions.DisplayStarAbovePlayerHead(true, true, GameAchievementTypes.SKILL);
            } else {
                ToolBox.playerInteractions.DisplayStarAbovePlayerHead(true, false, GameAchievementTypes.SKILL);
            }

        } else if (needsDisplayUnlockedStar) {
            needsDisplayUnlockedStar = false;
            needsDisplaySkillStar = false;

            ToolBox.gameGUI.HideStarSetOnTopOfScreen(1);
            ToolBox.playerInteractions.DisplayStarAbovePlayerHead(false, true, GameAchievementTypes.NONE);

        } else if (needsDisplaySkillStar) {
            needsDisplayUnlockedStar = false;
            needsDisplaySkillStar = false;

            ToolBox.gameGUI.HideStarSetOnTopOfScreen(3);
            ToolBox.playerInteractions.DisplayStarAbovePlayerHead(false, true, GameAchievementTypes.SKILL);
        }

        // The load is scheduled even when no flag was raised.
        if (warpToLevel) {
            StartCoroutine("PauseThenWarpToLevel");
        }
    }

    private IEnumerator PauseThenWarpToLevel() {
        // This gives the star display 3 seconds before the level loads.
        yield return new WaitForSeconds(3f);

        WarpToLevel();
    }

    private void WarpToLevel() {
        //move player to center of door so it has a more natural feel to it
        ToolBox.playerController.gameObject.transform.position = new Vector3(gameObject.transform.position.x + 0.25f,
            ToolBox.playerController.gameObject.transform.position.y, 
            ToolBox.playerController.gameObject.transform.position.z);

        ToolBox.gameManager.LoadLevel(gameLevelWarpTo, false, true);
        // The flag is cleared right after the load is requested.
        currentlyWarpingFromThisDoor = false;
    }

    /// <summary>
    /// Always plays the close sound; the collider is not touched.
    /// </summary>
    public override void Deactivate() {
        animator.SetBool("isActivated", false);
        AudioController.Play(doorCloseSound.name, ToolBox.cameraController.transform.position, null);
        toggleState = ToggleState.INACTIVE;
    }

    public IEnumerator PauseAndActivateUnlockedDoor() {
        yield return new WaitForSeconds(ToolBox.gameManager.doorCloseDelay);

        // The object stays active, so this coroutine still runs; only its sprite and collider are
        // turned off.
        gameObject.renderer.enabled = false;
        gameObject.GetComponent<BoxCollider2D>().enabled = false;

        if (unlockedDoorReplacement != null) {
            unlockedDoorReplacement.SetActive(true);
        }

        if (magicParticleFX != null) {
            magicParticleFX.SetActive(false);
        }
    }


    public IEnumerator PauseAndCloseTheDoor() {
        yield return new WaitForSeconds(ToolBox.gameManager.doorCloseDelay);
        Deactivate();
    }

    public IEnumerator PauseAndCloseDestinationDoor() {
        yield return new WaitForSeconds(ToolBox.gameManager.doorCloseDelay);

        // Leaves the destination open when this door has begun a level warp during the wait.
        if (!currentlyWarpingFromThisDoor) {
            AudioController.Play(doorCloseSound.name, ToolBox.cameraController.transform.position, null);
            teleportDestDoor.animator.SetBool("isActivated", false);
            teleportDestDoor.toggleState = ToggleState.INACTIVE;
        }
    }

    public IEnumerator PauseAndResetTheDoor() {
        // The collider is turned off at once and turned back on only through ResetDoor. For
        // example, doorCloseDelay 1 plus a startDelay of 2 waits 3 seconds.
        GetComponent<BoxCollider2D>().enabled = false;
        yield return new WaitForSeconds(ToolBox.gameManager.doorCloseDelay + ToolBox.sceneLoadingBar.startDelay);//pause for load and close animations

        if (!currentlyWarpingFromThisDoor) {
            ResetDoor();
        }
    }

    /// <summary>
    /// Restores the closed, triggerable state and clears justEnteredDoor.
    /// </summary>
    public void ResetDoor() {
        AudioController.Play(doorCloseSound.name, ToolBox.cameraController.transform.position, null);
        animator.SetBool("isActivated", false);
        toggleState = ToggleState.INACTIVE;
        justEnteredDoor = false;
        GetComponent<BoxCollider2D>().enabled = true;
    }

    public void SetupDoorMangement() {

        // The previous level's name identifies the door the player arrived through. OpenDoor
        // receives !justEnteredDoor, which is false, so the door opens silently.
        if (myGameObject.name == ToolBox.gameManager.previousLevel.Name) {
            justEnteredDoor = true;
            OpenDoor(!justEnteredDoor);
            StartCoroutine("PauseAndResetTheDoor");

            justEnteredDoor = false;
        }
    }

}
