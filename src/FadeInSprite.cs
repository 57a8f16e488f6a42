/*
 * Fades a sprite's material alpha from 0 up to 1. StartFadeProcess waits fadeDelay seconds before
 * Update starts ramping the alpha, and separately allows GUI button presses again once the fade
 * duration plus half a second has passed. Start can make the sprite begin fully transparent, and
 * ResetFadeObj restores full opacity using the stored tint.
 */
using UnityEngine;
using System.Collections;

public class FadeInSprite : MonoBehaviour {

    private float currentTime;
    private float fadeValue;

    public float fadeDuration = 2.5f;
    public float fadeDelay;
    public bool fadeOutSprite = true;
    public float rValue = 1f, gValue = 1f, bValue = 1f;
    public bool startInvisible = true;
    public bool startFading = false;
    public bool isFading = false;
    private Material originalMaterial;
    public SpriteRenderer rend;

    private void Start() {
        originalMaterial = GetComponent<Renderer>().material;
        rend = gameObject.GetComponent<SpriteRenderer>();

        if (startInvisible) {
            GetComponent<Renderer>().material.SetColor("_Color", new Color(rend.color.r, rend.color.g, rend.color.b, 0f));
        }
    }

    public void ResetFadeObj() {
        currentTime = 0;
        gameObject.GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.SetColor("_Color", new Color(rValue, gValue, bValue, 1f));
    }

    public void StartFadeProcess(float fDelay = -1f) {

        // The default of -1 keeps the current fadeDelay; any other value replaces it.
        if (fDelay != -1) {
            fadeDelay = fDelay;
        }

        fadeOutSprite = true;
        StartCoroutine("PauseForFadeDelay");

        StartCoroutine("PauseNoGUIAllowed");
    }

    private IEnumerator PauseForFadeDelay() {
        yield return new WaitForSeconds(fadeDelay);
        isFading = true;
    }

    public IEnumerator PauseNoGUIAllowed() {
        // This wait starts alongside the fade delay. With delay 1 and duration 2.5, buttons unlock
        // at 3.0 s while the fade ends at 3.5 s.
        yield return new WaitForSeconds(fadeDuration + 0.5f);
        ToolBox.gameGUI.canPressGUIButtons = true;
    }

    void Update() {
        // A disabled renderer pauses the fade. currentTime is reset only by ResetFadeObj, so
        // starting again without calling it jumps straight to full opacity.
        if (isFading && gameObject.GetComponent<Renderer>().enabled) {
            currentTime += Time.deltaTime;
            if (currentTime <= fadeDuration) {
                // For example, 1.25 s into a 2.5 s fade gives an alpha of 0.5.
                fadeValue = currentTime / fadeDuration;//as the time goes on, the number gets closer to 1, which represents full opacity
                GetComponent<Renderer>().material.SetColor("_Color", new Color(rend.color.r, rend.color.g, rend.color.b, fadeValue));
            }

            // The last frame usually overshoots fadeDuration, so the alpha is set to exactly 1
            // here.
            if (fadeValue >= 1 || currentTime > fadeDuration) {
                GetComponent<Renderer>().material.SetColor("_Color", new Color(rend.color.r, rend.color.g, rend.color.b, 1));

                isFading = false;
            }
        }
    }

}
