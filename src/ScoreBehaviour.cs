/*
 * Mirrors the drift scores kept by WheelCollidersBehaviour into three UI texts each frame: the
 * current drift score while it is positive, a combo line when more than one drift is chained, and
 * the total. When the current score falls back to zero, the current and combo texts are cleared
 * one second later, and the total text is refreshed at that point.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreBehaviour : MonoBehaviour {

    public WheelCollidersBehaviour wheelCollidersBehaviour;
    public Text scoreTextCurrent;
    public Text scoreTextTotal;
    public Text scoreTextRatio;
    public int scoreTextCurrentInText;
    private bool scoreCurrentHiden;
    private int scoreCurrentPeak;
    private int scoreTotal;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// While the drift score is positive it is shown; scoreCurrentPeak keeps the highest value
		// seen.
		if(wheelCollidersBehaviour.scoreCurrent > 0)
        {
            scoreCurrentHiden = false;
            scoreTextCurrent.text = wheelCollidersBehaviour.scoreCurrent.ToString();
            scoreTextCurrentInText = wheelCollidersBehaviour.scoreCurrent;
            if(scoreTextCurrentInText > scoreCurrentPeak)
            {
                scoreCurrentPeak = scoreTextCurrentInText;
            }
            else
            {
                // Runs on any frame where the score did not pass the peak, and also refreshes the
                // total; the combo text cleared here is written again just below in the same frame
                // if driftCount is above 1.
                ScoreTextRatio_hide();
            }
           
            if(wheelCollidersBehaviour.driftCount > 1)
            {
                scoreTextRatio.text = "DRIFT COMBO X" + wheelCollidersBehaviour.driftCount.ToString();
            }
        }
        else if(scoreTextCurrent.text != string.Empty && !scoreCurrentHiden)
        {
            scoreCurrentHiden = true;
            scoreCurrentPeak = 0;
            // scoreCurrentHiden ensures this one-second hide is queued once per drop to zero, not
            // on every frame.
            Invoke("ScoreTextCurrent_hide", 1f);
        }
	}

    public void ScoreTextCurrent_hide()
    {
        scoreTextCurrent.text = string.Empty;
        scoreTextRatio.text = string.Empty;
        ScoreTotalText_set();
    }

    void ScoreTextRatio_hide()
    {
        scoreTextRatio.text = string.Empty;
        ScoreTotalText_set();
    }


    public void ScoreTotalText_set()
    {
        // The text changes only when the drift total exceeds this component's own scoreTotal
        // field.
        if (wheelCollidersBehaviour.scoreTotal > scoreTotal)
        {
            scoreTextTotal.text = wheelCollidersBehaviour.scoreTotal.ToString();
        }
    }
}
