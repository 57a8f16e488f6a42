using UnityEngine;

/// <summary>
/// This is used for the potion burner garden in Level 03 that has a room with potions on the wall
/// Used to disable those potions within the room if recipe is completed
/// </summary>
public class PotionTriggerDisable : MonoBehaviour {
	public GameObject potionObjs;

	void OnTriggerEnter2D(Collider2D colliderObj) {
		// Only hides the potions if they are showing, so re-entry does nothing.
		if(colliderObj.name.ToUpper().Contains("PLAYER") && potionObjs != null && potionObjs.activeInHierarchy) {
			potionObjs.SetActive(false);
			
		}
	}
}
