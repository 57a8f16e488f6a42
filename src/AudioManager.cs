/*
 * Plays audio clips by spawning a temporary GameObject with its own AudioSource for each call,
 * either at a fixed point or parented to an emitter, and destroys that object once the clip's
 * length has elapsed. The overloads without volume or pitch default both to 1, and the clip-only
 * overload plays at the camera's current position. The audioSource field always holds the source
 * from the most recent Play call, so Pause and UnPause only affect that last sound. This object
 * survives scene loads, and Start plays the theme music once when sound is enabled.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour 
{	
	public bool gameSoundEnabled;
	public AudioClip gameThemeMusic;
    public AudioClip gameThemeMusic2;
    public AudioClip gameThemeMusic3;
    public AudioClip nextLevelSound;
    public AudioClip secretFoundSound;

    public AudioSource audioSource;
    float audioSourceTime;

    void Awake() 
    {
        DontDestroyOnLoad(gameObject);
    }
	
	
    /// <summary>
    /// Parenting to the emitter makes the sound follow it, and if the emitter is destroyed first
    /// the child sound object goes with it.
    /// </summary>
    public AudioSource Play(AudioClip clip, Transform emitter, float volume, float pitch)
    {
        GameObject audioCreate = new GameObject("Audio: " + clip.name);

        audioCreate.transform.position = emitter.position;
        audioCreate.transform.parent = emitter;
        Debug.Log ("## Audio: " + clip.name);
        
        audioSource = audioCreate.AddComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.volume = volume;
        audioSource.pitch = pitch;
        
        audioSource.Play();
        // Removal is scheduled by the clip's length in seconds, so a 2.5 s clip removes its object
        // 2.5 s after this call.
        Destroy(audioCreate, clip.length);

        return audioSource;
    }

    public AudioSource Play(AudioClip clip, Transform emitter)
    {
        return Play(clip, emitter, 1.0f, 1.0f);
    }

    public AudioSource Play(AudioClip clip, Transform emitter, float volume)
    {
        return Play(clip, emitter, volume, 1.0f);
    }

    public AudioSource Play(AudioClip clip, Vector3 point, float volume, float pitch)
    {
		GameObject audioCreate = new GameObject("Audio: " + clip.name);
        audioCreate.transform.position = point;
        audioSource = audioCreate.AddComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.volume = volume;
        audioSource.pitch = pitch;
        
        audioSource.Play();
        Destroy(audioCreate, clip.length);

        return audioSource;
    }
		
	public void Pause()
	{
		// After the scheduled Destroy has run, Unity's null comparison reports true, so these
		// calls do nothing once the last sound has finished.
		if (audioSource != null)
		{
			audioSource.Pause ();
			audioSourceTime = audioSource.time;
		}
	}
		
	public void UnPause()
	{
		if (audioSource != null)
		{
			audioSource.Play ();
			audioSource.time = audioSourceTime;
		}
	}
	
    // copies of above, but using the camera as the default emitter...
    public AudioSource Play(AudioClip clip)
    {
        return Play(clip, ToolBox.cameraController.transform.position, 1.0f, 1.0f);
    }
    public AudioSource Play(AudioClip clip, Vector3 point)
    {
        return Play(clip, point, 1.0f, 1.0f);
    }
    public AudioSource Play(AudioClip clip, Vector3 point, float volume)
    {
        return Play(clip, point, volume, 1.0f);
    }

   void Start()
   {

		if (gameSoundEnabled)
		{
			Debug.Log ("## Game theme music should be starting now... ##");
           Play(gameThemeMusic, ToolBox.cameraController.transform.position);
		}   
   }
	public void OnDestroy()
	{
		Debug.Log (" >>>>>>>>>>>> AudioManager is being destroyed... ");
	}
}
