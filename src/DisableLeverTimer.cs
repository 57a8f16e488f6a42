/*
 * When a player-tagged collider enters this trigger, stops the assigned lever's timer coroutine
 * and its timer sound.
 */
using UnityEngine;

public class DisableLeverTimer : MonoBehaviour {

    public Lever leverObj;

    void OnTriggerEnter2D(Collider2D colliderObj) {
        if (colliderObj.tag.ToUpper().Contains("PLAYER") && leverObj != null) {
            leverObj.StopCoroutine("PauseForLeverTimerDuration");
            leverObj.stopTimerSound();
        }
    }

}
