using UnityEngine;
using System.Collections;

/// <summary>
/// Pressure button that stays down while any tracked object is on it; it is released only when the
/// tracking list empties.
/// </summary>
public class ButtonToggle : MonoBehaviour {

    public AudioClip buttonPressSound;
    public AudioClip buttonUpSound;
    public Animator animator;
    public bool isPressed = false;

    /// <summary>
    /// Built in Start, so trigger events before Start would hit a null list.
    /// </summary>
    public ArrayList objectsOnButtonList;//list holding all collider objects that are on the button

    void Start() {
        objectsOnButtonList = new ArrayList();
    }
	
    void OnTriggerStay2D(Collider2D colliderObj) {
        PuzzleObject puzzleObj = colliderObj.transform.GetComponent<PuzzleObject>();//attempt to retrieve puzzle object

        //first check to see if colliding object is a puzzle object and can press buttons
        if ((colliderObj != null && puzzleObj != null && puzzleObj.objectCanPressButton && puzzleObj.holdState != HoldState.PICKED_UP) || colliderObj.tag.ToUpper().Contains("PLAYER")) {
				
            animator.SetBool("isPressed", true);//activate button animation

            // Sound plays only on the up-to-down change, not on every stay frame.
            if (!isPressed) {
                AudioController.Play("button_place_wood_magic", ToolBox.cameraController.transform.position, null);
            }

            isPressed = true;

            // OnTriggerStay2D fires every frame, so the Contains check keeps each object in the
            // list once.
            if (!objectsOnButtonList.Contains(colliderObj.gameObject)) {//if the object is not already in the list
                objectsOnButtonList.Add(colliderObj.gameObject);
                    
                //if the player triggers the button, also check to see if they be holding a puzzle object, that way it can also activate the button
                if (colliderObj.tag.ToUpper().Contains("PLAYER") && colliderObj.GetComponent<PlayerInteractions>().isHoldingPuzzleObject) {
                    objectsOnButtonList.Add(colliderObj.GetComponent<PlayerInteractions>().puzzleObjectHolding.gameObject);
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D colliderObj) {
        if (colliderObj != null && isPressed) {
            PuzzleObject puzzleObj = colliderObj.transform.GetComponent<PuzzleObject>();//attempt to retrieve puzzle object

            // Only objects that could have been added are removed, so unrelated colliders leaving
            // do not release the button.
            if (puzzleObj != null || colliderObj.tag.ToUpper().Contains("PLAYER")) {
                //remove the collider object to the object list
                objectsOnButtonList.Remove(colliderObj.gameObject);

                //if the player triggers the button, also remove the puzzle object they were holding, that way it can also far the button
                if (colliderObj.tag.ToUpper().Contains("PLAYER") && ToolBox.playerInteractions.isHoldingPuzzleObject
                    && objectsOnButtonList.Contains(ToolBox.playerInteractions.puzzleObjectHolding.gameObject)) {
                    objectsOnButtonList.Remove(ToolBox.playerInteractions.puzzleObjectHolding.gameObject);
                }

                //turn off all animations, pressing down the button, if there are no more objects on the button
                if (objectsOnButtonList.Count == 0) {
                    animator.SetBool("isPressed", false);
                    isPressed = false;
                }
            }
        }
    }
}
