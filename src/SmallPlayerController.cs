/*
 * Moves one small cube after the big block splits. Once isBeControlled is set, held keys roll it
 * 90° over an edge, and the anchors are recomputed from its own centre after each roll. When it
 * rolls into the other small cube, OnTriggerEnter works out where the rejoined block should sit
 * from the last roll direction and sends Player RecoveryState, then RecoveryPosition. Touching a
 * Border Cube makes it fall, and below y = -6 scene 0 loads.
 */
using UnityEngine;
using System.Collections;

public class SmallPlayerController : MonoBehaviour {
    
	//保存left,right,forward,back轴的位置
	private float onceTimeLimit;
    private Vector3 leftAnchor;
    private Vector3 rightAnchor;
    private Vector3 forwardAnchor;
    private Vector3 backAnchor;
    //性保存最后一次按下按键后连续转动的轴
    private Vector3 lastDirection;
    //保存旋转后的主对象的位置和姿态
	private Vector3 playerPosition;
	/// <summary>
	/// Position at the start of the latest Update, used to tell the moving cube from the one at
	/// rest.
	/// </summary>
	private Vector3 lastPosition;
	/// <summary>
	/// Input is ignored while this is false. BallOrganController sets it after 0.3 s, and
	/// Controller flips it.
	/// </summary>
	private bool isBeControlled;
    public GameObject Player;
    private State playerState;
    private bool isDeath;
    // True from the start of a roll to its end; no other roll starts meanwhile.
    private bool isRolling;

	// Use this for initialization
	void Start () {
		//初始化或者调用对象方法
        onceTimeLimit = 0.25f;
        GetAnchor();
        
		isBeControlled = false;
		isDeath = false;
	}
	
	// Switching the object off stops a roll midway; the next roll must still be able to start.
	void OnDisable () {
		isRolling = false;
	}

	// Update is called once per frame
	void Update () {
		// Recorded before any roll step this frame.
		lastPosition = transform.position;
		//在时间限制内
		onceTimeLimit -= Time.deltaTime;
		if(isDeath)
		{
			if(transform.position.y < -6)
			{
				Application.LoadLevel(0);
			}
		}
        // Same 0.25 s repeat gate as the big block, but without a startup wait.
        if (onceTimeLimit < 0&&isBeControlled&&!isDeath&&!isRolling)
        {

            if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            {
                onceTimeLimit = 0.25f;
                StartCoroutine("Run", "R");
            }
            else if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
            {
                onceTimeLimit = 0.25f;
                StartCoroutine("Run", "L");
            }
            else if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
            {
                onceTimeLimit = 0.25f;
                StartCoroutine("Run", "F");
            }
            else if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
            {
                onceTimeLimit = 0.25f;
                StartCoroutine("Run", "B");
            }
        }
    }

    IEnumerator Run(string direction)
    {
		isRolling = true;
		//设置方块转动方向
        Vector3 axis = Vector3.right;
        Vector3 pivot = rightAnchor;
        if (direction == "R")
        {
            axis = Vector3.right;
            pivot = rightAnchor;
            
            
            // lastDirection keeps the last roll direction for the merge in OnTriggerEnter.
            lastDirection = Vector3.right;
        }
        else if (direction == "L")
        {
            axis = Vector3.left;
            pivot = leftAnchor;
            
            lastDirection=Vector3.left;
        }
        else if (direction == "F")
        {
            axis = Vector3.forward;
            pivot = forwardAnchor;
            
            lastDirection = Vector3.forward;
        }
        else if (direction == "B")
        {
            axis = Vector3.back;
            pivot = backAnchor;
            
            lastDirection = Vector3.back;
        }
       
        // GetAnchor runs only after the nine steps, so during the roll the anchors still describe
        // the starting position. The merge in OnTriggerEnter relies on that.
        for (int i = 0; i < 9; i++)
        {
            yield return new WaitForSeconds(0.01f);
            this.transform.RotateAround(pivot, axis, 10);
        }
		GetAnchor();
		isRolling = false;
    }
   
    void GetAnchor()
    {
        //获取方块的选择坐标
        leftAnchor = transform.position + new Vector3(0, -0.5f, -0.5f);
        // Edges of a unit cube: 0.5 below and 0.5 to each side. Example: centre (0,0.5,0) gives
        // rightAnchor (0,0,0.5).
        rightAnchor = transform.position + new Vector3(0, -0.5f, 0.5f);
        forwardAnchor = transform.position + new Vector3(-0.5f, -0.5f, 0);
        backAnchor = transform.position + new Vector3(0.5f, -0.5f, 0);
    }

    /// <summary>
    /// Each call flips isBeControlled.
    /// </summary>
    void Controller()
    {
		//主方块转化成小玩家转换的触发事件以及触发事件后的设置
        if (isBeControlled)
        {
            
            isBeControlled = false;
        }
        else if (!isBeControlled)
        {
            
            isBeControlled = true;
        }
    }

    /// <summary>
    /// Hides the big block's mesh while the small cubes are in play; control starts 0.3 s later.
    /// </summary>
    void BallOrganController()
    {
		//大方块转化为小方块后的参数设置
        Player.GetComponent<MeshRenderer>().enabled=false;
        StartCoroutine("StartIsBeControlled");
    }

    IEnumerator StartIsBeControlled()
    {
		//设置同态时间，方便玩家对于玩家的合并判定
        yield return new WaitForSeconds(0.3f);
        isBeControlled = true;
    }
    void OnTriggerEnter(Collider other)
    {
		//碰撞检测
        if (other.tag == "Small Player")
        {
            // The merged centre sits 0.525 above the edge being rolled over. Example: a cube at
            // (0,0.5,0) rolling R gives (0,0.525,0.5), lying along z (Heng), between it and a cube
            // at z = 1.
            if (lastDirection == Vector3.right)
            {
                playerPosition = rightAnchor + new Vector3(0, 0.525f, 0);
                playerState = State.Heng;
            }
            else if (lastDirection == Vector3.left)
            {
                playerPosition = leftAnchor + new Vector3(0, 0.525f, 0);
                playerState = State.Heng;
            }
            else if (lastDirection == Vector3.forward)
            {
                playerPosition = forwardAnchor + new Vector3(0, 0.525f, 0);
                playerState = State.Shu;
            }
            else if (lastDirection == Vector3.back)
            {
                playerPosition = backAnchor + new Vector3(0, 0.525f, 0);
                playerState = State.Shu;
            }
			// Only a cube that moved since its last Update sends the messages, so the cube at rest
			// does not send a second, different merge.
			if(transform.position-lastPosition!=Vector3.zero){
				Player.GetComponent<MeshRenderer>().enabled=true;
				// RecoveryState goes first because RecoveryPosition reads the pose it sets.
				Player.SendMessage("RecoveryState",playerState);
				Player.SendMessage("RecoveryPosition",playerPosition);
			}

        }
        if(other.tag=="Border Cube")
        {
            print("bian jie die");
            
            // The collider turns solid and gravity turns on so the cube falls; isDeath stops
            // further input.
            GetComponent<SphereCollider>().isTrigger=false;
            isDeath = true;
            GetComponent<Rigidbody>().useGravity=true;
        }
    }
}
