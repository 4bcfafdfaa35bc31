/*
 * A floor switch like CrossOrgan: Start maps the tag to a fixed mode, and when the player enters,
 * "All", "Open" or "Close" is sent to every object in bridgeCube. Unlike CrossOrgan, it does not
 * check MainController.playerState1.
 */
using UnityEngine;

public class CycleOrgan : MonoBehaviour {
    public GameObject[] bridgeCube;
    private OnState cycleOrganState;

    // Use this for initialization
    void Start()
    {
        // An untagged object matches no branch and keeps whatever default cycleOrganState has.
        if (tag == "Open")
            cycleOrganState = OnState.OpenOnly;
        else if (tag == "Close")
            cycleOrganState = OnState.CloseOnly;
        else if (tag == "All")
            cycleOrganState = OnState.All;
    }

    void OnTriggerEnter(Collider other)
    {
        // Only the Player tag is tested, so the switch fires in any player state.
        if (other.tag == "Player" && cycleOrganState == OnState.All)
        {
            for (int q = 0; q < bridgeCube.Length; q++)
            {
                bridgeCube[q].SendMessage("Trigger", "All");
            }
        }
        else if (other.tag == "Player" && cycleOrganState == OnState.OpenOnly)
        {
            for (int q = 0; q < bridgeCube.Length; q++)
            {
                bridgeCube[q].SendMessage("Trigger", "Open");
            }
        }
        else if (other.tag == "Player" && cycleOrganState == OnState.CloseOnly)
        {
            for (int q = 0; q < bridgeCube.Length; q++)
            {
                bridgeCube[q].SendMessage("Trigger", "Close");
            }
        }
    }
}
