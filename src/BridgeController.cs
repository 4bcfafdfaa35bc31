/*
 * A bridge piece that flips 180 degrees about a hinge to switch between open and closed, showing
 * borderCube only while closed and playing a sound for each change. Start reads the object's tag
 * to pick the first state and turns open bridges over at once. Afterwards the only way to change
 * state is the Trigger coroutine, which in this document is reached by name through SendMessage
 * from CrossOrgan and CycleOrgan with the mode "All", "Open" or "Close".
 */
using UnityEngine;
using System.Collections;

public class BridgeController : MonoBehaviour {
    public GameObject bridgeAnchor,centralAnchor,borderCube;
    public AudioClip EF_open,EF_close,EF_miss;
    /// <summary>
    /// Axis from centralAnchor to bridgeAnchor, measured once in Start; turning about it, or its
    /// negation, swings the bridge over the hinge.
    /// </summary>
    private Vector3 defaultDirection;
    private OnState bridgeState;

    // Use this for initialization
    void Start()
    {
        defaultDirection = bridgeAnchor.transform.position - centralAnchor.transform.position;
        if (tag == "Open")
        {
            bridgeState = OnState.Open;
            borderCube.SetActive(false);
            // Open-tagged bridges start turned 180 degrees about the negated axis, the same turn
            // Trigger makes when opening.
            transform.RotateAround(bridgeAnchor.transform.position, defaultDirection * -1, 180);
        }
        else if (tag == "Close")
        {
            bridgeState = OnState.Close;
            borderCube.SetActive(true);
        }
    }

    IEnumerator Trigger(string mode)
    {
        // Vector3.right is kept only when the state is neither Open nor Close; in "All" mode the
        // loop below still turns about it.
        Vector3 axis = Vector3.right;
        if (mode == "All")
        {
            if (bridgeState == OnState.Open)
            {
                EffectMusicController.Instance.Play(EF_close);
                borderCube.SetActive(true);
                axis = defaultDirection;
                // The state flips before the animation runs, so a Trigger that arrives mid-swing
                // already sees the new state.
                bridgeState = OnState.Close;
            }
            else if (bridgeState == OnState.Close)
            {
                EffectMusicController.Instance.Play(EF_open);
                borderCube.SetActive(false);
                axis = defaultDirection * -1;
                bridgeState = OnState.Open;
            }
            // 180 * 0.1f is 18 passes of 10 degrees, 180 in all, each after waiting at least 0.01
            // seconds.
            for (int k = 0; k < (180 * 0.1f); k++)
            {
                yield return new WaitForSeconds(0.01f);
                transform.RotateAround(bridgeAnchor.transform.position, axis, 10);
            }
        }
        else if (mode == "Open")
        {
            if (bridgeState == OnState.Close)
            {
                EffectMusicController.Instance.Play(EF_open);
                borderCube.SetActive(false);
                axis = defaultDirection * -1;
                bridgeState = OnState.Open;
                for (int k = 0; k < (180 * 0.1f); k++)
                {
                    yield return new WaitForSeconds(0.01f);
                    transform.RotateAround(bridgeAnchor.transform.position, axis, 10);
                }
            }
            else if (bridgeState == OnState.Open)
            {
                // A request for the state the bridge already has plays EF_miss and does two
                // 180-degree turns, a full 360, so the bridge spins and ends where it began, with
                // state and borderCube unchanged.
                EffectMusicController.Instance.Play(EF_miss);
                axis = defaultDirection * -1;
                for (int f = 0; f < 2; f++)
                {
                    yield return new WaitForSeconds(0.01f);
                    transform.RotateAround(bridgeAnchor.transform.position, axis, 180);
                }
            }
        }
        else if (mode == "Close")
        {
            if (bridgeState == OnState.Open)
            {
                EffectMusicController.Instance.Play(EF_close);
                borderCube.SetActive(true);
                axis = defaultDirection;
                bridgeState = OnState.Close;
                for (int k = 0; k < (180 * 0.1f); k++)
                {
                    yield return new WaitForSeconds(0.01f);
                    transform.RotateAround(bridgeAnchor.transform.position, axis, 10);
                }
            }
            else if (bridgeState == OnState.Close)
            {
                EffectMusicController.Instance.Play(EF_miss);
                axis = defaultDirection * -1;
                for (int f = 0; f < 2; f++)
                {
                    yield return new WaitForSeconds(0.01f);
                    transform.RotateAround(bridgeAnchor.transform.position, axis, 180);
                }
            }
        }
    }
}
