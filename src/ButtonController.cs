/*
 * Handles the in-game NGUI buttons: directional input, pause, audio switches and scene navigation.
 * Start looks up the buttons by name and disables their colliders, then enables the mission button
 * one second later; EndShowMisson re-enables the buttons and clears TipController's isShowMission.
 * Directional presses are forwarded by SendMessage to the Player object, but only while
 * TipController reports no rolling box and no mission display and isPause is false. Purchases,
 * tips and undo go through TipController.instance. Scene changes go through SMGameEnvironment's
 * SceneManager, which takes level ids as strings.
 */
using UnityEngine;
using System.Collections;

public class ButtonController : MonoBehaviour {
    /// <summary>
    /// Assigned in OnEnable, so the most recently enabled ButtonController replaces any earlier
    /// one.
    /// </summary>
    public static ButtonController instance;
    /// <summary>
    /// Public, but Start replaces it with GameObject.Find("Player"), so any value set in the
    /// inspector is lost.
    /// </summary>
    public GameObject Player;
    /// <summary>
    /// Found by name in Start; SetBTActive needs all eight, because GetComponent on a null lookup
    /// throws.
    /// </summary>
    private GameObject bt_Pause, bt_Pass, bt_Undo, bt_Tip,bt_Up,bt_Down,bt_Left,bt_Right;
	private BoxCollider missionButton;
    private GameObject setBox;
    public GameObject backMusicButton;
    public GameObject effectMusicButton;
    public GameObject back1;
    // Use this for initialization
	private void OnEnable(){
        instance = this;
	}

    void Start()
    {
        Player = GameObject.Find("Player");
        bt_Pause = GameObject.Find("BT_Pause");
        bt_Pass = GameObject.Find("BT_Pass");
        bt_Tip = GameObject.Find("BT_Tip");
        bt_Undo = GameObject.Find("BT_Undo");
        bt_Up = GameObject.Find("BT_1Up");
        bt_Down = GameObject.Find("BT_1Down");
        bt_Left = GameObject.Find("BT_1Left");
        bt_Right = GameObject.Find("BT_1Right");
        // The object named missionButton must exist when Start runs, or this line throws.
        missionButton = GameObject.Find("missionButton").GetComponent<BoxCollider>();
        // Input stays off while the mission is shown; EndShowMisson is what turns it back on.
        SetBTActive(false);
        missionButton.enabled = false;
        StartCoroutine(IeMessionBox()); 
        isPause = false;
        // A state that is neither turnOn nor turnOff leaves the sprite as it is.
        if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn)
        {
            backMusicButton.gameObject.GetComponent<UISprite>().spriteName = "musicon";
        }
        else if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOff)
        { 
            backMusicButton.gameObject.GetComponent<UISprite>().spriteName = "musicoff";
        }
        if (PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn)
        {
            effectMusicButton.gameObject.GetComponent<UISprite>().spriteName = "soundon";
        }
        else if (PlayerPrefsController.Instance.soundEffectState == AudioState.turnOff)
        {
            effectMusicButton.gameObject.GetComponent<UISprite>().spriteName = "soundoff";
        }
        Debug.Log("BC");
    }
    /// <summary>
    /// Switches only the BoxColliders, so the buttons stay drawn while they cannot be clicked.
    /// </summary>
    public void SetBTActive(bool active)
    {
        bt_Up.GetComponent<BoxCollider>().enabled = active;
        bt_Down.GetComponent<BoxCollider>().enabled = active;
        bt_Left.GetComponent<BoxCollider>().enabled = active;
        bt_Right.GetComponent<BoxCollider>().enabled = active;
        bt_Pass.GetComponent<BoxCollider>().enabled = active;
        bt_Pause.GetComponent<BoxCollider>().enabled = active;
        bt_Tip.GetComponent<BoxCollider>().enabled = active;
        bt_Undo.GetComponent<BoxCollider>().enabled = active;
    }


    IEnumerator IeMessionBox()
    {
        // Scaled time, so a timeScale of zero holds the mission button disabled.
        yield return new WaitForSeconds(1f);
        missionButton.enabled = true;
    }


    //do by updatemissionbox
    public void EndShowMisson()
    {
        SetBTActive(true);
        // Reaches TipController by a name lookup, where the rest of the class uses
        // TipController.instance.
        GameObject.Find("TipController").GetComponent<TipController>().isShowMission = false;
    }

	// Update is called once per frame
	void Update () {
	}

    //Click The Next Level Button
    public void BT_NextLevel()
    {
        TipController.instance.BT_NextLevel();
    }

    //in show over panel and quit it
    public void BT_QuitOverPanel()
    {
        // Same result as ReturnSwtichLevel: a click sound, then level "0".
        ReturnSwtichLevel();
    }

    //Send Feedback
    public void BT_FeedBack()
    {
        EasySDK.CallFeedBack();
    }

    public void BT_Undo()
    {
        TipController.instance.Undo();
    }

    public void Restart()
    {
        // Reloads the current level through SwtichLevel; for example, a nowLv of 4 loads "4".
        SwtichLevel(TipController.instance.nowLv);
    }

    //buy Money
    public void BT_OverMoneyBuyStep()
    {
        TipController.instance.BT_OverMoneyBuyStep();
    }

    //buy Coin
    public void BT_OverCoinBuyStep()
    {
        // The coin button goes to TipController's silver purchase.
        TipController.instance.BT_OverSilverBuyStep();
    }

    //in over Panel buy pass
	public void BT_OverBuyPass()
    {
        TipController.instance.BT_OverBuyPass();
    }

    public void Tip()
    {
        TipController.instance.StartTip();
    }

    public void BT_PassInGame()
    {
        TipController.instance.BT_BuyPassInGame();
    }

    /// <summary>
    /// Set only by Pause; while it is true, the four directional methods ignore input.
    /// </summary>
    public bool isPause;

	public AudioClip EF_click1;
	
	public void Pause()
	{
		EffectMusicController.Instance.Play(EF_click1);
        // Pausing disables all eight colliders, including BT_Pause's own, so the next call to
        // Pause has to come from another control.
        if (!isPause)
        {
            isPause = true;
            SetBTActive(false);
        }
        else if(isPause)
        {
            isPause = false;
            SetBTActive(true);
        }
    }

    public void backMusicEvent(){
		EffectMusicController.Instance.Play(EF_click1);
		// The sprite is set to the opposite of the current state, and then the preference is
		// changed.
		if(PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn){
            backMusicButton.gameObject.GetComponent<UISprite>().spriteName = "musicoff";
            PlayerPrefsController.Instance.ChangeBgMusicState();
		}
		else if(PlayerPrefsController.Instance.bgMusicState ==AudioState.turnOff){
            backMusicButton.gameObject.GetComponent<UISprite>().spriteName = "musicon";
            PlayerPrefsController.Instance.ChangeBgMusicState();
		}
	}

    public void effectMusicEvent(){
		EffectMusicController.Instance.Play(EF_click1);
        if (PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn)
        {
            effectMusicButton.gameObject.GetComponent<UISprite>().spriteName = "soundoff";
            PlayerPrefsController.Instance.ChangeSoundEffectState();
        }
        else if (PlayerPrefsController.Instance.soundEffectState == AudioState.turnOff)
        {
            effectMusicButton.gameObject.GetComponent<UISprite>().spriteName = "soundon";
            PlayerPrefsController.Instance.ChangeSoundEffectState();
        }
    }

	public void ClickMusic(){
		EffectMusicController.Instance.Play(EF_click1);
	}

    public void Up()
    {
        Debug.Log("U");
        // "U" is logged before the check and again inside it, so an accepted press logs twice and
        // a rejected one once.
        if (!TipController.instance.boxRolling && !TipController.instance.isShowMission && !isPause)
        {
            // SendMessage calls every method named Up on the Player object's components.
            Player.SendMessage("Up");
            Debug.Log("U");
        }
    }
    public void Down()
    {
        if (!TipController.instance.boxRolling && !TipController.instance.isShowMission && !isPause)
        {
            Debug.Log("D");
            Player.SendMessage("Down");
        }
    }
    public void Left()
    {
        if (!TipController.instance.boxRolling && !TipController.instance.isShowMission && !isPause)
        {
            Player.SendMessage("Left");
            Debug.Log("L");
        }
    }
    public void Right()
    {
        if (!TipController.instance.boxRolling && !TipController.instance.isShowMission && !isPause)
        {
            Player.SendMessage("Right");
            Debug.Log("R");
        }
    }

    public void NextLevel()
    {
        SMGameEnvironment.Instance.SceneManager.LoadNextLevel();
    }

    public void ReturnSwitchSmallLevel()
    {
		EffectMusicController.Instance.Play(EF_click1);
        // Loads the same level "0" as ReturnSwtichLevel.
        SMGameEnvironment.Instance.SceneManager.LoadLevel("0");
    }

    public void ReturnSwtichLevel()
    {
		EffectMusicController.Instance.Play(EF_click1);
		SMGameEnvironment.Instance.SceneManager.LoadLevel("0");
    }

    public void ReturnMainMenu()
    {
		EffectMusicController.Instance.Play(EF_click1);
		SMGameEnvironment.Instance.SceneManager.LoadLevel("title");
    }

    public void SmallLevel1()
    {
        // The SmallLevel methods use LoadScreen with fixed screen names, not LoadLevel.
        SMGameEnvironment.Instance.SceneManager.LoadScreen("SwitchSmallLevel1");
    }

    public void SmallLevel2()
    {
        SMGameEnvironment.Instance.SceneManager.LoadScreen("SwitchSmallLevel2");
    }

    public void SmallLevel3()
    {
        SMGameEnvironment.Instance.SceneManager.LoadScreen("SwitchSmallLevel3");
    }

    public void SmallLevel4()
    {
        SMGameEnvironment.Instance.SceneManager.LoadScreen("SwitchSmallLevel4");
    }

    public void SmallLevel5()
    {
        SMGameEnvironment.Instance.SceneManager.LoadScreen("SwitchSmallLevel5");
    }

	
    /// <summary>
    /// Level1 to Level21 each pass a fixed number, so a button can bind a method that takes no
    /// arguments.
    /// </summary>
    public void Level1()
    {
        SwtichLevel(1);
    }

    public void Level2()
    {
        SwtichLevel(2);
    }
    public void Level3()
    {
        SwtichLevel(3);
    }
    public void Level4()
    {
        SwtichLevel(4);
    }
    public void Level5()
    {
        SwtichLevel(5);
    }
    public void Level6()
    {
        SwtichLevel(6);
    }
    public void Level7()
    {
        SwtichLevel(7);
    }
    public void Level8()
    {
        SwtichLevel(8);
    }
    public void Level9()
    {
        SwtichLevel(9);
    }
    public void Level10()
    {
        SwtichLevel(10);
    }
    public void Level11()
    {
        SwtichLevel(11);
    }
    public void Level12()
    {
        SwtichLevel(12);
    }
    public void Level13()
    {
        SwtichLevel(13);
    }
    public void Level14()
    {
        SwtichLevel(14);
    }
    public void Level15()
    {
        SwtichLevel(15);
    }
    public void Level16()
    {
        SwtichLevel(16);
    }
    public void Level17()
    {
        SwtichLevel(17);
    }
    public void Level18()
    {
        SwtichLevel(18);
    }
    public void Level19()
    {
        SwtichLevel(19);
    }
    public void Level20()
    {
        SwtichLevel(20);
    }
    public void Level21()
    {
        SwtichLevel(21);
    }
	
    /// <summary>
    /// Every numbered level change plays the click and then loads the number as a string, e.g. 12 +
    /// "" gives "12", matching ids such as "0" and "title".
    /// </summary>
    void SwtichLevel(int level)
    {
		EffectMusicController.Instance.Play(EF_click1);
        SMGameEnvironment.Instance.SceneManager.LoadLevel(level + "");
    }
}
