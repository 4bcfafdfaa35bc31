/*
 * The level goal. Its first child bobs up and down without end, and when the player arrives in
 * State.Li with no tip showing, it sends Goal to the player and plays an end animation. The
 * animation is timed in one coroutine. An iTween ValueTo feeds OnUpdate, which sets speed, and
 * Update turns the cube by that speed every frame.
 */
using UnityEngine;
using System.Collections;

public class GoalCube : MonoBehaviour {

	// Use this for initialization
    float speed;
    public AudioClip missionComplete;
	void Start () {
        // Needs at least one child; the child moves 0.2 down over 2 seconds and ping-pongs back.
        iTween.MoveAdd(transform.GetChild(0).gameObject, iTween.Hash("name", "start", "y", -0.2f, "time", 2f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutSine));
	}

    //when player is arrive goal call IEOverTween
    void OnTriggerEnter(Collider other)
    {
        // Entries are ignored while TipController is showing a tip.
        if(!TipController.instance.isShowTip)
        if (other.tag == "Player" && MainController.playerState1 == State.Li)
        {
            other.SendMessage("Goal");
            StartCoroutine(IEOverTween());
        }
    }

    //Game over effect
    IEnumerator IEOverTween()
    {
        iTween.MoveAdd(gameObject, iTween.Hash("y", 2f, "time", 3f, "easetype", iTween.EaseType.easeInOutCubic));
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.2f,1.2f,1.2f), "delay",1.5f, "time", 2, "easetype", iTween.EaseType.easeInOutCubic));
        // Timeline from entry: rise of 2 over 3 seconds; scale to 1.2 from 1.5 seconds; sound at 1
        // second; spin ramp from 0 to 5 from 2 seconds over 1.5 seconds; endless pulse to scale 1
        // from 3 seconds.
        yield return new WaitForSeconds(1);
		EffectMusicController.Instance.Play(missionComplete);
        yield return new WaitForSeconds(1);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 5, "time", 1.5f, "onupdate", "OnUpdate"));
        yield return new WaitForSeconds(1);
        iTween.ScaleTo(gameObject, iTween.Hash("scale",Vector3.one ,"time", 2f, "easetype", iTween.EaseType.easeInOutCubic,"looptype", iTween.LoopType.pingPong));
    }

	// Update is called once per frame
	void Update () {
        // speed is in degrees per frame, so the spin rate depends on frame rate; it stays 0 until
        // the ValueTo starts.
        transform.Rotate(Vector3.up * speed);
    }

    void OnUpdate(float value)
    {
        speed = value;
    }
}
