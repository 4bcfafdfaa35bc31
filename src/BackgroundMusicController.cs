/*
 * Keeps one background-music AudioSource alive across scene loads, reached through Instance, which
 * reuses a controller already in the scene or creates one. Awake keeps the first instance and
 * destroys later copies. Setup then adds a looping 2D AudioSource whose volume follows the music
 * on/off flag in PlayerPrefsController. Play moves the player to the main camera and changes the
 * clip only when a different one is requested.
 */
using UnityEngine;

public class BackgroundMusicController : MonoBehaviour
{
	static BackgroundMusicController instance;
	private AudioSource audioSrc;
	private float volume;
	
	public static BackgroundMusicController Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType (typeof(BackgroundMusicController)) as BackgroundMusicController;
				if (instance == null) {
					instance = new GameObject ("BackgroundMusicController")
					.AddComponent<BackgroundMusicController> ();
				}
			}
			return instance;
		}
	}
	
	void Awake ()
	{
		Debug.Log ("awake+++++++BackgroundMusicController");
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this.gameObject);
		} else {
			if (instance != this) {
				// A later copy, such as one in a reloaded scene, removes its own object and skips
				// Setup.
				Destroy (this.gameObject);
				return;
			}
		}
		Setup ();
	}
	
	void Setup ()
	{
		if (audioSrc == null)
			audioSrc = gameObject.GetComponent<AudioSource> ();
		if (audioSrc == null) {
			
			audioSrc = gameObject.AddComponent<AudioSource> ();
			audioSrc.playOnAwake = false;
			audioSrc.loop = true;
			// This is called only after the AudioSource has been added, because it writes
			// audioSrc.volume.
			CheckBGMusicState ();
			//3D关闭  
			audioSrc.panLevel = 0;
		}
	}
	
	public void Play (AudioClip clip)
	{
		
		if (!audio.isPlaying) {
			ChangePositionAndLoud ();
			audioSrc.clip = clip;
			audioSrc.Play ();
		} else {
			ChangePositionAndLoud ();
			if (audio.clip != clip) {
				audioSrc.Stop ();
				audioSrc.clip = clip;
				audioSrc.Play ();
			}
			
		}
		
	}
	
	public void ChangePositionAndLoud ()
	{
		GameObject mainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
		gameObject.transform.position = mainCamera.transform.position;
		if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn) {
			if (Application.loadedLevelName == "GameScene") {
				audioSrc.volume = 0.4f;
			} else {
				audioSrc.volume = 0.4f;							
			}
			// This level is stored so CheckBGMusicState restores it when music is switched back
			// on.
			volume = audioSrc.volume;
		}
	}
	
	public void ChangePosition ()
	{
		GameObject mainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
		gameObject.transform.position = mainCamera.transform.position;
	}
	
	public void CheckBGMusicState ()
	{
		if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn) {
			//probably when first get in game!!!!
			if (volume == 0) {
				audioSrc.volume = 0.3f;
			} else {//turn off and on
				audioSrc.volume = volume;
			}
		} else {
			audioSrc.volume = 0;
		}
	}
	
}
