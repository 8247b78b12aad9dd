/*
 * Hides the start panel the first time the car's speed goes above 10. It shows the game-over panel
 * on request and sets canControl to false on the car; FinishBehaviour reads isGameOver.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasBehaviour : MonoBehaviour {


    public RCC_CarControllerV3 carController;
    public bool isGameBegin = true;
    public bool isGameOver = false;
    public GameObject gameBeginPanel;
    public GameObject gameOverPanel;
    private Vector3 startPos;

    // Use this for initialization
    void Start () {
        isGameBegin = true;
    }
	
	// Update is called once per frame
	void Update () {
	// Because isGameBegin turns false on the first pass, the panel is hidden only once, even if
	// the speed drops and rises again.
	if(carController.speed > 10f && isGameBegin)
        {
            isGameBegin = false;
            GameBeginPanel_hide();
        }
	}

    void GameBeginPanel_hide()
    {
        gameBeginPanel.SetActive(false);
    }

    public void GameOverPanel_show()
    {
        isGameOver = true;
        gameOverPanel.SetActive(true);
        carController.canControl = false;
    }
}
