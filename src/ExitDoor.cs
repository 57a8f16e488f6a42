/*
 * When enabled on an already solved level, hides the locked door and its key and shows the
 * unlocked door instead. Unassigned references are skipped.
 */
using UnityEngine;

public class ExitDoor : MonoBehaviour {

    public GameObject unlockedDoor;
    public GameObject lockedDoor;
    public GameObject lockedDoorKey;

    private void OnEnable() {
        if (ToolBox.gameManager.currentLevel.Solved) {
            if (lockedDoor != null) {
                lockedDoor.SetActive(false);
            }
            if (unlockedDoor != null) {
                unlockedDoor.SetActive(true);
            }
            if (lockedDoorKey != null) {
                lockedDoorKey.SetActive(false);
            }
        }
    }

}
