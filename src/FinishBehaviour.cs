/*
 * Ends the race when an object named "Collider(Clone)" enters this trigger, showing the game-over
 * panel through CanvasBehaviour and hiding the total-score object; from then on, holding the left
 * mouse button reloads the track_1 scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FinishBehaviour : MonoBehaviour {


    public CanvasBehaviour canvasBehaviour;
    public GameObject scoreTextTotal;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(canvasBehaviour.isGameOver && Input.GetMouseButton(0))
        {
            SceneManager.LoadScene("track_1");
        }
	}


    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Collider(Clone)")
        {
            Finish();
        }
    }

    private void Finish()
    {
        canvasBehaviour.GameOverPanel_show();
        scoreTextTotal.SetActive(false);
    }
}
