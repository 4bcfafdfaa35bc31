using UnityEngine;
using Xunit;

/// <summary>Plays level 1 on the real scene through the host's commands.</summary>
public class PlayTests : GameTest
{
    static Vector3 Pos(string name) { return GameObject.Find(name).transform.position; }

    static void Near(Vector3 p, Vector3 expected, string what)
    {
        Assert.True((p - expected).magnitude < 0.02f, what + " at " + p + ", not " + expected);
    }

    static void At(string name, float x, float y, float z) { Near(Pos(name), new Vector3(x, y, z), name); }

    static void Block(State s, float x, float y, float z)
    {
        At("Player", x, y, z);
        Assert.Equal(s, MainController.playerState1);
    }

    void Keys(string keys) { foreach (char k in keys) Run("key " + k, "wait 0.3"); }

    void Click(params string[] buttons) { foreach (string b in buttons) Run("click BT_1" + b, "wait 0.4"); }

    void Solve() { Click("Right", "Right", "Right", "Right", "Right", "Right"); Run("wait 5"); }

    // Bridges whose Border Cube is active (closed).
    static int Closed()
    {
        int n = 0;
        foreach (GameObject b in GameObject.FindGameObjectsWithTag("Close"))
            if (b.GetComponent<BridgeController>().borderCube.activeSelf) n++;
        return n;
    }

    // Playing: level label, step budget, controls locked by the mission box, on-screen moves roll,
    // count and record undo, keys roll without counting, pause blocks moves until resumed.
    [Fact]
    public void PlayingMovesCountsAndPauses()
    {
        Run("click BT_Start", "wait 2.5", "click Level1", "send TipController BT_StartGame", "wait 3.5");
        Assert.Equal("第1关", Label("LevelShow"));
        Assert.Equal("剩余步数：10", Label("Label_Step"));
        Assert.Contains("BT_1Right does not respond", Run("click BT_1Right", "wait 0.4"));
        Block(State.Li, 2, 1, 1);
        Run("click missionButton", "wait 0.5");
        Click("Right");
        Block(State.Heng, 2, 0.5f, 2.5f);
        Click("Up");
        Block(State.Heng, 1, 0.5f, 2.5f);
        Assert.Equal("剩余步数：8", Label("Label_Step"));
        Assert.Equal(new[] { Button.Left, Button.Down }, TipController.instance.UndoArray);
        Keys("SA");
        Block(State.Li, 2, 1, 1);
        // Held at 25 fps a roll outlasts the 0.25 s repeat; the next one waits for it.
        for (int i = 0; i < 13; i++) { Input.Press(KeyCode.D); Engine.Frame(0.04f); }
        Run("wait 0.5");
        Block(State.Li, 2, 1, 4);
        Keys("AA");
        Assert.Equal("剩余步数：8", Label("Label_Step"));
        Assert.Equal(2, TipController.instance.UndoArray.Count);
        Run("click BT_Pause", "wait 0.1", "send ButtonController Right", "wait 0.4");
        Assert.Contains("does not respond", Run("click BT_1Right", "wait 0.4"));
        Block(State.Li, 2, 1, 1);
        Run("send ButtonController Pause", "wait 0.1");
        Click("Right");
        Block(State.Heng, 2, 0.5f, 2.5f);
        Assert.Equal("剩余步数：7", Label("Label_Step"));
    }

    // Death: rolling off the edge drops the block and shows the over panel; restart reloads the
    // level; standing on the orange tile drops the block too (lying on it is safe).
    [Fact]
    public void FallingOffOrOrangeTileEndsAndRestartReloads()
    {
        PlayLevel(1);
        Click("Up");
        Block(State.Shu, 0.5f, 0.5f, 1);
        Click("Up");
        float y = Pos("Player").y;
        Run("wait 0.2");
        Assert.True(Pos("Player").y < y && y < 1, "falls from " + y);
        Assert.True(Logged("PlayOneShot EF_Die volume 0.5"));
        Run("wait 2");
        Assert.Equal(1f, Alpha("OverPanel"));
        Run("send ButtonController Restart", "wait 3.5");
        Block(State.Li, 2, 1, 1);
        Assert.Equal(0f, Alpha("OverPanel"));
        Assert.Equal("剩余步数：10", Label("Label_Step"));
        Keys("SDDD");
        Block(State.Shu, 3.5f, 0.5f, 4);
        Keys("WASD");
        Assert.True(Pos("Player").y < 0.9f, "standing on the orange tile falls");
        Run("wait 2");
        Assert.True(Pos("Player").y < -6);
        Assert.Equal(1f, Alpha("OverPanel"));
    }

    // Goal: standing on the goal unlocks the next level; the complete panel shows stars by
    // remaining steps and diamonds for a new clear, none when replaying an older level.
    [Fact]
    public void GoalUnlocksAndRewards()
    {
        PlayLevel(1);
        Solve();
        Assert.Equal(2, Data.GetMaxUnlockLevel());
        Assert.Equal(1f, Alpha("CompletePanel"));
        Assert.Equal(1f, Find<UISprite>("star3").color.r);
        Assert.Equal("x 4", Label("Label_Complete"));
        Assert.Equal(4, Data.GetSilverNum());
        Run("send ButtonController BT_NextLevel", "wait 3.5", "click missionButton", "wait 0.5");
        Solve();
        Run("send ButtonController Level1", "wait 3.5", "click missionButton", "wait 0.5");
        Click("Down", "Up");
        Solve();
        Assert.Equal(1f, Alpha("CompletePanel"));
        Assert.Equal(1f, Find<UISprite>("star2").color.r);
        Assert.True(Find<UISprite>("star3").color.r < 0.5f, "third star grey");
        Assert.Equal("x 0", Label("Label_Complete"));
        Assert.Equal(8, Data.GetSilverNum());
        Assert.Equal(3, Data.GetMaxUnlockLevel());
    }

    // Switches and bridges: the heavy switch toggles the bridges when stood on (not lain on), the
    // soft one on any contact; a closed bridge kills, an open one carries the block.
    [Fact]
    public void SwitchesTurnBridges()
    {
        PlayLevel(1);
        Assert.Equal(2, Closed());
        Keys("DDWDDSD");
        Run("wait 0.5");
        Assert.Equal(2, Closed());
        Assert.True(Pos("Player").y < 0, "a closed bridge drops the block");
        Run("send ButtonController Restart", "wait 3.5");
        Keys("DDDD");
        Assert.Equal(0, Closed());
        Keys("S");
        Assert.Equal(2, Closed());
        Keys("WD");
        Assert.Equal(0, Closed());
        Run("wait 0.5");
        Block(State.Heng, 2, 0.5f, 8.5f);
    }

    // Split and merge: the ball organ splits the standing block into two cubes, the first takes
    // the keys, BT_Switch swaps control, rolling one into the other brings the block back.
    [Fact]
    public void BallOrganSplitsAndCubesMerge()
    {
        PlayLevel(1);
        Click("Right", "Up", "Right");
        Assert.NotNull(GameObject.Find("SmallPlayer1"));
        Assert.NotNull(GameObject.Find("SmallPlayer2"));
        Assert.False(Find<MeshRenderer>("Player").enabled);
        Keys("D");
        At("SmallPlayer1", 0, 0.5f, 6);
        At("SmallPlayer2", 0, 0.5f, 7);
        At("Player", 1, 1, 4);
        Run("click BT_Switch");
        Keys("S");
        At("SmallPlayer1", 0, 0.5f, 6);
        At("SmallPlayer2", 1, 0.5f, 7);
        Keys("W");
        // Held at 25 fps, the second key waits for the first roll to end.
        for (int i = 0; i < 13; i++) { Input.Press(i < 7 ? KeyCode.S : KeyCode.W); Engine.Frame(0.04f); }
        Run("wait 0.5");
        At("SmallPlayer2", 0, 0.5f, 7);
        Run("click BT_Switch");
        Keys("D");
        Block(State.Heng, 0, 0.525f, 6.5f);
        Assert.Null(GameObject.Find("SmallPlayer1"));
        Assert.Null(GameObject.Find("SmallPlayer2"));
        Assert.True(Find<MeshRenderer>("Player").enabled);
        Keys("A");
        Block(State.Li, 0, 1.025f, 5);
    }

    // Posture table and anchors: every posture rolled in every direction lands in the right
    // posture and place, with its four pivot anchors on the edges of its base.
    [Fact]
    public void EveryPostureRollsEveryWay()
    {
        PlayLevel(1);
        string keys = "DASWWSDDAWSASDA";
        State L = State.Li, H = State.Heng, S = State.Shu;
        State[] states = { H, L, S, L, S, L, H, L, H, H, H, L, S, S, S };
        float[,] at = { { 2, .5f, 2.5f }, { 2, 1, 1 }, { 3.5f, .5f, 1 }, { 2, 1, 1 }, { .5f, .5f, 1 },
            { 2, 1, 1 }, { 2, .5f, 2.5f }, { 2, 1, 4 }, { 2, .5f, 2.5f }, { 1, .5f, 2.5f },
            { 2, .5f, 2.5f }, { 2, 1, 1 }, { 3.5f, .5f, 1 }, { 3.5f, .5f, 2 }, { 3.5f, .5f, 1 } };
        for (int i = 0; i < keys.Length; i++)
        {
            Keys(keys[i].ToString());
            Block(states[i], at[i, 0], at[i, 1], at[i, 2]);
            // Pivot edges: the block's half-size down and out from its centre.
            MainController m = Find<MainController>("Player");
            Vector3 c = m.centralAnchor.transform.position;
            Vector3 h = states[i] == L ? new Vector3(.5f, 1, .5f) : states[i] == H ? new Vector3(.5f, .5f, 1) : new Vector3(1, .5f, .5f);
            Near(c, Pos("Player"), "centre");
            Near(m.leftAnchor.transform.position, c + new Vector3(0, -h.y, -h.z), "left " + i);
            Near(m.rightAnchor.transform.position, c + new Vector3(0, -h.y, h.z), "right " + i);
            Near(m.forwardAnchor.transform.position, c + new Vector3(-h.x, -h.y, 0), "forward " + i);
            Near(m.backAnchor.transform.position, c + new Vector3(h.x, -h.y, 0), "back " + i);
        }
    }
}
