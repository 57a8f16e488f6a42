/*
 * A platform that falls after a grounded player has stayed on its trigger for fallDelay seconds.
 * If the player leaves first, the countdown is cancelled. Once the fall begins, Update optionally
 * fades the sprite and then hides it and turns off its collider. After respawnTime, counted from
 * the start of the fall, the platform is put back at spawnPoint with its original colour.
 * fallStarted keeps one countdown running at a time, while isFading and currentTime are shared
 * between Fall, Update and RespawnPlatform.
 */
using UnityEngine;
using System.Collections;

public class TimedFallingPlatform : Platform2D
{
    private bool fallStarted = false;
    public float fallDelay = 1f;
    public float gravityScale = 0.5f;
    public float respawnTime = 6f;
    public float fadeDuration = 2f;
    public bool respawnPlatform = true;
    public bool fadeOutSprite = true;
    
    private Vector2 spawnPoint;
    private Color originalColor;
    private float currentTime = 0f;
    private float fadeValue = 0f;
    public bool startFading = false;
    private bool isFading = false;
    
    // Use this for initialization
    void Awake ()
    {
        // Position and colour are captured before any movement so that a respawn can restore them.
        spawnPoint = this.transform.position;
        originalColor = this.GetComponent<Renderer>().material.color;
    }
    
    private void OnTriggerStay2D(Collider2D colliderObj)
    {
        // The tag test is case-insensitive and matches any tag containing PLAYER; a matching
        // collider must carry a PlayerController. fallStarted stops a new countdown from starting
        // on every physics step while the player stays.
        if (colliderObj.tag.ToUpper().Contains("PLAYER") && colliderObj.gameObject.GetComponent<PlayerController>().raycastController.IsGrounded(0.05f, true) && !fallStarted)
        {
            StartCoroutine("Fall");
        }
    }
    
    private void OnTriggerExit2D(Collider2D colliderObj)
    {
        if (colliderObj.tag.ToUpper().Contains("PLAYER"))
        {
            // Stopping only has an effect during the fallDelay wait; once gravity is applied the
            // platform keeps falling. Resetting fallStarted lets a later stay restart the
            // countdown from zero.
            StopCoroutine("Fall");
            fallStarted = false;
        }
    }

	// Update is called once per frame
	void Update ()
    {
        if (isFading)
        {
            currentTime += Time.deltaTime;

            if (currentTime <= fadeDuration)
            {
                // With fadeDuration 2: at 1.0 s alpha is 0.5, and at 1.6 s it reaches 0.2. The
                // colour is white plus this alpha, not the original tint.
                fadeValue = 1f - (currentTime / fadeDuration);
                this.GetComponent<Renderer>().material.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, fadeValue));
            }
            
            // The platform is hidden and loses its collider once alpha drops below 0.2, so about
            // 80% of fadeDuration into the fade.
            if (fadeValue < 0.2f)
            {
                isFading = false;
                this.gameObject.GetComponent<Renderer>().enabled = false;
                this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }             
        }
	}
    
    IEnumerator Fall() 
    {
        fallStarted = true;

        yield return new WaitForSeconds(fallDelay);
        
        this.gameObject.GetComponent<Rigidbody2D>().gravityScale = gravityScale;
        
        if (fadeOutSprite)
        {
            isFading = true;
        }

        // The respawn timer starts when the fall starts. With the defaults, the platform returns 6
        // s after it begins falling, which is 7 s after the player first stood on it.
        if (this.respawnPlatform)
        {
            StartCoroutine(RespawnPlatform());
        }
    }
    
    IEnumerator RespawnPlatform() 
    {
        yield return new WaitForSeconds(respawnTime);
        
        // Clearing these flags stops any leftover fade and lets a new stay start another fall.
        this.isFading = false;
        this.fallStarted = false;
        this.currentTime = 0f;
        
        // The body is kinematic while it moves back to spawnPoint, and its fall speed is cleared,
        // then it is made dynamic again with zero gravity so it stays put.
        this.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
        this.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        this.gameObject.GetComponent<Renderer>().enabled = true;
        this.gameObject.GetComponent<BoxCollider2D>().enabled = true;
        this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
        this.transform.position = spawnPoint;
        this.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
        this.GetComponent<Renderer>().material.SetColor("_Color", originalColor);
        this.gameObject.layer = LayerMask.NameToLayer("Default");
    }
}
