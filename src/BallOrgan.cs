using UnityEngine;

public class BallOrgan : MonoBehaviour {
    public GameObject smallPlayer1, smallPlayer2;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only the player in the Li state counts here.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // if player equal Li
        if (other.tag == "Player" && MainController.playerState1 == State.Li)
        {
            smallPlayer1.SetActive(true);
            smallPlayer2.SetActive(true);
            smallPlayer1.GetComponent<MeshRenderer>().enabled = true;
            smallPlayer2.GetComponent<MeshRenderer>().enabled = true;
            // Both small players are shown, but only smallPlayer1 receives BallOrganController.
            smallPlayer1.SendMessage("BallOrganController");
            MainController.isEnd = true;
        }
    }
}
