/*
 * Handles the Escape key by scene. On the main menu it quits. Elsewhere two presses within 0.2 s
 * go back one screen: level select returns to the main menu, and any other scene returns to level
 * select.
 */
using UnityEngine;

public class Quit : MonoBehaviour {

	private int escNumber;
    private bool canEsc = true;
	private float escTimer = 0.2f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.loadedLevelName=="Main Menu") {
			if(Input.GetKeyDown(KeyCode.Escape)) {
				Application.Quit();
			}
		}else if(Application.loadedLevelName=="SwitchLevel") {
			// Each press restarts the 0.2 s window, and the count resets when it runs out.
			// Example: presses 0.15 s apart reach 2 and navigate.
			escTimer-=Time.deltaTime;
			if(Input.GetKeyDown(KeyCode.Escape)) {
				escNumber++;
				escTimer = 0.2f;
			}
			if(escTimer<=0) {
				escNumber=0;
			}

			if (canEsc&&escNumber>=2) {
				SMGameEnvironment.Instance.SceneManager.LoadScreen("Main Menu");
				escNumber = 0;
			}
		} else {
			escTimer-=Time.deltaTime;
			if(Input.GetKeyDown(KeyCode.Escape)) {
				escNumber++;
				escTimer = 0.2f;
			}
			if(escTimer<=0) {
				escNumber=0;
			}

			if (canEsc&&escNumber>=2) {
				SMGameEnvironment.Instance.SceneManager.LoadScreen("SwitchLevel");
				escNumber = 0;
			}
			
		}
	}
}
