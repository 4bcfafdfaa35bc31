/*
 * Handlers for menu buttons. Most play EF_click1 and then load a screen through
 * SMGameEnvironment's scene manager; Feedback and Share hand off to EasySDK instead. Level buttons
 * 2 to 21 first compare their number with Data.GetMaxUnlockLevel and, if the level is locked, only
 * log and return. Level1 is never checked. Allowed levels go through SwtichLevel, which turns the
 * menu number into a scene name. Menus load with LoadScreen, game levels with LoadLevel.
 */
using UnityEngine;

public class MenuButtonController : MonoBehaviour {
	/// <summary>
	/// Click sound played by the navigation handlers before each load.
	/// </summary>
	public AudioClip EF_click1;
	public AudioClip BM_1;

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}

	

    /// <summary>
    /// Plays no click sound, unlike the navigation handlers.
    /// </summary>
    public void Feedback()
    {
		
        //跳转反馈界面
        EasySDK.CallFeedBack();
			
    }


    public void Share()
    {
        
		//分享
		int share = Data.GetMaxUnlockLevel()-1;
		string msg = "据说95%的人都无法通关,我已经闯过了"+share+"关,不要轻易尝试,前方高能!";
        EasySDK.CallShare(msg);
    }
				

	/// <summary>
	/// Always opens the first group's screen, the same one SmallLevel1 loads.
	/// </summary>
	public void ReturnSwitchSmallLevel() {
		//返回关卡界面
		EffectMusicController.Instance.Play(EF_click1);
		SMGameEnvironment.Instance.SceneManager.LoadScreen("SwitchSmallLevel1");
	}

    public void ReturnSwtichLevel()
    {
		//返回小级选关界面
		EffectMusicController.Instance.Play(EF_click1);
        SMGameEnvironment.Instance.SceneManager.LoadScreen("SwitchLevel");
    }

    public void ReturnMainMenu()
    {
		//返回游戏开始界面
		EffectMusicController.Instance.Play(EF_click1);
        SMGameEnvironment.Instance.SceneManager.LoadScreen("Main Menu");
    }

    /// <summary>
    /// SmallLevel1 to SmallLevel5 each open the group screen with the matching number.
    /// </summary>
    public void SmallLevel1()
    {
		//大级一
		EffectMusicController.Instance.Play(EF_click1);
        SMGameEnvironment.Instance.SceneManager.LoadScreen("SwitchSmallLevel1");
    }
    public void SmallLevel2()
    {//大级二
		EffectMusicController.Instance.Play(EF_click1);
        SMGameEnvironment.Instance.SceneManager.LoadScreen("SwitchSmallLevel2");
    }
    public void SmallLevel3()
    {//大级三
		EffectMusicController.Instance.Play(EF_click1);
        SMGameEnvironment.Instance.SceneManager.LoadScreen("SwitchSmallLevel3");
    }
    public void SmallLevel4()
    {//大级四
		EffectMusicController.Instance.Play(EF_click1);
        SMGameEnvironment.Instance.SceneManager.LoadScreen("SwitchSmallLevel4");
    }
    public void SmallLevel5()
    {//大级五
		EffectMusicController.Instance.Play(EF_click1);
        SMGameEnvironment.Instance.SceneManager.LoadScreen("SwitchSmallLevel5");
    }
    //关卡
    public void Level1()
    {
		//关卡1
        SwtichLevel(1);
        
    }
    public void Level2()
    {//关卡2
        // A locked level returns before SwtichLevel, so not even the click sound plays. Example:
        // with max unlocked 1, Level2 does nothing.
        if (Data.GetMaxUnlockLevel() < 2)
        {
            Debug.Log("提示购买");
            return;
        }
        SwtichLevel(2);
    }
    public void Level3()
    {//关卡3
        if (Data.GetMaxUnlockLevel() < 3)
        {
            Debug.Log("提示购买");
            return;
        }
        SwtichLevel(3);
    }
    public void Level4()
    {//关卡4
        if (Data.GetMaxUnlockLevel() < 4)
        {
            Debug.Log("提示购买");
            return;
        }
        SwtichLevel(4);
    }
    public void Level5()
    {//关卡5
        if (Data.GetMaxUnlockLevel() < 5)
        {
            Debug.Log("提示购买");
            return;
        }
        SwtichLevel(5);
    }
	/// <summary>
	/// Level6 through Level21 repeat the same check. The number tested and the number passed on
	/// must match.
	/// </summary>
	public void Level6()
	{//关卡6
		if (Data.GetMaxUnlockLevel() < 6)
		{
			Debug.Log("提示购买");
			return;
		}
		SwtichLevel(6);
	}
	public void Level7()
	{//关卡7
		if (Data.GetMaxUnlockLevel() < 7)
		{
			Debug.Log("提示购买");
			return;
		}
		SwtichLevel(7);
	}
	public void Level8()
	{//关卡8
		if (Data.GetMaxUnlockLevel() < 8)
		{
			Debug.Log("提示购买");
			return;
		}
		SwtichLevel(8);
	}
	public void Level9()
	{//关卡9
		if (Data.GetMaxUnlockLevel() < 9)
		{
			Debug.Log("提示购买");
			return;
		}
		SwtichLevel(9);
	}
	public void Level10()
	{//关卡10
		if (Data.GetMaxUnlockLevel() < 10)
		{
			Debug.Log("提示购买");
			return;
		}
		SwtichLevel(10);
	}
	public void Level11()
	{//关卡11
		if (Data.GetMaxUnlockLevel() < 11)
		{
			Debug.Log("提示购买");
			return;
		}
		SwtichLevel(11);
	}
	public void Level12()
	{//关卡12
		if (Data.GetMaxUnlockLevel() < 12)
		{
			Debug.Log("提示购买");
			return;
		}
		SwtichLevel(12);
	}
	public void Level13()
	{//关卡13
		if (Data.GetMaxUnlockLevel() < 13)
		{
			Debug.Log("提示购买");
			return;
		}
		SwtichLevel(13);
	}
	public void Level14()
	{//关卡14
		if (Data.GetMaxUnlockLevel() < 14)
		{
			Debug.Log("提示购买");
			return;
		}
		SwtichLevel(14);
	}
	public void Level15()
	{//关卡15
		if (Data.GetMaxUnlockLevel() < 15)
		{
			Debug.Log("提示购买");
			return;
		}
		SwtichLevel(15);
	}
	public void Level16()
	{//关卡16
		if (Data.GetMaxUnlockLevel() < 16)
		{
			Debug.Log("提示购买");
			return;
		}
		SwtichLevel(16);
	}
	public void Level17()
	{//关卡17
		if (Data.GetMaxUnlockLevel() < 17)
		{
			Debug.Log("提示购买");
			return;
		}
		SwtichLevel(17);
	}
	public void Level18()
	{//关卡18
		if (Data.GetMaxUnlockLevel() < 18)
		{
			Debug.Log("提示购买");
			return;
		}
		SwtichLevel(18);
	}
	public void Level19()
	{//关卡19
		if (Data.GetMaxUnlockLevel() < 19)
		{
			Debug.Log("提示购买");
			return;
		}
		SwtichLevel(19);
	}
	public void Level20()
	{//关卡20
		if (Data.GetMaxUnlockLevel() < 20)
		{
			Debug.Log("提示购买");
			return;
		}
		SwtichLevel(20);
	}
	public void Level21()
	{//关卡21
		if (Data.GetMaxUnlockLevel() < 21)
		{
			Debug.Log("提示购买");
			return;
		}
		SwtichLevel(21);
	}
	/// <summary>
	/// Maps menu number 1–21 to a scene name. The number after the underscore matches level, but the
	/// first number skips values, so names must be copied exactly. Any other level loads nothing but
	/// still plays the click.
	/// </summary>
	void SwtichLevel(int level) {
		// The click plays before the level number is checked.
		EffectMusicController.Instance.Play(EF_click1);
		if (level == 1) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game1_1");
		} else if (level == 2) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game2_2");
		} else if (level == 3) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game3_3");
		} else if (level == 4) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game4_4");
		} else if (level == 5) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game5_5");
		} else if (level == 6) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game6_6");
		} else if (level == 7) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game7_7");
		} else if (level == 8) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game11_8");
		} else if (level == 9) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game12_9");
		} else if (level == 10) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game13_10");
		} else if (level == 11) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game14_11");
		} else if (level == 12) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game17_12");
		} else if (level == 13) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game18_13");
		} else if (level == 14) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game19_14");
		} else if (level == 15) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game21_15");
		} else if (level == 16) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game22_16");
		} else if (level == 17) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game25_17");
		} else if (level == 18) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game27_18");
		} else if (level == 19) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game31_19");
		} else if (level == 20) {
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game32_20");
		} else if (level == 21) {
			// Level 21 is the last one mapped. A new level needs both a LevelN method and a branch
			// here.
			SMGameEnvironment.Instance.SceneManager.LoadLevel("Game33_21");
		}
	}
}
