using UnityEngine;

/// <summary>
/// This is the potion of a potion burner that has a specific purpose. 
/// It can be moved around as a puzzle object.
/// When combined, it will have a visible product of a new potion.
/// </summary>
public class Potion : PuzzleObject {
	public PotionBurner potionBurner;

	//This will handle when the player is holding has the potion and the potion burner doesn't have the ability to hold a potion.
	public override void PickedUp() {
		if(this.gameObject == potionBurner.potionOnBurner) {
			potionBurner.hasPotionOnBurner = false;
		}
		base.PickedUp();
	}
}
