using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuBehaviour : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Any held or pressed left button leaves for the loading scene.
		if(Input.GetMouseButton(0))
        {
            SceneManager.LoadScene("loading");
        }
	}
}
