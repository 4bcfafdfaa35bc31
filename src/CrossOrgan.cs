/*
 * A floor switch that, when the player enters its trigger while MainController.playerState1 is
 * State.Li, sends Trigger to every object in bridgeCube. The tag read in Start fixes the mode for
 * good: "Open" sends "Open", "Close" sends "Close" and "All" sends "All". In this document the
 * receiver is BridgeController.Trigger.
 */
using UnityEngine;

public class CrossOrgan : MonoBehaviour {
    //Bridge cube
    public GameObject[] bridgeCube;
    /// <summary>
    /// Set only in Start; with any other tag, none of the modes below are assigned.
    /// </summary>
    private OnState crossOrganState;

    // Use this for initialization
    void Start()
    {
        if (tag == "Open")
        {
            crossOrganState = OnState.OpenOnly;
        }
        else if (tag == "Close")
        {
            crossOrganState = OnState.CloseOnly;
        }
        else if (tag == "All")
        {
            crossOrganState = OnState.All;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // All three branches need the Player tag and State.Li; in any other player state, entering
        // does nothing.
        if (other.tag == "Player"&&crossOrganState==OnState.All&&MainController.playerState1==State.Li)
        {
            for (int q = 0; q < bridgeCube.Length; q++)
            {
                // Each bridge gets the same mode, so an "All" switch flips bridges that are open
                // and closed together, each to its own opposite.
                bridgeCube[q].SendMessage("Trigger", "All");
            }
        }
        else if (other.tag == "Player" && crossOrganState == OnState.OpenOnly&&MainController.playerState1==State.Li)
        {
            for (int q = 0; q < bridgeCube.Length; q++)
            {
                bridgeCube[q].SendMessage("Trigger", "Open");
            }
        }
        else if (other.tag == "Player" && crossOrganState == OnState.CloseOnly&&MainController.playerState1==State.Li)
        {
            for (int q = 0; q < bridgeCube.Length; q++)
            {
                bridgeCube[q].SendMessage("Trigger", "Close");
            }
        }
    }
}
