using UnityEngine;

/// <summary>
/// This is used for the potion burner garden in Level 03 that has a room with potions on the wall
/// Used to display those potions within the room if recipe is completed
/// </summary>
public class PotionTriggerDisplay : MonoBehaviour {
	public GameObject potionObjs;

	void OnTriggerEnter2D(Collider2D colliderObj) {
		// Mirror of the disable trigger: shows the potions only if they are hidden.
		if(colliderObj.name.ToUpper().Contains("PLAYER") && potionObjs != null && !potionObjs.activeInHierarchy) {
			potionObjs.SetActive(true);
			
		}
	}
}
