/*
 * Builds each scene of the build in code and registers it with Engine under its index and the
 * names that load it. Each scene method creates objects through Make, which fixes name, tag,
 * position and parent, then fills the fields the game's scripts read. Clickable things are objects
 * with a BoxCollider (Button) plus ButtonMessage wires naming a target and a method, which
 * Host.Click fires. Shared parts such as the camera, TipController and the shop counters are built
 * anew in each scene that needs them. Each level scene lays out the same board twice.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes of the build, made in code: each holds the objects, names, tags and inspector
/// values that the scripts look up. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>The menu's scene names of levels 1 to 21.</summary>
    static readonly int[] menuNumbers = { 1, 2, 3, 4, 5, 6, 7, 11, 12, 13, 14, 17, 18, 19, 21, 22, 25, 27, 31, 32, 33 };

    public static void Register()
    {
        // Scene 0 loads by either name; when it is loaded by index, Engine reports the first name
        // as loadedLevelName.
        Engine.AddScene(0, Title, "title", "Main Menu");
        // Levels 1 to 21 load by their number or by "Game", the menu number, an underscore and the
        // level: level 8 takes menuNumbers[7] = 11, giving "Game11_8".
        for (int level = 1; level <= 21; level++)
            Engine.AddScene(level, Level, level.ToString(), "Game" + menuNumbers[level - 1] + "_" + level);
        // Index 22 is the level select, reached by "0" or by any of the Switch names.
        Engine.AddScene(22, LevelSelect, "0", "SwitchLevel", "SwitchSmallLevel1", "SwitchSmallLevel2",
            "SwitchSmallLevel3", "SwitchSmallLevel4", "SwitchSmallLevel5");
    }

    // ---- scenes ----

    static void Title()
    {
        Camera();
        Make("TitleMusic").AddComponent<TitleMusic>().titleShow = Clip("titleShow");
        TipController();
        AutoScreem screem = Make("AutoScreem").AddComponent<AutoScreem>();
        screem.startWidth = 1280;
        screem.startHeight = 720;
        Make("Quit").AddComponent<Quit>();
        Make("Quit2").AddComponent<Quit2>().windowRect = new Rect(0, 0, 750, 450);
        GameObject menu = MenuButtonController();
        Make("Title").AddComponent<Title>();
        // The start button sends ReturnSwtichLevel to the menu controller built just above.
        Wire(Button("BT_Start"), menu, "ReturnSwtichLevel");
    }

    static void LevelSelect()
    {
        Camera();
        GameObject tip = TipController();
        GameObject ready = Panel("ReadyPanel", tip.transform);
        Make("Label_ReadyMission", ready.transform).AddComponent<UILabel>();
        Make("ScrollBar").AddComponent<UIScrollBar>();
        for (int level = 1; level <= 21; level++)
        {
            GameObject holder = Make("Level" + level);
            holder.AddComponent<LevelButton>().nowLevel = level;
            GameObject face = Button("Button", holder.transform);
            face.AddComponent<UILabel>();
            face.AddComponent<UISprite>();
            face.AddComponent<TweenRotation>();
            // The wire and the LevelButton sit on LevelN itself, while its collider sits on the
            // child named Button. Host.Click still accepts "click Level5" because it also looks
            // for a BoxCollider in children.
            Wire(holder, holder, "ShowReadyPanel");
        }
        Counters();
        MenuButtonController();
        Make("Quit").AddComponent<Quit>();
    }

    static void Level()
    {
        Camera();
        TipController();
        GameObject buttons = Make("ButtonController");
        ButtonController controller = buttons.AddComponent<ButtonController>();
        controller.EF_click1 = Clip("EF_click1");
        controller.backMusicButton = Button("BT_Music");
        controller.backMusicButton.AddComponent<UISprite>();
        Wire(controller.backMusicButton, buttons, "backMusicEvent");
        controller.effectMusicButton = Button("BT_Sound");
        controller.effectMusicButton.AddComponent<UISprite>();
        Wire(controller.effectMusicButton, buttons, "effectMusicEvent");
        Wire(Button("BT_1Up"), buttons, "Up");
        Wire(Button("BT_1Down"), buttons, "Down");
        Wire(Button("BT_1Left"), buttons, "Left");
        Wire(Button("BT_1Right"), buttons, "Right");
        Wire(Button("BT_Undo"), buttons, "BT_Undo");
        Wire(Button("BT_Tip"), buttons, "Tip");
        Wire(Button("BT_Pass"), buttons, "BT_PassInGame");
        Wire(Button("BT_Pause"), buttons, "Pause");
        GameObject mission = Panel("MissionPanel", null);
        GameObject missionButton = Button("missionButton");
        // The mission button carries two wires, fired in order: first EndShowMisson to
        // ButtonController, then PlayReverse to the mission panel, whose TweenAlpha fades it out.
        Wire(missionButton, buttons, "EndShowMisson");
        Wire(missionButton, mission, "PlayReverse");
        Panel("PauseFrame", null);
        Panel("OverPanel", null);
        GameObject complete = Panel("CompletePanel", null);
        // Three star sprites, star1 to star3, under CompletePanel.
        for (int star = 1; star <= 3; star++)
            Make("star" + star, complete.transform).AddComponent<UISprite>();
        Make("Label_Complete", complete.transform).AddComponent<UILabel>();
        GameObject check = Panel("CheckPanel", null);
        Make("Label_Time", check.transform).AddComponent<UILabel>();
        Make("Sprite_Tips").AddComponent<UISprite>();
        Make("Label_Tips").AddComponent<UILabel>();
        Make("LevelShow").AddComponent<UILabel>();
        Make("Label_Step").AddComponent<UILabel>();
        Counters();
        Make("Quit").AddComponent<Quit>();
        // Both boards are laid out alike, but BT_Switch sends Controller only to the two small
        // cubes of AllBox. Those cubes start inactive, and Engine's SendMessage skips inactive
        // objects until they are switched on.
        GameObject[] small = Board("AllBox");
        Board("AllBox1");
        GameObject swap = Button("BT_Switch");
        Wire(swap, small[0], "Controller");
        Wire(swap, small[1], "Controller");
    }

    // ---- the board: x = row, z = column; the floor's top is y = 0 ----

    /// <summary>Builds the board under a root of that name; returns its two small cubes.</summary>
    static GameObject[] Board(string rootName)
    {
        Transform root = Make(rootName).transform;
        // Floor cells are rows 0–4 by columns 0–7 (40 cells) plus rows 1–3 by columns 10–11 (6
        // cells); columns 8 and 9 hold no floor.
        HashSet<(int, int)> floor = new HashSet<(int, int)>();
        for (int row = 0; row <= 4; row++)
            for (int column = 0; column <= 7; column++)
                floor.Add((row, column));
        for (int row = 1; row <= 3; row++)
            for (int column = 10; column <= 11; column++)
                floor.Add((row, column));
        // Every other cell of the area one cell wider on each side (rows −1 to 5, columns −1 to
        // 12, 98 cells) gets a border cube, except the bridge cells (2,8) and (2,9): 98 − 46 − 2 =
        // 50 cubes.
        for (int row = -1; row <= 5; row++)
            for (int column = -1; column <= 12; column++)
                if (!floor.Contains((row, column)) && !(row == 2 && (column == 8 || column == 9)))
                    BorderCube(row, column, root);

        // The player starts at row 2, column 1. Its 1×2×1 trigger box, centred at y 1, spans y 0
        // to 2. Border cubes and tiles have no Rigidbody, so this gravity-free body, and those of
        // the small players, are what let trigger pairs form with them.
        GameObject player = Make("Player", root, new Vector3(2, 1, 1), "Player");
        MainController main = player.AddComponent<MainController>();
        BoxCollider body = player.AddComponent<BoxCollider>();
        body.size = new Vector3(1, 2, 1);
        body.isTrigger = true;
        player.AddComponent<Rigidbody>().useGravity = false;
        player.AddComponent<MeshRenderer>();
        // Only the central anchor is placed at the player; the four side anchors are made at
        // position zero.
        main.centralAnchor = Make("centralAnchor", player.transform, player.transform.position);
        main.leftAnchor = Make("leftAnchor", player.transform);
        main.rightAnchor = Make("rightAnchor", player.transform);
        main.forwardAnchor = Make("forwardAnchor", player.transform);
        main.backAnchor = Make("backAnchor", player.transform);
        main.EF_li = Clip("EF_li");
        main.EF_hengshu = Clip("EF_hengshu");
        main.EF_goal = Clip("EF_goal");
        main.EF_Die = Clip("EF_Die");

        // Both organs share one array holding the same two bridges.
        GameObject[] bridges = { Bridge(2, 8, root), Bridge(2, 9, root) };
        FloorTrigger("CrossOrgan", 2, 7, root, "All").AddComponent<CrossOrgan>().bridgeCube = bridges;
        FloorTrigger("CycleOrgan", 4, 7, root, "All").AddComponent<CycleOrgan>().bridgeCube = bridges;
        // Cube1 is a bare trigger carrying only its tag, with no script.
        FloorTrigger("Cube1", 3, 4, root, "Cube1");
        BallOrgan organ = FloorTrigger("BallOrgan", 1, 4, root, "Untagged").AddComponent<BallOrgan>();
        // The small players start at row 0, in columns 5 and 7, each pointing back at the player.
        organ.smallPlayer1 = SmallPlayer("SmallPlayer1", 5, root, player);
        organ.smallPlayer2 = SmallPlayer("SmallPlayer2", 7, root, player);

        GameObject goal = Make("GoalCube", root, new Vector3(2, 0, 10));
        goal.AddComponent<GoalCube>().missionComplete = Clip("missionComplete");
        BoxCollider high = goal.AddComponent<BoxCollider>();
        // This trigger spans y 1.4 to 1.6 above the goal cell, so only a body reaching that high
        // overlaps it; the standing player's box, which reaches y 2, does.
        high.center = new Vector3(0, 1.5f, 0);
        high.size = new Vector3(0.8f, 0.2f, 0.8f);
        high.isTrigger = true;
        Make("GoalLight", goal.transform, new Vector3(2, 0.5f, 10));
        return new[] { organ.smallPlayer1, organ.smallPlayer2 };
    }

    static GameObject BorderCube(int row, int column, Transform parent)
    {
        // Centred at y 0.5, so it fills the unit cube above the floor of its cell; its collider is
        // solid, not a trigger.
        GameObject cube = Make("Border Cube", parent, new Vector3(row, 0.5f, column), "Border Cube");
        cube.AddComponent<BoxCollider>();
        return cube;
    }

    /// <summary>A bridge cell, closed: it turns over in place about the axis through its anchors.</summary>
    static GameObject Bridge(int row, int column, Transform parent)
    {
        // Sits at y −0.5, in the floor layer, tagged Close; its bridge anchor lies one unit along
        // +x, toward the next row.
        GameObject bridge = Make("Bridge", parent, new Vector3(row, -0.5f, column), "Close");
        BridgeController controller = bridge.AddComponent<BridgeController>();
        controller.centralAnchor = Make("centralAnchor", bridge.transform, bridge.transform.position);
        controller.bridgeAnchor = Make("bridgeAnchor", bridge.transform, bridge.transform.position + Vector3.right);
        // A border cube is also placed in the bridge's own cell and handed to its controller.
        controller.borderCube = BorderCube(row, column, parent);
        controller.EF_open = Clip("EF_open");
        controller.EF_close = Clip("EF_close");
        controller.EF_miss = Clip("EF_miss");
        return bridge;
    }

    /// <summary>A trigger that reaches just above the floor of its cell.</summary>
    static GameObject FloorTrigger(string name, int row, int column, Transform parent, string tag)
    {
        GameObject tile = Make(name, parent, new Vector3(row, 0, column), tag);
        BoxCollider box = tile.AddComponent<BoxCollider>();
        // The box spans y 0 to 0.1 and covers 0.8 of the cell across, so it sits inside its own
        // cell and stops short of the neighbouring ones.
        box.center = new Vector3(0, 0.05f, 0);
        box.size = new Vector3(0.8f, 0.1f, 0.8f);
        box.isTrigger = true;
        return tile;
    }

    static GameObject SmallPlayer(string name, int column, Transform parent, GameObject player)
    {
        GameObject cube = Make(name, parent, new Vector3(0, 0.5f, column), "Small Player");
        cube.AddComponent<SmallPlayerController>().Player = player;
        cube.AddComponent<SphereCollider>().isTrigger = true;
        cube.AddComponent<Rigidbody>().useGravity = false;
        cube.AddComponent<MeshRenderer>();
        // Left inactive, so its scripts get no Awake, OnEnable or messages until something
        // activates it.
        cube.SetActive(false);
        return cube;
    }

    // ---- shared parts ----

    static void Camera()
    {
        Make("Main Camera", null, new Vector3(0, 10, -10), "MainCamera").AddComponent<Camera>();
    }

    /// <summary>The per-scene controller with its level data: 22 solutions (Stand, Stand, then
    /// Right six times), 5 coin packs (slot 0 unused), 7 music clips and 6 tips.</summary>
    static GameObject TipController()
    {
        GameObject holder = Make("TipController");
        TipController tip = holder.AddComponent<TipController>();
        for (int level = 0; level <= 21; level++)
        {
            TipsArray data = new TipsArray { Lv = level };
            data.button.AddRange(new[] { global::Button.Stand, global::Button.Stand });
            for (int move = 0; move < 6; move++)
                data.button.Add(global::Button.Right);
            tip.LvListArray.Add(data);
        }
        // Each row is addCoin, freeCoin, Price: pack 2 gives 30 coins plus 5 free for a price of
        // 6.
        int[,] packs = { { 0, 0, 0 }, { 10, 0, 2 }, { 30, 5, 6 }, { 60, 15, 12 }, { 100, 30, 18 } };
        for (int pack = 0; pack < 5; pack++)
            tip.payArray.Add(new Pay { addCoin = packs[pack, 0], freeCoin = packs[pack, 1], Price = packs[pack, 2] });
        tip.bgm = new AudioClip[7];
        for (int i = 0; i < 7; i++)
            tip.bgm[i] = Clip("bgm" + i);
        // tips and spriteName are written at indices 0 to 5, so the component must already hold
        // arrays of at least six.
        for (int i = 0; i < 6; i++)
        {
            tip.tips[i] = "Tip " + (i + 1);
            tip.spriteName[i] = "tip" + (i + 1);
        }
        tip.btMusic = Clip("btMusic");
        tip.titleShow = Clip("titleShow");
        return holder;
    }

    static GameObject MenuButtonController()
    {
        GameObject holder = Make("MenuButtonController");
        MenuButtonController menu = holder.AddComponent<MenuButtonController>();
        menu.EF_click1 = Clip("EF_click1");
        menu.BM_1 = Clip("BM_1");
        return holder;
    }

    /// <summary>Coin and diamond labels, and the shop: Shop1 holds the four coin packs, Shop2
    /// the three exchanges of coins for diamonds.</summary>
    static void Counters()
    {
        Make("Label_Coin").AddComponent<UILabel>();
        Make("Label_Diamond").AddComponent<UILabel>();
        GameObject shop = Panel("Shop", null);
        shop.AddComponent<Shop>();
        Transform packs = Make("Shop1", shop.transform).transform;
        // PayButton1 to PayButton4 sit under Shop1 with NO 1 to 4. Each is wired to send Pay to
        // itself and has its three labels as children.
        for (int no = 1; no <= 4; no++)
        {
            GameObject holder = Button("PayButton" + no, packs);
            PayButton pay = holder.AddComponent<PayButton>();
            pay.NO = no;
            pay.freeCoinLabel = Make("freeCoinLabel", holder.transform).AddComponent<UILabel>();
            pay.addCoinLaabel = Make("addCoinLabel", holder.transform).AddComponent<UILabel>();
            pay.priseLabel = Make("priseLabel", holder.transform).AddComponent<UILabel>();
            Wire(holder, holder, "Pay");
        }
        // Shop2 is a single PayButton whose NO and labels are not set here.
        Make("Shop2", shop.transform).AddComponent<PayButton>();
    }

    static GameObject Panel(string name, Transform parent)
    {
        GameObject panel = Make(name, parent);
        // The TweenAlpha beside the UIPanel is what receives PlayForward and PlayReverse messages
        // and sets the panel's alpha.
        panel.AddComponent<UIPanel>();
        panel.AddComponent<TweenAlpha>();
        return panel;
    }

    static GameObject Button(string name, Transform parent = null)
    {
        GameObject button = Make(name, parent);
        // The BoxCollider is what Host.Click requires before it fires any wire.
        button.AddComponent<BoxCollider>();
        return button;
    }

    static void Wire(GameObject button, GameObject target, string method)
    {
        // Each call adds another ButtonMessage, so one button can carry several wires, fired in
        // the order added.
        ButtonMessage wire = button.AddComponent<ButtonMessage>();
        wire.target = target;
        wire.method = method;
    }

    static GameObject Make(string name, Transform parent = null, Vector3 position = default(Vector3), string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        // Position is set before the parent, and the tag defaults to Untagged.
        go.tag = tag;
        go.transform.position = position;
        go.transform.parent = parent;
        return go;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip(name);
    }
}
