/*
 * Deactivates the assigned object when a collider whose name contains "player", in any case,
 * enters this trigger.
 */
using UnityEngine;

public class ObjectTriggerDisable : MonoBehaviour
{
	public GameObject gameObj;

	void OnTriggerEnter2D(Collider2D colliderObj)
	{
		if (colliderObj.name.ToUpper().Contains("PLAYER") && gameObj != null && gameObj.activeInHierarchy)
		{
			gameObj.SetActive(false);
		}
	}
}
