/*
 * Rolls a 1×1×2 block across a grid from keyboard keys or on-screen buttons, and handles falling
 * off, hitting special cubes and reaching the goal. Each move runs the Run coroutine: Anchor1
 * first sets the static pose playerState1, then the block turns 90° in nine 10° steps about one of
 * four edge anchors, and finally Anchor sets playerState and re-places the anchors for the new
 * pose. Keyboard polling in Update and the four button methods share one gate made of isRolling,
 * isEnd and the 0.25 s onceTimeLimit. After the block splits, RecoveryState and then
 * RecoveryPosition, sent by message from the small cubes, rebuild it.
 */
using UnityEngine;
using System.Collections;

public class MainController : MonoBehaviour {
	//保存玩家当前的姿态类型
	private State playerState;
	/// <summary>
	/// Pose the current roll is heading into. Anchor1 sets it before any rotation, so the landing
	/// sound and the Cube1 check in OnTriggerEnter already see the pose the block will end in.
	/// </summary>
	public static State playerState1;
    //保存左右前后中心轴的位置
	public GameObject leftAnchor;
	public GameObject rightAnchor;
	public GameObject forwardAnchor;
	public GameObject backAnchor;
    public GameObject centralAnchor;
    //保存点击动作的有效时间
    private float onceTimeLimit;
	/// <summary>
	/// Seconds since Start. Keyboard moves wait until it passes 1 s; the button methods do not
	/// check it.
	/// </summary>
	private float timer;
	// True from the start of a roll to its end; no other move starts meanwhile.
	private bool isRolling;
	/// <summary>
	/// Makes the game-over step in Update run once per death instead of every frame.
	/// </summary>
	private  bool isLoad;
	//判断玩家是否已死
	private bool isDeath;
    /// <summary>
    /// Static flag that blocks every move. Goal and death set it, and RecoveryPosition clears it.
    /// </summary>
    public static bool isEnd;
	public AudioClip EF_li;
	public AudioClip EF_hengshu;
	public AudioClip EF_goal;
	public AudioClip EF_Die;
    // Use this for initialization
    void Start () {
		// The block starts standing (Li), with both pose fields matching and the anchors placed
		// for that pose.
		playerState = State.Li;
		playerState1 = State.Li;
        GetAnchorPosition(State.Li);
        onceTimeLimit = 0.25f;
        isEnd = false;
		isDeath = false;
		isLoad = false;
		timer = 0;
    }

    // Switching the object off stops a roll midway; the next roll must still be able to start.
    void OnDisable () {
    	isRolling = false;
    }

    // Update is called once per frame
    void Update ()
    {
		timer += Time.deltaTime;
		// Below y = -300 the fall is halted by turning gravity off and zeroing the velocity, so a
		// lost block stops there.
		if (transform.position.y < -300) {
			rigidbody.useGravity = false;
			rigidbody.velocity = Vector3.zero;
		}

		if (isDeath) {
			// After a death, once the block has dropped below y = -6, the buttons are disabled and
			// the game-over panel fades in.
			if(transform.position.y < -6 && !isLoad) {
				isLoad = true;
				ButtonController.instance.SetBTActive(false) ;
				Debug.Log("ISHereOver?");
				TipController.instance.overPanelAlpha.PlayForward();
			}
			
		}

		//设置用户玩前的时间间隔限制
        onceTimeLimit -= Time.deltaTime;
        // Holding a key repeats a move every 0.25 s, or once the roll ends if that is later; the
        // roll itself is 9 waits of 0.01 s, each lasting at least one frame.
        if (onceTimeLimit < 0 && !isEnd && timer > 1 && !isRolling)
        {
            // Keys are tested in the order right, left, forward, back, so holding two keys moves
            // only toward the first match.
            if (Input.GetKey(KeyCode.D)||Input.GetKey(KeyCode.RightArrow))
            {
                onceTimeLimit = 0.25f;
                StartCoroutine("Run", "R");
            }
            else if (Input.GetKey(KeyCode.A)||Input.GetKey(KeyCode.LeftArrow))
            {
                onceTimeLimit = 0.25f;
                StartCoroutine("Run", "L");
            }
            else if (Input.GetKey(KeyCode.W)||Input.GetKey(KeyCode.UpArrow))
            {
                onceTimeLimit = 0.25f;
                StartCoroutine("Run", "F");
            }
            else if (Input.GetKey(KeyCode.S)||Input.GetKey(KeyCode.DownArrow))
            {
                onceTimeLimit = 0.25f;
                StartCoroutine("Run", "B");
            }
        }
    }

    IEnumerator Run(string direction)
    {
		// Set before the first wait, so neither Update nor a button can start a second roll while
		// this one runs.
		isRolling = true;
		Vibration.Vibrate( 9 );

        // An unknown direction keeps this right-axis default, while Anchor1 and Anchor leave the
        // pose unchanged for it.
        Vector3 axis = Vector3.right;
        GameObject pivot = rightAnchor;
        if (direction == "R")
        {
            axis = Vector3.right;
            pivot = rightAnchor;
        }
        else if (direction == "L")
        {
            axis = Vector3.left;
            pivot = leftAnchor;
        }
        else if (direction == "F")
        {
            axis = Vector3.forward;
            pivot = forwardAnchor;
        }
        else if (direction == "B")
        {
            axis = Vector3.back;
            pivot = backAnchor;
        }
		// Runs before any rotation, so playerState1 already names the target pose while triggers
		// can fire mid-roll.
		Anchor1 (direction);
		// Nine turns of 10° make 90°, tipping the block over its pivot edge onto the neighbouring
		// face.
		for (int i = 0; i < 9; i++)
        {
            yield return new WaitForSeconds(0.01f);
            this.transform.RotateAround(pivot.transform.position, axis, 10);
        }
		// The sound depends on the pose the block lands in: standing (Li) plays EF_hengshu, lying
		// (Shu or Heng) plays EF_li. No sound plays once dead.
		if(!isDeath){
			//按下按键后，根据方向播放不同音效
			if(playerState1 == State.Li){
				EffectMusicController.Instance.Play(EF_hengshu);
			}
			else if(playerState1 == State.Shu || playerState1 == State.Heng){
				EffectMusicController.Instance.Play(EF_li);
			}
		}
        // Runs after the rotation, so the new anchors are measured from centralAnchor's position
        // at that moment. isRolling clears only afterwards.
        Anchor(direction);
        isRolling = false;
    }

    /// <summary>
    /// Pose table. Li with L/R becomes Heng (lying along z) and Li with F/B becomes Shu (along x).
    /// Shu with F/B and Heng with L/R stand up to Li. Shu with L/R and Heng with F/B keep their
    /// pose. Every branch re-places the anchors, even when the pose is unchanged, because the block
    /// has moved.
    /// </summary>
    void Anchor(string direction)
    {
        if (playerState == State.Li)
        {
			if(direction=="L"){
				GetAnchorPosition(State.Heng);
				playerState = State.Heng;
			}
			if(direction=="R"){
				GetAnchorPosition(State.Heng);
				playerState = State.Heng;
			}
			if(direction=="F"){
				GetAnchorPosition(State.Shu);
				playerState = State.Shu;
			}
			if(direction=="B"){
				GetAnchorPosition(State.Shu);
				playerState = State.Shu;
			}
        }
        else if (playerState == State.Shu)
        {
			if(direction=="L"){
				GetAnchorPosition(State.Shu);
				playerState = State.Shu;
			}
			if(direction=="R"){
				GetAnchorPosition(State.Shu);
				playerState = State.Shu;
			}
			if(direction=="F"){
				GetAnchorPosition(State.Li);
				playerState = State.Li;
			}
			if(direction=="B"){
				GetAnchorPosition(State.Li);
				playerState = State.Li;
			}
        }
        else if (playerState == State.Heng)
        {
			if(direction=="L"){
				GetAnchorPosition(State.Li);
				playerState = State.Li;
			}
			if(direction=="R"){
				GetAnchorPosition(State.Li);
				playerState = State.Li;
			}
			if(direction=="F"){
				GetAnchorPosition(State.Heng);
				playerState = State.Heng;
			}
			if(direction=="B"){
				GetAnchorPosition(State.Heng);
				playerState = State.Heng;
			}
        }
       
    }

	/// <summary>
	/// 判断并记录当前玩家姿态类型
	/// </summary>
	/// <param name="direction">R, L, F or B.</param>
	void Anchor1(string direction)
	{
		// Uses the same table as Anchor but changes only playerState1 and no anchors. The two
		// tables must stay identical, or sounds and Cube1 checks will disagree with the real pose.
		if (playerState1 == State.Li)
		{
			if(direction=="L"){
				playerState1 = State.Heng;
				
			}
			if(direction=="R"){
				playerState1 = State.Heng;
				
			}
			if(direction=="F"){
				playerState1 = State.Shu;
				
			}
			if(direction=="B"){
				playerState1 = State.Shu;
				
			}
		}
		else if (playerState1 == State.Shu)
		{
			if(direction=="L"){
				playerState1 = State.Shu;
				
			}
			if(direction=="R"){
				playerState1 = State.Shu;
				
			}
			if(direction=="F"){
				playerState1 = State.Li;
				
			}
			if(direction=="B"){
				playerState1 = State.Li;
				
			}
		}
		else if (playerState1 == State.Heng)
		{
			if(direction=="L"){
				playerState1 = State.Li;
				
			}
			if(direction=="R"){
				playerState1 = State.Li;
				
			}
			if(direction=="F"){
				playerState1 = State.Heng;
				
			}
			if(direction=="B"){
				playerState1 = State.Heng;
				
			}
		}
		
		
	}

    /// <summary>
    /// Standing (Li): edges are 1 below the centre and 0.5 to each side. Heng (lying along z): left
    /// and right edges are 1 away on z, forward and back 0.5 away on x, all 0.5 below. Shu is the
    /// same with x and z swapped. Example: Li with centralAnchor at (0,1,0) puts rightAnchor at
    /// (0,0,0.5).
    /// </summary>
    void GetAnchorPosition(State state)
    {
        if (state == State.Li)
        {
            leftAnchor.transform.position = centralAnchor.transform.position + new Vector3(0, -1, -0.5f);
            rightAnchor.transform.position = centralAnchor.transform.position + new Vector3(0, -1, 0.5f);
            forwardAnchor.transform.position = centralAnchor.transform.position + new Vector3(-0.5f, -1, 0);
            backAnchor.transform.position = centralAnchor.transform.position + new Vector3(0.5f, -1, 0);
        }
        else if (state == State.Heng)
        {
            leftAnchor.transform.position = centralAnchor.transform.position + new Vector3(0, -0.5f, -1);
            rightAnchor.transform.position = centralAnchor.transform.position + new Vector3(0, -0.5f, 1);
            forwardAnchor.transform.position = centralAnchor.transform.position + new Vector3(-0.5f, -0.5f, 0);
            backAnchor.transform.position = centralAnchor.transform.position + new Vector3(0.5f, -0.5f, 0);
        }
        else if(state==State.Shu)
        {
            leftAnchor.transform.position = centralAnchor.transform.position + new Vector3(0, -0.5f, -0.5f);
            rightAnchor.transform.position = centralAnchor.transform.position + new Vector3(0, -0.5f, 0.5f);
            forwardAnchor.transform.position = centralAnchor.transform.position + new Vector3(-1, -0.5f, 0);
            backAnchor.transform.position = centralAnchor.transform.position + new Vector3(1, -0.5f, 0);
        }
    }

	void Goal() {
        // Nothing happens while a tip is showing.
        if (TipController.instance.isShowTip == false) { 
		// A remainStep of zero or more wins the level; a negative value only fades in the check
		// panel.
		if (TipController.instance.remainStep >= 0) {
            // The unlock happens before isEnd freezes input.
            LockEvent();
            isEnd = true;
			ButtonController.instance.SetBTActive(false) ;
			EffectMusicController.Instance.Play(EF_goal);
            print("goal!!!!!");
			// A trigger collider lets the block sink 10 units through the floor over 2 s with
			// iTween.
			GetComponent<BoxCollider>().isTrigger = true;
			iTween.MoveTo (gameObject, iTween.Hash ("time", 2f,
				"y", transform.position.y - 10,
				"easetype", iTween.EaseType.easeInOutQuad));
			// IEOver shows the completion screen 4 s after the goal.
			StartCoroutine (IEOver());
		} else {
			TipController.instance.checkPanelAlphwa.PlayForward();
		}
        }

    }
	
	IEnumerator IEOver(){
		yield return new WaitForSeconds (1);
		Debug.Log("播放声音");
		yield return new WaitForSeconds (3);
		Debug.Log("接入结算界面");
		TipController.instance.ShowComplete();
	}

    /// <summary>
    /// Loads scene "0" through the scene manager after a 1 s wait.
    /// </summary>
    IEnumerator NextLevel()
    {
        yield return new WaitForSeconds(1);
        SMGameEnvironment.Instance.SceneManager.LoadLevel("0");
    }


    void OnTriggerEnter(Collider other)
    {

        // Border death: the collider turns solid and gravity turns on so the block falls. Update
        // then handles game-over below y = -6.
        if (other.tag == "Border Cube"&&!isDeath)
        {
            EffectMusicController.Instance.Play(EF_Die);
            print("bian jie die");
			TipController.instance.overPanelAlpha.PlayForward();
            GetComponent<BoxCollider>().isTrigger = false;
            isEnd = true;
            isDeath = true;
            GetComponent<Rigidbody>().useGravity = true;
        }
        else if(other.tag == "Cube1"&&playerState1 == State.Li&&!isDeath) {
            EffectMusicController.Instance.Play(EF_Die);
            print("cheng se fang kuai die");
            other.gameObject.AddComponent<Rigidbody>();
            isEnd = true;
            isDeath = true;
            GetComponent<BoxCollider>().isTrigger = true;
            GetComponent<Rigidbody>().useGravity = true;
        }
    }


    /// <summary>
    /// Button form of the F roll, with the same gate as Update minus the 1 s startup wait. While a
    /// tip shows or tip.boxRolling is set, the step bookkeeping is skipped but the roll still
    /// starts. In undo mode AddStep(1) runs. Otherwise ChangeStep runs and UndoArray gets the
    /// opposite button (Down for Up).
    /// </summary>
    public void Up() {
        if (onceTimeLimit < 0 && !isEnd && !isRolling)
        {
            TipController tip = TipController.instance;
            if (!tip.isShowTip && !tip.boxRolling) {
                if (tip.isUndo)
                {
                    tip.AddStep(1);
                }
                else
                {
                    tip.ChangeStep();
                    TipController.instance.UndoArray.Add(Button.Down);
                }
            }
            
            onceTimeLimit = 0.25f;
            StartCoroutine("Run", "F");
            
			}
      
		}

    /// <summary>
    /// Same as Up, but rolls B and records Up.
    /// </summary>
    public void Down()
    {
        if (onceTimeLimit < 0 && !isEnd && !isRolling)
        {
            TipController tip = TipController.instance;
            if (!tip.isShowTip && !tip.boxRolling) {
                if (tip.isUndo)
                {
                    tip.AddStep(1);
                }
                else
                {
                    tip.ChangeStep();
                    TipController.instance.UndoArray.Add(Button.Up);
                }
            }
            
            onceTimeLimit = 0.25f;
            StartCoroutine("Run", "B");
        }
       

    }

    /// <summary>
    /// Same as Up, but rolls R and records Left.
    /// </summary>
    public void Right()
    {
        if (onceTimeLimit < 0 && !isEnd && !isRolling)
        {
            TipController tip = TipController.instance;
            if (!tip.isShowTip && !tip.boxRolling) {
                if (tip.isUndo)
                {
                    tip.AddStep(1);
                }
                else
                {
                    tip.ChangeStep();
                    TipController.instance.UndoArray.Add(Button.Left);
                }
            }
           
            onceTimeLimit = 0.25f;
            StartCoroutine("Run", "R");
        }



	}

    /// <summary>
    /// Same as Up, but rolls L and records Right.
    /// </summary>
    public void Left()
    {
        if (onceTimeLimit < 0 && !isEnd && !isRolling)
        {
            TipController tip = TipController.instance;
            if (!tip.isShowTip && !tip.boxRolling) {
                if (tip.isUndo)
                {
                    tip.AddStep(1);
                }
                else
                {
                    tip.ChangeStep();
                    TipController.instance.UndoArray.Add(Button.Right);
                }
            }
            
            onceTimeLimit = 0.25f;
            StartCoroutine("Run", "L");
        }



	}

    /// <summary>
    /// The small cubes merged: the block lies again, turned from standing (Heng along z, Shu along x).
    /// </summary>
    void RecoveryState(State s)
    {
        // Both pose fields are set so the next roll's Anchor1 and Anchor start from the same pose.
        playerState = s;
        playerState1 = s;
        // Heng gives Euler(90,0,0), Shu gives Euler(0,0,90), and Li leaves the rotation at zero.
        transform.rotation = Quaternion.Euler(s == State.Heng ? 90 : 0, 0, s == State.Shu ? 90 : 0);
    }

    /// <summary>
    /// The block's centre goes where the cubes met; it takes input again and the cubes are hidden.
    /// </summary>
    void RecoveryPosition(Vector3 p)
    {
        transform.position = p;
        // Reads playerState, so RecoveryState must be called first.
        GetAnchorPosition(playerState);
        isEnd = false;
        foreach (GameObject small in GameObject.FindGameObjectsWithTag("Small Player"))
            small.SetActive(false);
    }

    /// <summary>
    /// Unlocks one more level only when the current level equals the highest unlocked one, so
    /// replaying an earlier level unlocks nothing.
    /// </summary>
    void LockEvent() {
        if (TipController.instance.nowLv == Data.GetMaxUnlockLevel())
        {
            Data.AddUnlockLevel();
        }
    }
}
