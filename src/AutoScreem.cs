/*
 * Scales the object's x axis once, in Awake, so that a layout built for startWidth by startHeight
 * follows the aspect ratio of the current screen.
 */
using UnityEngine;

public class AutoScreem : MonoBehaviour {

	//屏幕适配
    public float startWidth;
    public float startHeight;
    public float nowWidth;
    public float nowHight;
    public float offset;

    void Awake()
    {
        nowWidth = Screen.width;
        nowHight = Screen.height;
        // The offset is the ratio of the two aspects. A layout designed at 960x640 and shown at
        // 1280x640 gives 1 * 1.33, which widens x by a third.
        offset = (startHeight / nowHight) * (nowWidth / startWidth);
        Debug.Log(offset);
        transform.localScale = new Vector3(transform.localScale.x * offset, transform.localScale.y,1);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
	
}
