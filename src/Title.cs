using UnityEngine;

/// <summary>
/// Empty behaviour with no logic; Start and Update do nothing.
/// </summary>
public class Title : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
