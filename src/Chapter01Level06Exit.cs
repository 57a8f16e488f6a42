/*
 * On activation, ends chapter one: it locks the GUI buttons, sets the player's stun timer to 60,
 * shows the chapter-one end display, disables its own box collider and plays the ending audio.
 * Setting displayEndStuff reveals the effects and light and hides the wall crack on the next
 * frame.
 */
using UnityEngine;

public class Chapter01Level06Exit : ToggleObject 
{
	public GameObject particleEffect;
	public GameObject particleEffect2;
	public GameObject lightObj;
	public GameObject crackInWall;

	public bool displayEndStuff;

	private void Update()
	{
		if (displayEndStuff == true)
		{
			if (particleEffect != null)
			{
				particleEffect.SetActive(true);
			}
			if (particleEffect2 != null)
			{
				particleEffect2.SetActive(true);
			}
			if (lightObj)
			{
				lightObj.SetActive(true);
			}
			if (crackInWall)
			{
				crackInWall.SetActive(false);
			}
			// Cleared so the reveal runs once each time the flag is set.
			displayEndStuff = false;
		}
	}

	public override void Activate()
	{
		ToolBox.gameGUI.canPressGUIButtons = false;
		ToolBox.playerController.raycastController.stunTimer = 60;
		ToolBox.gameGUI.EndChapterOneGameDisplay();
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		AudioController.Play("Introspection_Ending", gameObject.transform);
	}
}
