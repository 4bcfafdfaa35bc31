using UnityEngine;

public class TitleMusic : MonoBehaviour
{
	public AudioClip titleShow;
	/// <summary>
	/// Runs in Awake so the title clip starts before any Start, creating the music controller if
	/// none exists.
	/// </summary>
	void Awake ()
	{	
		BackgroundMusicController.Instance.Play (titleShow);
		
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
