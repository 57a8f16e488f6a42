/*
 * Puts the dog to sleep when a collider whose name contains PURPLE enters this trigger, or when
 * anything enters while the player holds an object named that way. It sets the dog's animator to
 * asleep and not angry, disables the dog's collider and shows the explosion and sleep effects that
 * are assigned.
 */
using UnityEngine;

public class DogSleepPotionCollider : MonoBehaviour 
{
	public GameObject dogObj;
	public Animator dogObjAniim;
	public bool dogIsPutToSleep;
	public GameObject potionExplosionPFX;
	public GameObject wolfSleepPFX;

	void OnTriggerEnter2D(Collider2D colliderObj)
	{
		Debug.Log("Dog Sleep Potion Collider");

		if( colliderObj.name.ToUpper().Contains("PURPLE") == true && dogObj != null  || (ToolBox.playerInteractions.isHoldingPuzzleObject == true && ToolBox.playerInteractions.puzzleObjectHolding.gameObject.name.ToUpper().Contains("PURPLE") == true))
		{
			dogIsPutToSleep = true;
			dogObj.GetComponent<Animator>().SetBool("isAsleep", true);
			dogObj.GetComponent<Animator>().SetBool("isAngry", false);
			dogObj.GetComponent<Collider2D>().enabled = false;

			if (potionExplosionPFX != null)
			{
				potionExplosionPFX.SetActive(true);
			}

			if (wolfSleepPFX != null)
			{
				wolfSleepPFX.SetActive(true);
			}
		}
	}
}
