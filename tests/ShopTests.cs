/*
 * Drives level 1 through the GameTest harness to check coin-priced undo, hint and skip, the
 * out-of-steps countdown, the shop pages and exchanges, audio toggles, and the star and step
 * rules. Each test seeds coins or silver through Data, then calls PlayLevel. It presses buttons or
 * sends messages with Run scripts, where "wait" lets animations and timers advance. It then reads
 * back labels, panel alpha, page scale, PlayerPrefs and Data counts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Undo, hint, skip, out of steps, the shop, music and sound, and the step and star rules.</summary>
public class ShopTests : GameTest
{
    /// <summary>
    /// Reads the singleton on every access, so it is only meaningful after PlayLevel has loaded a
    /// level.
    /// </summary>
    static TipController Tip { get { return TipController.instance; } }

    /// <summary>
    /// Looked up by tag on every access because the hint replay moves the player under a different
    /// parent and then restores it.
    /// </summary>
    static Transform Player { get { return GameObject.FindGameObjectWithTag("Player").transform; } }

    /// <summary>
    /// Shop pages are shown or hidden through localScale, one or zero, so this is how the tests see
    /// which page is open.
    /// </summary>
    static Vector3 Scale(string name) { return GameObject.Find(name).transform.localScale; }

    /// <summary>
    /// Searches the captured log from the end for the latest PlayOneShot line, and returns null if
    /// no sound has played.
    /// </summary>
    static string LastSound() { return Debug.lines.FindLast(l => l.StartsWith("PlayOneShot")); }

    /// <summary>Moves right then left n/2 times: n steps, ending where it started.</summary>
    void BackAndForth(int n)
    {
        // Odd n loses its last step: n = 10 gives 5 rounds and 10 steps. Each 0.3 s wait lets a
        // move finish before the next click.
        for (int i = 0; i < n / 2; i++)
            Run("click BT_1Right", "wait 0.3", "click BT_1Left", "wait 0.3");
    }

    // Undo: 5 coins roll the last move back and return its step; too few coins open the shop.
    [Fact]
    public void UndoRollsBackForFiveCoinsOrOpensShop()
    {
        // Seven coins pay for one undo at 5 and leave 2, which is too few for a second undo.
        Data.AddCoin(7);
        PlayLevel(1);
        Vector3 start = Player.position;
        Run("click BT_1Right", "wait 0.4");
        Assert.Equal("剩余步数：9", Label("Label_Step"));
        // Undo returns the player to the start, restores state Li and refunds the step, 9 back to
        // 10.
        Run("click BT_Undo", "wait 0.4");
        Assert.Equal(2, Data.GetCoinNum());
        Assert.True(Player.position == start, Player.position.ToString());
        Assert.Equal(State.Li, MainController.playerState1);
        Assert.Equal("剩余步数：10", Label("Label_Step"));
        // Page 2 is opened first so that the failed undo can be seen to reopen the shop on page 1
        // without refunding the step or spending coins.
        Run("click BT_1Right", "wait 0.4", "send Shop BT_Shop2", "click BT_Undo", "wait 1");
        Assert.Equal("剩余步数：9", Label("Label_Step"));
        Assert.Equal(2, Data.GetCoinNum());
        Assert.Equal(1f, Alpha("Shop"));
        Assert.Equal(Vector3.one, Scale("Shop1"));
        Assert.Equal(Vector3.zero, Scale("Shop2"));
    }

    // Hint (10 coins) plays the solution on a copy and gives the board back; skip (20) wins; no coins open the shop.
    [Fact]
    public void HintPlaysOnCopySkipCompletesLevel()
    {
        PlayLevel(1);
        // With no coins, both hint and pass open the shop instead of acting.
        Run("click BT_Tip", "wait 1");
        Assert.Equal(1f, Alpha("Shop"));
        Run("send TipController BT_CloseShop", "wait 1", "click BT_Pass", "wait 1");
        Assert.Equal(1f, Alpha("Shop"));
        Run("send TipController BT_CloseShop", "wait 1");
        // Thirty coins cover a hint at 10 and then a pass at 20, ending at 0.
        Data.AddCoin(30);
        // One move first, so that restoring the board can be told apart from a reset to the level
        // start.
        Run("click BT_1Up", "wait 0.4");
        Vector3 at = Player.position;
        Run("click BT_Tip", "wait 2");
        // While the hint plays, AllBox cannot be found and the player sits under an object whose
        // name starts with AllBox1.
        Assert.Null(GameObject.Find("AllBox"));
        Assert.StartsWith("AllBox1", Player.parent.name);
        Assert.True(Player.position != at);
        // After the replay the original board is back with exactly one player, at the position
        // saved before the hint.
        Run("wait 3");
        Assert.NotNull(GameObject.Find("AllBox"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
        Assert.Equal("AllBox", Player.parent.name);
        Assert.True(Player.position == at);
        Assert.Equal(20, Data.GetCoinNum());
        // The 10 s wait covers the solution playing out to the complete panel, which unlocks level
        // 2.
        Run("click BT_Pass", "wait 10");
        Assert.Equal(0, Data.GetCoinNum());
        Assert.Equal(1f, Alpha("CompletePanel"));
        Assert.Equal(2, Data.GetMaxUnlockLevel());
    }

    // Out of steps: the check counts 10 s down to the over panel; diamonds buy 30 steps, money only asks, the pass costs 20 coins.
    [Fact]
    public void OutOfStepsCheckBuyStepsAndPass()
    {
        // Twenty coins fund the final pass, and 200 silver buys exactly one step pack.
        Data.AddCoin(20);
        Data.AddSilverNum(200);
        PlayLevel(1);
        // Ten moves use up level 1's 10-step budget and start the check countdown at 10.
        BackAndForth(10);
        Run("wait 0.4");
        Assert.Equal("剩余步数：0", Label("Label_Step"));
        Assert.True(Alpha("CheckPanel") > 0);
        Assert.Equal("10", Label("Label_Time"));
        // A money purchase only logs a request and pauses time, so the countdown stays frozen at
        // 10 until the shop closes.
        Run("send TipController BT_OverMoneyBuyStep", "wait 2");
        Assert.True(Logged("Purchase requested: PAYCODE_PLACEHOLDER_01 (unpaid, nothing granted)"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("10", Label("Label_Time"));
        Assert.Equal("剩余步数：0", Label("Label_Step"));
        // Closing resumes time, and two seconds later the countdown shows 8.
        Run("send TipController BT_CloseShop", "wait 2");
        Assert.Equal("8", Label("Label_Time"));
        // Buying with silver gives 30 steps for all 200 silver and stops the countdown at 8. Both
        // panels stay hidden even after 10 s.
        Run("send TipController BT_OverSilverBuyStep", "wait 10");
        Assert.Equal("剩余步数：30", Label("Label_Step"));
        Assert.Equal(0, Data.GetSilverNum());
        Assert.Equal("8", Label("Label_Time"));
        Assert.Equal(0f, Alpha("CheckPanel"));
        Assert.Equal(0f, Alpha("OverPanel"));
        // Spending the 30 steps reopens the check, and 12 s lets its full 10 s run out to the over
        // panel.
        BackAndForth(30);
        Run("wait 12");
        Assert.Equal("0", Label("Label_Time"));
        Assert.Equal(1f, Alpha("OverPanel"));
        Run("send TipController BT_OverBuyPass", "wait 6");
        Assert.Equal(0, Data.GetCoinNum());
        Assert.Equal(2, Data.GetMaxUnlockLevel());
    }

    // Shop: two pages, pay buttons show their pack and only request the purchase, exchanges, closing resumes time.
    [Fact]
    public void ShopPagesPacksExchangesAndClose()
    {
        // 35 coins are exactly 5 + 10 + 20, the cost of the three exchanges, which add 25, 60 and
        // 130 silver for a total of 215.
        Data.AddCoin(35);
        PlayLevel(1);
        // With no silver, the silver step purchase opens the shop and pauses time.
        Run("send TipController BT_OverSilverBuyStep", "wait 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1f, Alpha("Shop"));
        Assert.Equal(Vector3.zero, Scale("Shop1"));
        Run("send Shop BT_Shop1");
        Assert.Equal(Vector3.one, Scale("Shop1"));
        Assert.Equal(Vector3.zero, Scale("Shop2"));
        Run("send Shop BT_Shop2");
        Assert.Equal(Vector3.zero, Scale("Shop1"));
        Assert.Equal(Vector3.one, Scale("Shop2"));
        string[] packs = { "送0个 10 2元", "送5个 30 6元", "送15个 60 12元", "送30个 100 18元" };
        for (int no = 1; no <= 4; no++)
        {
            Transform button = GameObject.Find("PayButton" + no).transform;
            // Joins the pack's free-coin, added-coin and price labels in that order to match the
            // expected strings.
            string shown = string.Join(" ", new[] { "freeCoinLabel", "addCoinLabel", "priseLabel" }
                .Select(child => button.FindChild(child).GetComponent<UILabel>().text));
            Assert.Equal(packs[no - 1], shown);
            Run("click PayButton" + no);
            // Pay codes run 02 to 05 for buttons 1 to 4, and the coin count stays 35 because
            // nothing is granted.
            Assert.True(Logged("Purchase requested: PAYCODE_PLACEHOLDER_0" + (no + 1) + " (unpaid, nothing granted)"));
        }
        Assert.Equal(35, Data.GetCoinNum());
        Run("send Shop2 GoldToSilver1");
        Assert.Equal(new[] { 30, 25 }, new[] { Data.GetCoinNum(), Data.GetSilverNum() });
        Run("send Shop2 GoldToSilver2");
        Assert.Equal(new[] { 20, 85 }, new[] { Data.GetCoinNum(), Data.GetSilverNum() });
        Run("send Shop2 GoldToSilver3");
        Assert.Equal(new[] { 0, 215 }, new[] { Data.GetCoinNum(), Data.GetSilverNum() });
        // With no coins left, each exchange fails, switches the shop to page 1 and leaves silver
        // at 215.
        foreach (string exchange in new[] { "GoldToSilver1", "GoldToSilver2", "GoldToSilver3" })
        {
            Run("send Shop BT_Shop2", "send Shop2 " + exchange);
            Assert.Equal(Vector3.one, Scale("Shop1"));
            Assert.Equal(215, Data.GetSilverNum());
        }
        Run("send TipController BT_CloseShop", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0f, Alpha("Shop"));
    }

    // Music and sound buttons: sprite, saved state and volume; the review flag turns on once and stays.
    [Fact]
    public void MusicAndSoundToggles()
    {
        PlayLevel(1);
        AudioSource music = Find<AudioSource>("BackgroundMusicController");
        AudioSource effects = Find<AudioSource>("AudioController");
        Assert.Equal("musicon", Find<UISprite>("BT_Music").spriteName);
        // Music starts at volume 0.4 and effects at 0.5.
        Assert.Equal(0.4f, music.volume);
        Run("click BT_Music");
        // The click plays before the toggle, so it is still heard at 0.5.
        Assert.Equal("PlayOneShot EF_click1 volume 0.5", LastSound());
        Assert.Equal("musicoff", Find<UISprite>("BT_Music").spriteName);
        // The saved state is 1 for off and 0 for on.
        Assert.Equal(1, PlayerPrefs.GetInt("Game_BGMusicState"));
        Assert.Equal(0f, music.volume);
        Run("click BT_Music");
        Assert.Equal("musicon", Find<UISprite>("BT_Music").spriteName);
        Assert.Equal(0, PlayerPrefs.GetInt("Game_BGMusicState"));
        Assert.Equal(0.4f, music.volume);
        Assert.Equal("soundon", Find<UISprite>("BT_Sound").spriteName);
        Run("click BT_Sound");
        Assert.Equal("soundoff", Find<UISprite>("BT_Sound").spriteName);
        Assert.Equal(1, PlayerPrefs.GetInt("Game_SoundEffectState"));
        Assert.Equal(0f, effects.volume);
        Run("click BT_Sound");
        // The click while turning sound back on plays at volume 0, so the sound comes before the
        // volume is restored to 0.5.
        Assert.Equal("PlayOneShot EF_click1 volume 0", LastSound());
        Assert.Equal("soundon", Find<UISprite>("BT_Sound").spriteName);
        Assert.Equal(0, PlayerPrefs.GetInt("Game_SoundEffectState"));
        Assert.Equal(0.5f, effects.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("Game_ReviewState"));
        // Two calls still leave On and 1, so the call only ever sets the flag and never toggles it
        // back.
        PlayerPrefsController.Instance.ChangeReviewState();
        PlayerPrefsController.Instance.ChangeReviewState();
        Assert.Equal(1, PlayerPrefs.GetInt("Game_ReviewState"));
        Assert.Equal(ReviewState.On, PlayerPrefsController.Instance.reviewState);
    }

    // Stars: remaining steps against limitStep times 0.6, 0.4 and 0.2 give 3, 2, 1 or 0 stars.
    [Fact]
    public void StarThresholds()
    {
        PlayLevel(1);
        // Level 1's limit of 4 is replaced with 10 so the thresholds become whole numbers: 6, 4
        // and 2.
        Assert.Equal(4, Tip.limitStep);
        Tip.limitStep = 10;
        // The array is indexed by remaining steps. For example, 5 remaining is below 6 but at
        // least 4, so 2 stars.
        int[] stars = { 0, 0, 1, 1, 2, 2, 3 };
        for (int remain = 6; remain >= 0; remain--)
        {
            Tip.remainStep = remain;
            Run("send TipController ShowComplete");
            int lit = 0;
            for (int i = 1; i <= 3; i++)
                if (Find<UISprite>("star" + i).color.r == 1f)
                    lit++;
            Assert.Equal(stars[remain], lit);
        }
    }

    // Steps: zero starts the check and never goes lower, AddStep clears isUndo, a winning last move shows no check.
    [Fact]
    public void StepRules()
    {
        Data.AddSilverNum(200);
        PlayLevel(1);
        // With one step left, a single move reaches zero and opens the check.
        Tip.remainStep = 1;
        Run("click BT_1Right", "wait 0.5");
        Assert.True(Alpha("CheckPanel") > 0);
        // Calling ChangeStep again at zero leaves the count at 0, not -1.
        Run("send TipController ChangeStep");
        Assert.Equal(0, Tip.remainStep);
        Tip.isUndo = true;
        // The silver purchase adds steps through AddStep, which resets isUndo.
        Run("send TipController BT_OverSilverBuyStep", "wait 1");
        Assert.False(Tip.isUndo);
        // Five right moves from the start win level 1 on the last step. The win takes precedence,
        // so no check panel appears and level 2 unlocks.
        Tip.remainStep = 5;
        for (int i = 0; i < 5; i++)
            Run("click BT_1Right", "wait 0.4");
        Run("wait 1");
        Assert.Equal(0, Tip.remainStep);
        Assert.Equal(2, Data.GetMaxUnlockLevel());
        Assert.Equal(0f, Alpha("CheckPanel"));
    }
}
