/*
 * Every frame, copies a ButtonToggle's pressed flag onto the movement scripts of up to two
 * platform objects. While the button reads as pressed, any BackAndForthPlatform2D or
 * UpAndDownPlatform2D found on either object is enabled; otherwise those scripts are disabled, so
 * they only run while something holds the button down. Unassigned objects and missing components
 * are skipped.
 */
using UnityEngine;

public class ButtonMovingPlatformToggle : MonoBehaviour {

    public ButtonToggle button;//button used to turn on/off platform
    public GameObject movingPlatform;
    public GameObject movingPlatform2;

    private void Update() {
        // A null button falls through to the else branch, so the platforms stay disabled when no
        // button is assigned.
        if (button != null && button.isPressed) {
            if (movingPlatform != null) {
                // Both movement types are checked independently, so a platform carrying both
                // scripts has both switched together.
                if (movingPlatform.GetComponent<BackAndForthPlatform2D>() != null) {
                    movingPlatform.GetComponent<BackAndForthPlatform2D>().enabled = true;
                }
                if (movingPlatform.GetComponent<UpAndDownPlatform2D>() != null) {
                    movingPlatform.GetComponent<UpAndDownPlatform2D>().enabled = true;
                }
            }
            if (movingPlatform2 != null) {
                if (movingPlatform2.GetComponent<BackAndForthPlatform2D>() != null) {
                    movingPlatform2.GetComponent<BackAndForthPlatform2D>().enabled = true;
                }
                if (movingPlatform2.GetComponent<UpAndDownPlatform2D>() != null) {
                    movingPlatform2.GetComponent<UpAndDownPlatform2D>().enabled = true;
                }
            }
        } else {
            // This runs on every frame the button is up, so a platform script enabled from
            // elsewhere is switched off again on the next frame.
            if (movingPlatform != null) {
                if (movingPlatform.GetComponent<BackAndForthPlatform2D>() != null) {
                    movingPlatform.GetComponent<BackAndForthPlatform2D>().enabled = false;
                }
                if (movingPlatform.GetComponent<UpAndDownPlatform2D>() != null) {
                    movingPlatform.GetComponent<UpAndDownPlatform2D>().enabled = false;
                }
            }
            if (movingPlatform2 != null) {
                if (movingPlatform2.GetComponent<BackAndForthPlatform2D>() != null) {
                    movingPlatform2.GetComponent<BackAndForthPlatform2D>().enabled = false;
                }
                if (movingPlatform2.GetComponent<UpAndDownPlatform2D>() != null) {
                    movingPlatform2.GetComponent<UpAndDownPlatform2D>().enabled = false;
                }
            }
        }
    }
}
