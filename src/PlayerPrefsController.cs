/*
 * Holds the music, sound-effect and review flags, loaded once from PlayerPrefs when Instance is
 * first read. A missing key gets a default (both sounds on, review off), which is written back.
 * Each sound toggle flips its flag, saves it and then tells the matching audio controller to
 * reapply its volume, creating that controller if none exists yet.
 */
using UnityEngine;
public class PlayerPrefsController
{
	
	/// <summary>
	/// These are the PlayerPrefs key strings; if one is renamed, settings saved under the old name
	/// are no longer read.
	/// </summary>
	const string Game_BGMusicState = "Game_BGMusicState";
	const string Game_SoundEffectState = "Game_SoundEffectState";
	const string Game_ReviewState = "Game_ReviewState";
	
	public AudioState bgMusicState;
	public AudioState soundEffectState;
	public ReviewState reviewState;
	
	static PlayerPrefsController instance;
	
	public static PlayerPrefsController Instance {
		get {
			if (instance == null) {
				instance = new PlayerPrefsController ();
				// The values are loaded right after construction so every caller of Instance sees
				// the stored values.
				instance.GetAllPrefs ();
			}
			return instance;
		}
	}
	
	void GetAllPrefs ()
	{
		if (PlayerPrefs.HasKey (Game_BGMusicState)) {
			bgMusicState = (AudioState)PlayerPrefs.GetInt (Game_BGMusicState);
		} else {
			bgMusicState = AudioState.turnOn;
			PlayerPrefs.SetInt (Game_BGMusicState, (int)bgMusicState);
		}
		if (PlayerPrefs.HasKey (Game_SoundEffectState)) {
			soundEffectState = (AudioState)PlayerPrefs.GetInt (Game_SoundEffectState);
		} else {
			soundEffectState = AudioState.turnOn;
			PlayerPrefs.SetInt (Game_SoundEffectState, (int)soundEffectState);
		}
		
		if (PlayerPrefs.HasKey (Game_ReviewState)) {
			reviewState = (ReviewState)PlayerPrefs.GetInt (Game_ReviewState);
		} else {
			reviewState = ReviewState.Off;
			PlayerPrefs.SetInt (Game_ReviewState, (int)reviewState);
		}
	}
	
	public void ChangeBgMusicState ()
	{
		if (bgMusicState == AudioState.turnOn) {
			bgMusicState = AudioState.turnOff;
		} else {
			bgMusicState = AudioState.turnOn;
		}
		PlayerPrefs.SetInt (Game_BGMusicState, (int)bgMusicState);
		BackgroundMusicController.Instance.CheckBGMusicState ();
		
	}
	
	public void ChangeSoundEffectState ()
	{	
		if (soundEffectState == AudioState.turnOn) {
			soundEffectState = AudioState.turnOff;
		} else {
			soundEffectState = AudioState.turnOn;
		}
		Debug.Log (soundEffectState);
		PlayerPrefs.SetInt (Game_SoundEffectState, (int)soundEffectState);
		EffectMusicController.Instance.CheckSoundEffectState ();
		
	}
	
	public void ChangeReviewState ()
	{
		// This is one-way: review can be turned on here but never back off.
		if (reviewState == ReviewState.Off) {
			reviewState = ReviewState.On;
			PlayerPrefs.SetInt (Game_ReviewState, (int)reviewState);
		}   
	}
	
	
}
