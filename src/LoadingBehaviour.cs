using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingBehaviour : MonoBehaviour {



    // Use this for initialization
    void Start () {
        // Moves straight on to the track as soon as this scene starts.
        SceneManager.LoadScene("track_1");
	}

}
