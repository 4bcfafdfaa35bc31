/*
 * Releasing Escape toggles a quit-confirmation window drawn with immediate-mode GUI. Its first
 * button quits the application and its second only closes the window.
 */
using UnityEngine;

public class Quit2 : MonoBehaviour {
    public Rect windowRect;
    public GUISkin skin;
    private bool isShowQuitTip;

	// Use this for initialization
	void Start () {
        isShowQuitTip = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Uses GetKeyUp, so a held key toggles once. A second release closes an open window.
            isShowQuitTip = !isShowQuitTip;
        }
    }
   
    void QuitWindow(int id)
    {
        GUIStyle style = new GUIStyle();
        // One style object is reused: 90 for the title, then 60 for both buttons.
        style.fontSize = 90;
        style.fontStyle = FontStyle.Bold;
        style.normal.textColor = Color.white;
        GUI.Label(new Rect(150, 120, 450, 300), "确认退出？",style);
        style.fontSize = 60;
        if (GUI.Button(new Rect(120, 300, 300, 150),"确认",style))
        {
            isShowQuitTip = false;
            Application.Quit();
            Debug.Log("123123412");
        }

        if (GUI.Button(new Rect(480, 300, 300, 150), "取消",style))
        {
            isShowQuitTip = false;

        }
    }
    void OnGUI()
    {
        if (isShowQuitTip)
        {
            // Window 0 is 750×450, positioned from the screen centre. QuitWindow draws its
            // contents in window-local coordinates.
            GUI.Window(0, new Rect(Screen.width/2f-325,Screen.height/2f-225,750,450), QuitWindow, "3D推箱子");
        }
    }
}
