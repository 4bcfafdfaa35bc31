/*
 * Keeps one persistent sound-effect player across scenes, found or created through Instance, and
 * Awake destroys any later copies. Only the first instance loads the button_click clip from
 * Resources. Clips play as one-shots from the main camera's position, so overlapping effects do
 * not cut each other off. The volume is 0.5 or 0, depending on the effect flag in
 * PlayerPrefsController.
 */
using UnityEngine;

public class EffectMusicController : MonoBehaviour
{
	static EffectMusicController instance;
	private GameObject cameraTemp;
	private AudioSource audioSrc;
	
	AudioClip buttonAudioClip;
	
	public static EffectMusicController Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType (typeof(EffectMusicController)) as EffectMusicController;
				if (instance == null) {
					instance = new GameObject ("AudioController")
					.AddComponent<EffectMusicController> ();
				}
			}
			return instance;
		}
	}
	
	void Awake ()
	{ 
		// The camera lookup runs before the duplicate check, so each copy searches for the camera
		// even if it is then destroyed.
		cameraTemp = GameObject.FindGameObjectWithTag ("MainCamera");
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this.gameObject);
			buttonAudioClip = (AudioClip)Resources.Load ("button_click");
		} else {
			if (instance != this) {
				Destroy (this.gameObject);
				return;
			}
		}
		Setup ();
		
	}
	
	void Setup ()
	{
		if (audioSrc == null) {
			audioSrc = gameObject.GetComponent<AudioSource> ();
		}
		
		if (audioSrc == null) {
			audioSrc = gameObject.AddComponent<AudioSource> ();
			audioSrc.playOnAwake = false;
			//3D关闭
			audioSrc.panLevel = 0;
			// Volume is set only when the AudioSource is newly added here; an existing one keeps
			// its own settings.
			CheckSoundEffectState ();
		}
	}
	
	public void Play (AudioClip clip)
	{
		if (camera == null) {
			cameraTemp = GameObject.FindGameObjectWithTag ("MainCamera");
		}
		gameObject.transform.position = cameraTemp.transform.position;
		audioSrc.PlayOneShot (clip);
	}
	
	public void Stop ()
	{
		audioSrc.Stop ();
	}
	
	public void PlayButtonAudio ()
	{ 
		if (camera == null) {
			cameraTemp = GameObject.FindGameObjectWithTag ("MainCamera");
		}
		gameObject.transform.position = cameraTemp.transform.position;
		audioSrc.PlayOneShot (buttonAudioClip);
	}
	
	public void CheckSoundEffectState ()
	{
		if (PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn) {   
			audioSrc.volume = 0.5f;
		} else {
			audioSrc.volume = 0;
		}
	}
	
	
}
