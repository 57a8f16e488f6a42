using UnityEngine;
using System.Collections;

/// <summary>
/// A switch that teleports the player to warpDestObj after a short pause.
/// </summary>
public class WarpOrb : ToggleObject
{
    //A REFERENCE TO THIS GAMEOBJECT
    private GameObject warpOrb;
    
    public AudioClip warpSound;
    
    //THE OBJECT WHERE THE PLAYER WILL WARP TO
	public GameObject warpDestObj;
    
    public GameObject betaEndObj1;
    public GameObject betaEndObj2;


    public GameObject shadowPlayer = null;
    public GameObject lockedDoorKey = null;

    //INDICATES WHETHER THE PLAYER IS WARPING OR NOT
    private bool warping = false;
    
    public void Start() 
    {
        warpOrb = this.gameObject;
        // Starts INACTIVE rather than the base DISABLED, and Activate sets it back to INACTIVE, so
        // the orb never stays ACTIVE.
        toggleState = ToggleState.INACTIVE;
    }//end function Start()
    
    
    //WARPS THE PLAYER TO THE DESTINATION OBJECT, REFERENCED BY warpDestObj GameObject
    public override void Activate()
    {
        // warping blocks a second activation while a warp is already pending.
        if (warpDestObj != null && warping == false)
        {
            toggleState = ToggleState.INACTIVE;
            AudioController.Play("warp_orb", ToolBox.cameraController.transform.position);
            warping = true;
            StartCoroutine("PauseAndWarpPlayer");
        }
    }//end function Activate()
    

    //A COROUTINE TO DELAY THE PLAYER WARPING SO THAT THE DOORS CLOSE BEFORE THE PLAYER GETS TELEPORTED
    public IEnumerator PauseAndWarpPlayer() 
    {
        // Half the door close delay, so the move happens while the doors are closing.
        yield return new WaitForSeconds(ToolBox.gameManager.doorCloseDelay / 2f);

		// The z of the orb is kept so the player stays on the orb's depth plane; x is offset 0.25
		// beside the destination.
		ToolBox.playerInteractions.gameObject.transform.position = new Vector3(warpDestObj.transform.position.x + 0.25f, warpDestObj.transform.position.y, warpOrb.transform.position.z);
        
        warping = false;
        
        // On this one level a player arriving facing left is turned right and placed further out,
        // 0.75 instead of 0.25.
        if (ToolBox.gameManager.currentLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_06 && ToolBox.playerAnimator.currentDirectionFacing == DirectionFacing.LEFT)
        {
            ToolBox.playerAnimator.currentDirectionFacing = DirectionFacing.RIGHT;
            Utility.FlipSpriteImageYAxis(ToolBox.playerController.transform);
            ToolBox.playerInteractions.gameObject.transform.position = new Vector3(warpDestObj.transform.position.x + 0.75f, warpDestObj.transform.position.y, warpOrb.transform.position.z);
        }
        
        // In a beta build the trial end screen is shown once, and the shadow player and key are
        // hidden; otherwise they are shown.
        if (ToolBox.debugGUI.betaBuild == true && ToolBox.gameGUI.endTrialMessageText.activeInHierarchy == false)
        {
            ToolBox.gameGUI.EndTrialGameDisplay();
            
            if (shadowPlayer != null)
            {
                shadowPlayer.SetActive(false);
            }
            
            if (lockedDoorKey != null)
            {
                lockedDoorKey.SetActive(false);
            }

        } 
        else 
        {
            ToolBox.gameGUI.endTrialMessageText.SetActive(false);

            if (shadowPlayer != null)
            {
                shadowPlayer.SetActive(true);
            }

            if (lockedDoorKey != null)
            {
                lockedDoorKey.SetActive(true);
            }
        }
    }
    
}
