/*
 * Drives the menus end to end through the host. Each test begins where GameTest's constructor
 * leaves it, on the title screen with a fresh save, and sends host commands through Run, which
 * also fails on any logged error. It then reads the engine's static state, the drawn GUI lines, UI
 * labels and saved prefs. Scene reports the loaded scene as name and build index, Overlay reads
 * the fade overlay's alpha from the GUI draw list, and Go waits out a transition before reading
 * the scene. Several tests set progress through Data before their first command.
 */
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// The tests expect child 0 of a level button to hold its number label, sprite, collider and
    /// enlarged scale.
    /// </summary>
    static Transform Face(string level) { return GameObject.Find(level).transform.GetChild(0); }

    /// <summary>
    /// Reads as name and build index, for example "SwitchLevel/22" for the level select or "3/3"
    /// for level 3.
    /// </summary>
    static string Scene() { return Application.loadedLevelName + "/" + Application.loadedLevel; }

    static float Overlay()
    {
        // Takes the first drawn overlay line and parses its last space-separated token; the
        // invariant culture keeps the decimal point whatever the machine's locale, and with no
        // such line drawn, line is null and Substring throws.
        string line = GUI.drawn.Find(l => l.StartsWith("texture overlayTexture"));
        return float.Parse(line.Substring(line.LastIndexOf(' ') + 1), CultureInfo.InvariantCulture);
    }

    string Go(params string[] commands)
    {
        // The replies are dropped; the 2.5 s wait outlasts the whole transition, which
        // NavigatesThroughFadeTransitions shows settled by 2 s, so the returned scene is the one
        // the commands led to.
        Run(commands);
        Run("wait 2.5");
        return Scene();
    }

    [Fact] // Title: the music controller plays titleShow at 0.4, title sound plays, background fits the aspect.
    public void TitlePlaysMusicAndFitsTheScreen()
    {
        // Restarting at 2400x1080 gives an aspect of about 2.222 against 1.778 for 1280x720; the
        // expected background x scale of 1.25 is their ratio.
        host.Start(2400, 1080);
        Run("wait 0.1");
        AudioSource music = Find<AudioSource>("BackgroundMusicController");
        Assert.Equal("titleShow", music.clip.name);
        Assert.True(music.isPlaying);
        Assert.Equal(0.4f, music.volume);
        Assert.True(Logged("PlayOneShot titleShow volume 0.5"));
        Assert.Equal(1.25f, GameObject.Find("AutoScreem").transform.localScale.x, 4);
    }

    [Fact] // Scene manager: fade transitions between title, select, levels, next level and the end of the game.
    public void NavigatesThroughFadeTransitions()
    {
        // Timeline from the click: at 0.3 s the overlay is still under 0.4, at 0.9 s it is nearly
        // opaque with the title still loaded, at 1.2 s the level select is loaded under a still
        // dark overlay, and by 2.0 s it is below 0.2.
        Run("click BT_Start", "wait 0.3");
        Assert.True(Overlay() < 0.4f);
        Run("wait 0.6");
        Assert.True(Overlay() > 0.9f);
        Assert.Equal("title/0", Scene());
        Run("wait 0.3");
        Assert.Equal("SwitchLevel/22", Scene());
        Assert.True(Overlay() > 0.6f);
        Run("wait 0.8");
        Assert.True(Overlay() < 0.2f);
        Assert.Equal("1/1", Go("click Level1", "send TipController BT_StartGame"));
        Assert.Equal("2/2", Go("send ButtonController BT_NextLevel"));
        // Returning to the select from a level is expected as name "0" with build index 22, unlike
        // the "SwitchLevel" name reached from the title.
        Assert.Equal("0/22", Go("send ButtonController ReturnSwtichLevel"));
        Assert.Equal("1/1", Go("click Level1", "send TipController BT_StartGame"));
        Assert.Equal("title/0", Go("send ButtonController ReturnMainMenu"));
        Assert.Equal("Game1_1/1", Go("send MenuButtonController Level1"));
        Assert.Equal("2/2", Go("send ButtonController NextLevel"));
        Assert.Equal("21/21", Go("send ButtonController Level21"));
        // After level 21, BT_NextLevel goes back to the title and the completion share line below
        // is logged.
        Assert.Equal("title/0", Go("send ButtonController BT_NextLevel"));
        Assert.True(Logged("Share (3D推箱子): 哈哈，传说中99%的人都玩不了的游戏我已经通关了，你敢不敢来试试!"));
    }

    [Fact] // Level select: numbered buttons, open cleared levels, enlarged frontier, locked grey ones, scroll, counters.
    public void LevelSelectShowsProgress()
    {
        // A fresh save starts at maximum level 1, so eleven unlocks make 12 the frontier: level 5
        // is open at scale 1, level 12 is open and enlarged to 1.3, and level 13 is locked and
        // grey.
        for (int i = 0; i < 11; i++)
            Data.AddUnlockLevel();
        Data.AddCoin(57);
        Data.AddSilverNum(33);
        Run("click BT_Start", "wait 2.5", "wait 2");
        Assert.Equal("5", Face("Level5").GetComponent<UILabel>().text);
        Assert.NotEqual("B3", Face("Level5").GetComponent<UISprite>().spriteName);
        Assert.True(Face("Level5").GetComponent<BoxCollider>().enabled);
        Assert.Equal(1f, Face("Level5").localScale.x, 4);
        Assert.Equal(1.3f, Face("Level12").localScale.x, 4);
        GameObject frontier = GameObject.Find("Level12");
        // Turning the frontier off and on checks that its 1.3 scale and enabled collider survive a
        // re-enable.
        frontier.SetActive(false);
        frontier.SetActive(true);
        Assert.Equal(1.3f, Face("Level12").localScale.x, 4);
        Assert.True(Face("Level12").GetComponent<BoxCollider>().enabled);
        UISprite locked = Face("Level13").GetComponent<UISprite>();
        Assert.Equal("B3", locked.spriteName);
        Assert.Equal(Color.gray, locked.color);
        Assert.Equal("Level13 does not respond", Run("click Level13"));
        Assert.Equal(0.33f, Find<UIScrollBar>("ScrollBar").value, 3);
        Assert.Equal("57", Label("Label_Coin"));
        Assert.Equal("33", Label("Label_Diamond"));
    }

    [Fact] // Ready panel: mission text, extra steps cost 30 diamonds or open the shop page by coins.
    public void ReadyPanelSellsExtraSteps()
    {
        // Five coins and two unlocks open level 3. While coins are held, buying steps shows shop
        // page 2; once the coins are spent back to 0, the same button shows page 1 and hides page
        // 2 by zero scale.
        Data.AddCoin(5);
        Data.AddUnlockLevel();
        Data.AddUnlockLevel();
        Run("click BT_Start", "wait 2.5", "click Level3", "wait 1");
        Assert.Equal("第3关\n10步内完成", Label("Label_ReadyMission"));
        Assert.Equal(1f, Alpha("ReadyPanel"));
        Run("send TipController BT_CoinAddStepInReady", "wait 1");
        Assert.Equal(1f, Alpha("Shop"));
        Assert.Equal(Vector3.one, GameObject.Find("Shop2").transform.localScale);
        Data.AddCoin(-5);
        Run("send TipController BT_CoinAddStepInReady");
        Assert.Equal(Vector3.one, GameObject.Find("Shop1").transform.localScale);
        Assert.Equal(Vector3.zero, GameObject.Find("Shop2").transform.localScale);
        // With 40 diamonds the purchase costs 30, leaving 10, and level 3's budget of 10 steps
        // becomes 15.
        Data.AddSilverNum(40);
        Run("send TipController BT_CoinAddStepInReady", "send TipController BT_StartGame", "wait 2.5");
        Assert.Equal("3/3", Scene());
        Assert.Equal(10, Data.GetSilverNum());
        Assert.Equal("剩余步数：15", Label("Label_Step"));
    }

    [Fact] // Menu level buttons: locked levels are refused, unlocked ones load their menu scene.
    public void MenuLevelButtonsCheckTheLock()
    {
        // Eleven unlocks make 12 the highest open level: Level13 stays on the title and logs its
        // prompt line, while Level12 loads its menu scene at build index 12.
        for (int i = 0; i < 11; i++)
            Data.AddUnlockLevel();
        Assert.Equal("title/0", Go("send MenuButtonController Level13"));
        Assert.True(Logged("提示购买"));
        Assert.Equal("Game17_12/12", Go("send MenuButtonController Level12"));
    }

    [Fact] // Share and feedback: level share with moves and percentage, menu share with cleared levels, feedback page.
    public void SharesAndOpensFeedback()
    {
        // Four unlocks raise the maximum to 5, and the menu share is expected to report 4 cleared
        // levels. The level share after two right moves must report 2 steps and a two-decimal
        // percentage between 85 and 99.5, and each of the two feedback buttons logs the page line
        // once.
        for (int i = 0; i < 4; i++)
            Data.AddUnlockLevel();
        Run("send MenuButtonController Share", "send MenuButtonController Feedback");
        Assert.True(Logged("Share: 据说95%的人都无法通关,我已经闯过了4关,不要轻易尝试,前方高能!"));
        PlayLevel(2);
        Run("click BT_1Right", "wait 0.4", "click BT_1Right", "wait 0.4", "send TipController TB_Share", "send ButtonController BT_FeedBack");
        Match share = Regex.Match(Debug.lines.FindLast(l => l.StartsWith("Share (")),
            @"^Share \(3D推箱子\): 我仅用了2步就通过了第2关，据说(\d+\.\d\d)%的人都做不到。你敢来挑战吗？$");
        Assert.True(share.Success);
        float percent = float.Parse(share.Groups[1].Value, CultureInfo.InvariantCulture);
        Assert.InRange(percent, 85f, 99.5f);
        Assert.Equal(2, Debug.lines.FindAll(l => l == "Feedback page opens").Count);
    }

    [Fact] // Quit: confirm window, double Escape goes back a screen, one Escape on the main menu quits.
    public void EscapeQuitsOrGoesBack()
    {
        // On the title a single Escape opens the confirm window; a second Escape 0.3 s later, or
        // the cancel button, closes it, and the confirm button sets the host's quit flag.
        Run("key Escape");
        Assert.Contains("window 3D推箱子", GUI.drawn);
        Run("wait 0.3", "key Escape");
        Assert.DoesNotContain("window 3D推箱子", GUI.drawn);
        Run("wait 0.3", "key Escape", "gui 取消", "wait 0.1");
        Assert.DoesNotContain("window 3D推箱子", GUI.drawn);
        Run("wait 0.3", "key Escape", "gui 确认");
        Assert.True(host.Quit);
        host.Start(1280, 720);
        PlayLevel(1);
        // In a level, two Escapes 0.3 s apart keep level 1 loaded, while two in a row return to
        // the select; the "TC" count shows that the pair triggers exactly one load.
        Run("key Escape", "wait 0.3", "key Escape", "wait 2.5");
        Assert.Equal("1/1", Scene());
        int loads = Debug.lines.FindAll(l => l == "TC").Count;
        Assert.Equal("SwitchLevel/22", Go("key Escape", "key Escape"));
        Assert.Equal(loads + 1, Debug.lines.FindAll(l => l == "TC").Count);
        // Two in a row on the select reach the main menu without quitting; only then does a single
        // Escape quit.
        Assert.Equal("Main Menu/0", Go("key Escape", "key Escape"));
        Assert.False(host.Quit);
        Run("key Escape");
        Assert.True(host.Quit);
    }

    [Fact] // Saved progress: prefixed keys, refused overdrafts, one-shot bonus steps, nothing stored before Init.
    public void SavesProgressUnderTheAppId()
    {
        // Each Data call writes under the app id prefix, so one unlock from the starting level 1
        // stores maxLevel 2.
        Assert.Equal(1, Data.GetMaxUnlockLevel());
        Data.AddCoin(12);
        Data.AddSilverNum(7);
        Data.AddKey(3);
        Data.AddUnlockLevel();
        Data.SetAddStep(5);
        const string id = "SSW_APP_ID_PLACEHOLDER_";
        Assert.Equal(12, PlayerPrefs.GetInt(id + "coin"));
        Assert.Equal(7, PlayerPrefs.GetInt(id + "silver"));
        Assert.Equal(3, PlayerPrefs.GetInt(id + "key"));
        Assert.Equal(2, PlayerPrefs.GetInt(id + "maxLevel"));
        Assert.Equal(5, PlayerPrefs.GetInt(id + "step"));
        // Each overdraft by one (13 coins against 12, 8 silver against 7, 4 keys against 3)
        // returns false and leaves the balance; the bonus steps are handed out once, 5 and then 0.
        Assert.False(Data.AddCoin(-13));
        Assert.False(Data.AddSilverNum(-8));
        Assert.False(Data.AddKey(-4));
        Assert.Equal(12, Data.GetCoinNum());
        Assert.Equal(7, Data.GetSilverNum());
        Assert.Equal(3, Data.GetKeysNum());
        Assert.Equal(5, Data.GetAddStep());
        Assert.Equal(0, Data.GetAddStep());
        // Clearing SSWPrefs' hasInited by reflection makes the next write store nothing and log
        // exactly one error; this test calls no Run, so that error is counted here instead of
        // failing GameTest.Run.
        typeof(SSWPrefs).GetField("hasInited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        SSWPrefs.SetInt("coin", 99);
        Assert.Equal(12, PlayerPrefs.GetInt(id + "coin"));
        Assert.Equal(1, Debug.errorCount);
    }

    [Fact] // Transition helpers: progress clamps to its window, smooth easing, fractions versus absolute sizes.
    public void TransitionHelpersFollowTheirRules()
    {
        // Expected as 0.5, matching (1.5 - 0.5) / 2, and clamped to 0 before the window and 1
        // after it.
        Assert.Equal(0.5f, SMTransitionUtils.Progress(0.5f, 2f, 1.5f), 4);
        Assert.Equal(0f, SMTransitionUtils.Progress(0.5f, 2f, 0f), 4);
        Assert.Equal(1f, SMTransitionUtils.Progress(0.5f, 2f, 9f), 4);
        // 0.15625 is 3t² - 2t³ at t = 0.25, that is 0.1875 - 0.03125.
        Assert.Equal(0.15625f, SMTransitionUtils.SmoothProgress(0f, 1f, 0.25f), 4);
        // Sizes up to 1 act as fractions of 800 (0.25 gives 200); larger ones are absolute,
        // truncated (300.7 gives 300) and capped at 800; a negative size gives 0, and 1.5 is
        // expected as 1.
        Assert.Equal(200, SMTransitionUtils.ToAbsoluteSize(0.25f, 800));
        Assert.Equal(800, SMTransitionUtils.ToAbsoluteSize(1f, 800));
        Assert.Equal(300, SMTransitionUtils.ToAbsoluteSize(300.7f, 800));
        Assert.Equal(800, SMTransitionUtils.ToAbsoluteSize(1000f, 800));
        Assert.Equal(0, SMTransitionUtils.ToAbsoluteSize(-0.5f, 800));
        Assert.Equal(1, SMTransitionUtils.ToAbsoluteSize(1.5f, 800));
    }
}
