/*
 * Logs the name of every overlapping trigger collider that is neither player-tagged nor named with
 * TILE, in any letter case.
 */
using UnityEngine;

public class CollidablePickupObject : MonoBehaviour {

    void OnTriggerStay2D(Collider2D colliderObj) {
        if (!colliderObj.tag.ToUpper().Contains("PLAYER") && !colliderObj.name.ToUpper().Contains("TILE")) {
            Debug.Log("ColliderObj: " + colliderObj.name);
        }
    }

}
