using UnityEngine;
using System.Collections;

/// <summary>
/// Reveal jewel in ice that is in level 2 in the ice cave.
/// Skill = fire power behind the jewel and ice
/// Secret = making the jewel fall out of the ice.
/// </summary>
public class RevealJewelLevel02 : MonoBehaviour {
	public GameObject jewelInIceObj;
	private bool foundJewel;
	public float revealDelay = 3.2f;

	/// <summary>
	/// foundJewel is set inside the coroutine before its first yield, so a second stay call does
	/// not start a second melt.
	/// </summary>
	void OnTriggerStay2D(Collider2D colliderObj) {
		if(!foundJewel && colliderObj.name.ToUpper().Contains("FLAME")) {
			StartCoroutine("PauseWhileIceMelts");
		}
	}

	public IEnumerator PauseWhileIceMelts() {
		foundJewel = true;
		yield return new WaitForSeconds(revealDelay);
		if(!ToolBox.gameManager.currentLevel.SecretFound) {
			jewelInIceObj.SetActive(true);
			// The jewel starts inert in the ice; the collider and gravity are switched on here,
			// with the PuzzleObject gravity scale set to 0.25.
			jewelInIceObj.GetComponent<CircleCollider2D>().enabled = true;
			jewelInIceObj.GetComponent<Rigidbody2D>().gravityScale = 1.0f;
			jewelInIceObj.GetComponent<PuzzleObject>().gravityScale = 0.25f;
			jewelInIceObj.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 0.2f, this.transform.position.z);

		}
	}
	
}
