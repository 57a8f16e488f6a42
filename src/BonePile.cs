/*
 * Lets the player dig in a bone pile with the shovel to uncover a hidden jewel once. Toggling
 * either way goes through Activate, which acts only when the held puzzle object is the shovel. It
 * plays the dig animation and sound, and on the first such dig it shows the jewel.
 */
using UnityEngine;

public class BonePile : ToggleObject
{
    public Animator animator;
    public PuzzleObject secretJewel;
    //Public for Level Dev
    public GameObject shovelObj;
    private bool showingJewel = false;
    private bool puzzleSolved = false;

    void Start()
    {
        toggleState = ToggleState.INACTIVE;
    }

    public override void Deactivate()
    {
        Activate();
    }

    public override void Activate()
    {
        if(ToolBox.playerInteractions.isHoldingPuzzleObject)
        {
            if(ToolBox.playerInteractions.puzzleObjectHolding.gameObject == shovelObj)
            {
                animator.SetBool("digInBones", true);
                AudioController.Play("shovel_dig_dirt", gameObject.transform);
                if(secretJewel != null)
                {
                    Debug.Log("$ACTIVATE SECRET JEWEL$");
                    //Enabled the JEWEL that is hidden to the Player
                    if(!puzzleSolved)
                    {
                        // Later digs still animate and play the sound, but puzzleSolved stops the
                        // jewel from being shown again.
                        secretJewel.gameObject.SetActive(true);
                        secretJewel.gameObject.GetComponent<Renderer>().enabled = true;
                        toggleState = ToggleState.INACTIVE;
                        puzzleSolved = true;
                    }
                }
            }
        }
    }
}
