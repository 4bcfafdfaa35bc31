/*
 * Central controller for the title, level-select and level scenes, reached through the static
 * instance set in Awake. OnEnable branches on the scene index. In scene 22 it scrolls the level
 * list and prepares the ready panel. In scenes 1 to 21 it picks a tip and hides the in-game
 * panels. Above 0 it binds the currency labels and the shop. Start derives the step budget from
 * the level's recorded move list. Each WillRoll call spends or refunds a step, and running out
 * opens a ten-second offer to buy more before game over. IERunArray replays the recorded solution
 * for hints and bought passes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class TipController : MonoBehaviour
{

    public bool isShowTip;              //检测是否需要显示提示
    public bool boxRolling;             //检测箱子是否在滚动
    public bool isShowMission;
    public int nowLv;                   //当前关卡数
    public int remainStep;               //剩余步数
    public int limitStep;                //3星通行步数 计算参考 无提示至少步数为箱子两倍 三星通行为1.5倍 2的0.6倍
    public GameObject player;           //获取玩家位置
    private GameObject allBox;          //提取箱子数组
    private GameObject allBoxTip;          //提取箱子数组
    public UILabel label_Step;          //剩余步数显示文本
    public UILabel label_Coin;
    public UILabel label_diamond;

    public GameObject overPanel;
    public GameObject checkPanel;
    public GameObject readyPanel;
    public GameObject shopPanel;
    public GameObject completePanel;
    public GameObject pausePanel;

    public TweenAlpha overPanelAlpha;
    public TweenAlpha checkPanelAlphwa;
    public TweenAlpha readyPanelAlpha;
    public TweenAlpha shopPanenAlpha;
    public TweenAlpha complelePanelAlpha;
    public TweenAlpha pausePanelAlpha;

    public bool isUndo;

    /// <summary>
    /// Indexed directly by level number, so level n reads entry n. Its button list is the recorded
    /// solution: IERunArray replays it and Start sizes the step budget from it.
    /// </summary>
    public List<TipsArray> LvListArray = new List<TipsArray>();
    public List<Pay> payArray = new List<Pay>();
    /// <summary>
    /// Undo sends the newest entry as a message name and removes it. TB_Share quotes the count as
    /// the steps used.
    /// </summary>
    public List<Button> UndoArray = new List<Button>();
    public AudioClip[] bgm = new AudioClip[0];
    public string[] LevelName = new string[21];		//21关卡名字

    public string[] tips = new string[6];
    public string[] spriteName = new string[6];

    public static TipController instance;           //静态实例
    private State lastState;                        //检测是否提示一开始人物状态
    private UIScrollBar bar;                        //下拉菜单按钮
    public bool addStep;                            //判读是否准许加步数
    /// <summary>
    /// These hold the last totals shown and serve as the tween start, so the labels count on from
    /// the previous value. Both start at 0, so the first update counts up from zero.
    /// </summary>
    private int lastCoinNum;
    private int lastSilver;
    private bool isToEnd;                           //判断滚动是否已经结尾，到底向上滚动
    /// <summary>
    /// Undo sets this to 0.3 seconds and refuses while it is positive. Update counts it down every
    /// frame.
    /// </summary>
    private float limitTime=0;                         //防止连续点击撤销出问题
    void Awake()
    {
        instance = this;
  
    }

    void OnEnable()
    {
        // Every enable starts with the undo cooldown active.
        limitTime = 0.3f;
        if (Application.loadedLevel == 0)
        {
            EffectMusicController.Instance.Play(this.titleShow);
        }
        if (Application.loadedLevel == 22)
        {
            bar = GameObject.Find("ScrollBar").GetComponent<UIScrollBar>();
            bar.value = 1;
            //判断最大关卡选取滚动条
            int lvMax = Data.GetMaxUnlockLevel();
            float lerpIndex;
            // The scroll target depends on progress. Above 15 unlocked, the bar tweens from 1 to 0
            // over 3 s; above 10, to 0.33 over 2.5 s; above 5, to 0.66 over 2 s; otherwise it
            // stays at 1. For example, lvMax 12 tweens to 0.33 after a 0.5 s delay.
            if (lvMax > 15)
            {
                lerpIndex = 0f;
                iTween.ValueTo(gameObject, iTween.Hash("delay", 0.5, "from", 1, "to", lerpIndex, "time", 3f, "onupdate", "ChangeLevelUpdate", "easetype", iTween.EaseType.easeInOutCubic));
            }
            else
            if (lvMax > 10)
            {
                lerpIndex = 0.33f;
                iTween.ValueTo(gameObject, iTween.Hash("delay", 0.5, "from", 1, "to", lerpIndex, "time", 2.5f, "onupdate", "ChangeLevelUpdate", "easetype", iTween.EaseType.easeInOutCubic));
            }
            else
                if (lvMax > 5)
                {
                    lerpIndex = 0.66f;
                    iTween.ValueTo(gameObject, iTween.Hash("delay", 0.5, "from", 1, "to", lerpIndex, "time", 2f, "onupdate", "ChangeLevelUpdate", "easetype", iTween.EaseType.easeInOutCubic));
                }
                else
                {
                    lerpIndex = 1f;
                    bar.value = 1f;
                }
            Debug.LogWarning(lerpIndex);

           
        }
        Debug.Log("TIP Enable");
        // nowLv is the scene index: 1 to 21 are levels, and 22 holds the scroll bar and the ready
        // panel. LvListArray is indexed by this value.
        nowLv = Application.loadedLevel;
        if (nowLv == 22)
        {
            BackgroundMusicController.Instance.Play(this.bgm[0]);
            readyPanel = this.transform.FindChild("ReadyPanel").gameObject;
            readyPanel.transform.localScale = Vector3.one;
            readyPanelAlpha = readyPanel.GetComponent<TweenAlpha>();
            readyPanelAlpha.enabled = false;
            readyPanel.GetComponent<UIPanel>().alpha = 0f;
        }
        if (nowLv >= 1 && nowLv <= 21)
        {
            // Seven tracks cycle across the levels. Level 8 plays bgm[1] and level 7 plays bgm[0],
            // so bgm needs at least 7 clips.
            BackgroundMusicController.Instance.Play(this.bgm[nowLv%7]);
            // This picks an index from 0 to 5, matching the six tips and sprite names.
            int tipIndex = Random.Range(0, 6);
            GameObject.Find("Sprite_Tips").GetComponent<UISprite>().spriteName = spriteName[tipIndex];
            GameObject.Find("Label_Tips").GetComponent<UILabel>().text = tips[tipIndex];
            Debug.Log(spriteName[tipIndex] + tips[tipIndex]);
            pausePanel = GameObject.Find("PauseFrame");
            overPanel = GameObject.Find("OverPanel");
            completePanel = GameObject.Find("CompletePanel");
            checkPanel = GameObject.Find("CheckPanel");
            allBox = GameObject.Find("AllBox");
            allBoxTip = GameObject.Find("AllBox1");
            // AllBox1 is found while it is still active, because GameObject.Find skips inactive
            // objects. It stays hidden, and IERunArray shows clones of it.
            allBoxTip.SetActive(false);
            isShowMission = true;

            // Each panel is kept at full scale but made invisible with alpha 0 and a disabled
            // TweenAlpha, so a later PlayForward fades it in.
            pausePanel.transform.localScale = Vector3.one;
            pausePanelAlpha = pausePanel.GetComponent<TweenAlpha>();
            pausePanelAlpha.enabled = false;
            pausePanel.GetComponent<UIPanel>().alpha = 0f;


            GameObject MissionPanel = GameObject.Find("MissionPanel");
            MissionPanel.transform.localScale = Vector3.one;
            MissionPanel.GetComponent<UIPanel>().alpha = 0f;

            overPanel.transform.localScale = Vector3.one;
            overPanelAlpha = overPanel.GetComponent<TweenAlpha>();
            overPanelAlpha.enabled = false;

            overPanel.GetComponent<UIPanel>().alpha = 0f;

            completePanel.transform.localScale = Vector3.one;
            complelePanelAlpha = completePanel.GetComponent<TweenAlpha>();
            complelePanelAlpha.enabled = false;
            completePanel.GetComponent<UIPanel>().alpha = 0f;


            checkPanel.transform.localScale = Vector3.one;
            checkPanelAlphwa = checkPanel.GetComponent<TweenAlpha>();
            checkPanelAlphwa.enabled = false;
            checkPanel.GetComponent<UIPanel>().alpha = 0f;






        }
        // Every scene above 0 binds the currency labels and the shop that UpdateCoin, UpdateSilver
        // and the spending methods use.
        if (nowLv > 0)
        {
            label_Coin = GameObject.Find("Label_Coin").GetComponent<UILabel>();
            label_diamond = GameObject.Find("Label_Diamond").GetComponent<UILabel>();
            UpdateCoin();
            UpdateSilver();
            shopPanel = GameObject.Find("Shop");
            shopPanel.transform.localScale = Vector3.one;
            shopPanenAlpha = shopPanel.GetComponent<TweenAlpha>();
            shopPanenAlpha.enabled = false;
            shopPanel.GetComponent<UIPanel>().alpha = 0f;
        }

    }

    //调整关卡主界面变换过场滚动条
    void ChangeLevelUpdate(float value)
    {
        // Receives each interpolated value from the iTween ValueTo calls in OnEnable, which name
        // this method in their "onupdate" string. Renaming the method means changing those strings
        // too.
        bar.value = value;
    }

    void Start()
    {
        isUndo = false;
        isShowTip = false;
        if (nowLv >= 1 && nowLv <= 21)
        {
            GameObject.Find("LevelShow").GetComponent<UILabel>().text = "第" + nowLv + "关";

            // For example, 12 recorded entries give round(10 * 1.6) = 16 steps plus the bonus from
            // GetAddStep: 5 if bought, so 21. limitStep becomes round(10 * 0.6) = 6. GetAddStep
            // clears the bonus, so it applies to this one load only.
            remainStep = Mathf.RoundToInt((this.LvListArray[nowLv].button.Count - 2) * 1.6f)+Data.GetAddStep();
            limitStep = Mathf.RoundToInt((this.LvListArray[nowLv].button.Count - 2) * 0.6f);
            Debug.Log((this.LvListArray[nowLv].button.Count - 2) * 1.6f + "步      限制步数："
                + limitStep + "原有步数" + (this.LvListArray[nowLv].button.Count - 2));
            label_Step = GameObject.Find("Label_Step").GetComponent<UILabel>();
            label_Step.text = "剩余步数：" + remainStep;
        }
        Debug.Log("TC");

    }
    public void UpdateCoin()
    {
        // Tweens the label from the previously shown total to the stored one through
        // UpdateCoinValue, then records the new total as the next start.
        iTween.ValueTo(gameObject, iTween.Hash("from", lastCoinNum, "to", Data.GetCoinNum(), "time", 0.8f, "onupdate", "UpdateCoinValue"));
        lastCoinNum = Data.GetCoinNum();
    }
    public void UpdateSilver()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", lastSilver, "to", Data.GetSilverNum(), "time", 0.8f, "onupdate", "UpdateSilverValue"));
        lastSilver = Data.GetSilverNum();
    }
    void UpdateCoinValue(int value)
    {
        label_Coin.text = value + string.Empty;

    }
    void UpdateSilverValue(int value)
    {
        label_diamond.text = value + string.Empty;
    }
    //增加过关通关次数
    public void AddPassTimes()
    {

        // The count lives on the LvListArray entry in memory; Data does not store it.
        LvListArray[nowLv].passTimes+=1;
        Debug.Log("passtime" + LvListArray[nowLv].passTimes);

    }
    //改变步数相关
    public void ChangeStep()
    {
        Debug.Log(remainStep);
        // The counter is decremented only while positive. The separate check below then starts
        // IE_IsCheck as soon as the last step brings it to 0, and again on any call made while it
        // is at 0.
        if (remainStep > 0)
        {
            remainStep--;
            label_Step.text = "剩余步数：" + remainStep;
        }
        if (remainStep <= 0)
            StartCoroutine("IE_IsCheck");
       
    }

    IEnumerator IE_IsCheck()
    {

        Debug.Log(MainController.isEnd);
        ButtonController.instance.SetBTActive(false);
        yield return new WaitForSeconds(.3f);
        //等待一段时间 防止条件在推到最后一步判断
        Debug.Log(MainController.isEnd);
        // If the level is not finished, the check panel fades in and boxRolling is set, so
        // WillRoll ignores further rolls during the countdown.
        if (!MainController.isEnd)
        {


            checkPanelAlphwa.PlayForward();
            boxRolling = true;
            Debug.Log("提示增加步数");
            int remainCheckTime = 10;
            UILabel label_Time = GameObject.Find("Label_Time").GetComponent<UILabel>();
            label_Time.text = remainCheckTime + string.Empty;
            for (int i = 0; i < 10; i++)
            {
                yield return new WaitForSeconds(1);
                remainCheckTime--;
                label_Time.text = remainCheckTime + string.Empty;
                // This is true only on the tenth tick. If the steps are still used up, the check
                // panel fades out and the game-over panel fades in. BT_OverSilverBuyStep and
                // BT_OverBuyPass stop this coroutine by name before then.
                if (remainCheckTime == 0 && remainStep <= 0)
                {
                    yield return new WaitForSeconds(.5f);
                    checkPanelAlphwa.PlayReverse();
                    overPanelAlpha.PlayForward();
                }
            }
        }
    }
    //增加步数
    public void AddStep(int n)
    {
        remainStep += n;
        // Clearing isUndo limits the undo refund in WillRoll to a single roll.
        isUndo = false;
        label_Step.text = "剩余步数：" + remainStep;
    }
    //检测是否在滚动
    public void WillRoll()
    {

        // Rolls during a hint or while boxRolling is set cost nothing. After Undo sets isUndo, the
        // next roll refunds a step instead of spending one, so 7 left becomes 8.
        if (!isShowTip && !boxRolling)
        {
            if (isUndo)
            {
                AddStep(1);
            }
            else
            {
                ChangeStep();
            }
        }

    }


    //撤销上次所走的步数
    [ContextMenu("undo")]
    public void Undo()
    {
        EffectMusicController.Instance.Play(this.btMusic);
        int i = UndoArray.Count - 1;
        // Undo needs a recorded move and an expired cooldown. The cooldown restarts even if the
        // coin spend then fails.
        if (i >= 0 && limitTime<=0)
        {
            limitTime=0.3f;
            if (Data.AddCoin(-5))
            {
                UpdateCoin();
                isUndo = true;
                player = GameObject.FindGameObjectWithTag("Player");
                // The move's enum name is sent as a message to the Player object, so the player
                // needs a method named after each move. The entry is removed only after a paid
                // undo.
                player.SendMessage(UndoArray[i].ToString());
                UndoArray.RemoveAt(i);
            }
            else
            {
                shopPanenAlpha.PlayForward();
                Shop.instance.BT_Shop1();
            }
            
        }
    }
    void Update()
    {
        // The countdown stops just below zero, which is enough for Undo's <= 0 test.
        if (limitTime >= 0)
        {
            limitTime -= Time.deltaTime;
            Debug.Log(limitTime);
        }

    }

    void FixedUpdate()
    {

    }

    public AudioClip btMusic;
    public AudioClip titleShow;
    //花钱购买过关
    public void BT_BuyPassInGame()
    {
        // After a successful 20-coin spend, StartJumpLevel begins the replay unless boxRolling is
        // already set.
        if (Data.AddCoin(-20))
        {

            StartJumpLevel();
            UpdateCoin();
        }
        else
        {

            GameObject.Find("Shop").GetComponent<Shop>().BT_Shop1();
            shopPanenAlpha.PlayForward();
        }
    }
    //使花钱通关生效
    public void StartTip()
    {
        if (!boxRolling)
        {
            if (Data.AddCoin(-10))
            {

                UpdateCoin();
                // This is the 10-coin hint. It saves the player's state and sets isShowTip, so
                // that IERunArray puts back the state, the boxes and input afterwards.
                lastState = MainController.playerState1;
                boxRolling = true;
                isShowTip = true;
                StartCoroutine("IERunArray");
            }
            else
            {

                shopPanenAlpha.PlayForward();
                Shop.instance.BT_Shop1();
            }


        }

    }
    //直接通关关卡
    public void StartJumpLevel()
    {

        if (!this.boxRolling)
        {
            this.boxRolling = true;
            StartCoroutine("IERunArray");
        }
    }
    //遍历按钮数组列表 2步即可滑行过关
    IEnumerator IERunArray()
    {
        EffectMusicController.Instance.Play(this.btMusic);
        yield return new WaitForSeconds(.1f);
        ButtonController.instance.SetBTActive(false);

        // The solution plays on a fresh clone of the hidden AllBox1 layout while the live AllBox
        // is hidden. When a hint ends, the live boxes return in the positions they had.
        GameObject boxCopy =  Instantiate(allBoxTip)as GameObject;
        boxCopy.SetActive(true);
        
        yield return new WaitForEndOfFrame();
        allBox.SetActive(false);
        yield return new WaitForSeconds(.5f);
        player = GameObject.FindGameObjectWithTag("Player");
        // The replay starts from State.Li. StartTip saved the previous state so that a hint can
        // restore it.
        MainController.playerState1 = State.Li;
       
        int i = 0;
        foreach (Button move in LvListArray[nowLv].button)
        {
            Debug.Log(i + move.ToString());
            // Stand entries are skipped with no wait. Each other move is sent by its enum name and
            // given 0.5 s.
            if (move == Button.Stand)
            {
                i++;
            }
            else
            {
                
                player.SendMessage(move.ToString());
                yield return new WaitForSeconds(0.5f);
                i++;
            }

        }
        yield return new WaitForSeconds(0.5f);
        // Only a hint undoes the replay. A bought pass keeps the clone, leaves boxRolling set and
        // keeps input off.
        if (isShowTip)
        {
            Destroy(boxCopy);
            allBox.SetActive(true);
            isShowTip = false;
            boxRolling = false;
            MainController.playerState1 = lastState;
            ButtonController.instance.SetBTActive(true);
        }
    }
    //进入下一关
    public void BT_NextLevel()
    {

        // Scenes are loaded by the next level's number, so level 4 loads "5". Level 21 shares a
        // completion message instead and returns to the title.
        if (nowLv != 21)
        {
            SMGameEnvironment.Instance.SceneManager.LoadLevel((nowLv + 1).ToString());
        }
        else
        {
            EasySDK.CallShare("哈哈，传说中99%的人都玩不了的游戏我已经通关了，你敢不敢来试试!", "3D推箱子");
            BT_Title();
        }
    }
    public void BT_Title()
    {
        SMGameEnvironment.Instance.SceneManager.LoadLevel("title");
    }
    //测试按钮
    public void BT_Test()
    {
        Debug.Log("BU*tton");
    }
    //返回主菜单
    public void BT_BackHome()
    {
        EffectMusicController.Instance.Play(this.btMusic);
        SMGameEnvironment.Instance.SceneManager.LoadFirstLevel();
    }
    //花钻石增加步数
    public void BT_CoinAddStepInReady()
    {
        EffectMusicController.Instance.Play(this.btMusic);
        Debug.Log("reayAddStep");
        // This only toggles the bonus; BT_StartGame charges the 30 silver. If the player has less
        // than 30 silver, it opens shop page 2 when they hold at least 5 coins, otherwise page 1.
        if (Data.GetSilverNum() >= 30)
        {
            this.addStep = !this.addStep;

        }
        else
         if (Data.GetCoinNum() >= 5)
        {
            shopPanenAlpha.PlayForward();
            Shop.instance.BT_Shop2();

        }
        else
        {
            shopPanenAlpha.PlayForward();
            Shop.instance.BT_Shop1();
        }
    }
    //开始游戏  
    public void BT_StartGame()
    {

        if (addStep)
        {
            // Saves 5 bonus steps, which Start in the loaded level adds once through GetAddStep,
            // then charges 30 silver.
            Data.SetAddStep(5);
            Data.AddSilverNum(-30);
            Debug.Log(Data.GetSilverNum());
           
        }
        EffectMusicController.Instance.Play(this.btMusic);
        // nowLv was set by LevelButton.ShowReadyPanel, so this loads the chosen level's scene by
        // its number.
        SMGameEnvironment.Instance.SceneManager.LoadLevel( nowLv.ToString());
    }
    //退出准备界面
    public void BT_QuitReady()
    {
        this.readyPanelAlpha.PlayReverse();
        EffectMusicController.Instance.Play(this.btMusic);
    }
    //钻石购买步数
    public void BT_OverSilverBuyStep()
    {
        EffectMusicController.Instance.Play(this.btMusic);
        Debug.Log("OverAddStep     boxRolling ："+boxRolling);
        // 200 silver buys 30 steps. The countdown is stopped, boxRolling is cleared so rolls count
        // again, and input comes back. On failure, time is frozen while shop page 2 shows, until
        // BT_CloseShop resets timeScale.
        if (Data.AddSilverNum(-200))
        {
            Time.timeScale = 1f;
            StopCoroutine("IE_IsCheck");
            AddStep(30);
            boxRolling = false;
            checkPanelAlphwa.PlayReverse();
            UpdateCoin();
            UpdateSilver();
            ButtonController.instance.SetBTActive(true);
        }
        else
        {
            Time.timeScale = 0f;
            shopPanenAlpha.PlayForward();
            shopPanel.transform.localScale = Vector3.one;
            shopPanel.GetComponent<Shop>().BT_Shop2();
            Debug.Log("金币不足 提示购买 跳转商店");
        }
    }

    //现在钱购买步数
    public void BT_OverMoneyBuyStep()
    {
        EffectMusicController.Instance.Play(this.btMusic);
        // Time stays frozen until another handler, such as BT_CloseShop or a later buy, sets
        // timeScale back to 1.
        Time.timeScale = 0f;
        EasySDK.CallPurchases("PAYCODE_PLACEHOLDER_01");
        Debug.Log("OverBuy");
    }
    void OnStepUpdate(int value)
    {
        label_Step.text = "剩余步数：" + value;
    }
    //购买过关
    public void BT_OverBuyPass()
    {
        EffectMusicController.Instance.Play(this.btMusic);

        // Calls IERunArray directly. boxRolling is already true from IE_IsCheck, which would make
        // StartJumpLevel do nothing.
        if (Data.AddCoin(-20))
        {
            UpdateCoin();
            StopCoroutine("IE_IsCheck");
            Debug.Log("OverBuyPass");
            checkPanelAlphwa.PlayReverse();
            StartCoroutine("IERunArray");
            Time.timeScale = 1f;
        }
        else
        {
            Time.timeScale = 0f;
            shopPanenAlpha.PlayForward();
            shopPanel.transform.localScale = Vector3.one;
            shopPanel.GetComponent<Shop>().BT_Shop1();
            Debug.Log("金币不足 提示购买 跳转商店");
        }
    }
    //关闭提示界面
    public void Bt_OverClose()
    {
        EffectMusicController.Instance.Play(this.btMusic);
        // Giving up skips the rest of the countdown and goes straight to the game-over panel.
        StopCoroutine("IE_IsCheck");
        Debug.Log("OverClose");
        checkPanelAlphwa.PlayReverse();
        overPanelAlpha.PlayForward();
    }
    //关闭商店
    public void BT_CloseShop()
    {
        EffectMusicController.Instance.Play(this.btMusic);
        shopPanenAlpha.PlayReverse();
        Time.timeScale = 1f;
    }
    //关闭提示界面并显示结束界面
    public void BT_CloseCheck()
    {
        EffectMusicController.Instance.Play(this.btMusic);
        Time.timeScale = 1f;
        checkPanelAlphwa.PlayReverse();
        overPanelAlpha.PlayForward();
    }
    //分享界面
    [ContextMenu("share")]

    public void TB_Share()
    {
        EffectMusicController.Instance.Play(this.btMusic);
        // The percentage is random between 85 and 99.5 and shown with two decimals, for example
        // 92.37. The step count is UndoArray.Count.
        string percent = string.Format("{0:F2}", Random.Range(85f, 99.5f));
        EasySDK.CallShare( "我仅用了" + UndoArray.Count + "步就通过了第" + nowLv + "关，据说" + percent + "%的人都做不到。你敢来挑战吗？", "3D推箱子");
        Debug.Log("我仅用了" + UndoArray.Count + "步就通过了第" + nowLv + "关，据说" + percent + "%的人都做不到。你敢来挑战吗？");
    }
    //完成后执行函数
    public void ShowComplete()
    {

        // grayH dims the stars not earned. Stars compare the remaining steps with limitStep. With
        // limitStep 6, 4 left keeps three stars (at least 3.6), 3 keeps two (at least 2.4), 2
        // keeps one (at least 1.2), and 1 greys all three.
        Color grayH = new Color(90f / 255f, 90f / 255f, 90f / 255f, 90f / 255f);
        UISprite star1 = GameObject.Find("star1").GetComponent<UISprite>();
        UISprite star2 = GameObject.Find("star2").GetComponent<UISprite>();
        UISprite star3 = GameObject.Find("star3").GetComponent<UISprite>();
        Debug.Log("ShowComPlete");
        AddPassTimes();
        completePanel.GetComponent<TweenAlpha>().PlayForward();
        //显示奖励界面
        UILabel label_Complete = GameObject.Find("Label_Complete").GetComponent<UILabel>();
        //星级计算
        if (remainStep >= limitStep * 0.6f)
        {
            Debug.Log("3Star");
        }
        else if (remainStep >= limitStep * 0.4f)
        {
            //第三颗星
            star3.color = grayH;
            Debug.Log("2Star");
        }
        else if (remainStep >= limitStep * 0.2f)
        {
            Debug.Log("1Star");
            star3.color = grayH;
            star2.color = grayH;
        }
        else
        {
            Debug.Log("NullStar");
            //零颗星
            star1.color = grayH;
            star2.color = grayH;
            star3.color = grayH;
        }
        //增加钻石
        //显示剩余步数钻石效果
        Debug.Log("is=Noelv");
        // Remaining steps become silver only when the highest unlocked level is nowLv + 1.
        // Finishing level 4 with 7 left while level 5 is the newest unlocked gives 7 silver;
        // otherwise the label shows x 0.
        if (Data.GetMaxUnlockLevel() == nowLv + 1)
        {
            Data.AddSilverNum(remainStep);
            label_Complete.text = "x " + remainStep;
            UpdateSilver();
        }
        else
        {
            label_Complete.text = "x " + 0;
        }
    }

}
