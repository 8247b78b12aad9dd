/*
 * Detects drifts from the fourth wheel collider's slide flag and turns them into score. While that
 * wheel slides without braking, ScoreIncrement runs every 0.05 s and adds to scoreCurrent, and a
 * change of yaw direction between slides lets driftCount grow. When sliding stops, a stop check is
 * queued for 0.75 s, or run at once on braking or speed under 20. Once that check finds the wheel
 * no longer sliding, the current score is added to scoreTotal and the drift state is cleared.
 * ScoreBehaviour reads the public fields.
 */
using UnityEngine;

public class WheelCollidersBehaviour : MonoBehaviour {


    public Rigidbody carRigid;
    public RCC_CarControllerV3 carController;
    public RCC_WheelCollider[] WheelColliders;
    public ScoreBehaviour scoreBehaviour;
    private bool onDrift;
    private bool canStopScore = false;
    private bool stopQueued = false;
    private bool driftCounted = false;
    private float driftFrictionTreshhold = 1f;
    public float driftTimeStart = 0;
    public float driftTimeStop = 0;
    public float driftTimeDuration = 0;
    private bool canDriftCount = true;
    public int driftCount = 0;
    public int scoreRate = 0;
    public int scoreTotal;
    public int scoreCurrent;
    public float carRotateSide = 0;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(WheelColliders[3].onDrift && carController.brakeInput == 0f)
        {
            
            stopQueued = false;
            // Sliding again cancels a pending stop check, so short gaps keep one drift going.
            CancelInvoke("ScoreIncrementStop");
            if (!onDrift)
            {
                
                onDrift = true;
                driftTimeStart = Time.time;
                carRotateSide = carRigid.angularVelocity.y;


                InvokeRepeating("ScoreIncrement", 0f, 0.05f);
                
            }
            driftTimeDuration = Time.time - driftTimeStart;
            if (!driftCounted && canDriftCount)
            {
                canDriftCount = false;
                driftCount += 1;
                driftCounted = true;
            }
            
        }
        else if(onDrift)
        {
            // The yaw rate changed sign since the last frame, so the car swung the other way; this
            // lets the next slide add one to driftCount.
            if ((carRotateSide < 0f && carRigid.angularVelocity.y > 0f) || (carRotateSide > 0f && carRigid.angularVelocity.y < 0f))
            {
                if (!stopQueued)
                {
                    
                    canDriftCount = true;
                }
            }
            driftCounted = false;
            carRotateSide = carRigid.angularVelocity.y;
            if (carController.brakeInput != 0f || carController.speed < 20)
            {
                ScoreIncrementStop();
            }

            if (!stopQueued)
            {
                stopQueued = true;
                // This delayed stop check is queued once per gap; sliding again clears stopQueued.
                Invoke("ScoreIncrementStop", 0.75f);
            }
            // canStopScore is set by ScoreIncrementStop, either from the direct call above in this
            // frame or from the delayed call in a later one.
            if (canStopScore)
            {
                CancelInvoke("ScoreIncrement");
                CancelInvoke("ScoreIncrementStop");
                canDriftCount = true;
                driftTimeStop = Time.time;
                onDrift = false;
                if(driftCount > 0)
                {
                    scoreTotal += scoreCurrent;
                }
                driftCount = 0;     
                scoreCurrent = 0;
                scoreRate = 0;
                canStopScore = false;
            }
        }
	}

    public void ScoreIncrement()
    {
        // Integer division truncates each part: 4 s, speed 60 and slip 0.5 give (2 + 120 + 0) / 30
        // = 4, times driftCount 2 adds 8 per tick.
        scoreCurrent += ((int)(driftTimeDuration / 2) + (int)(carController.speed * 2) + (int)(WheelColliders[3].wheelSlipAmountSideways / 2))/30 * driftCount;
    }

    public void ScoreIncrementStop()
    {
        if (!WheelColliders[3].onDrift)
        {
            canStopScore = true;
        }
    }

    /// <summary>
    /// Called on collisions by CarColliderBehaviour; it drops the current drift without adding it
    /// to scoreTotal and clears the UI.
    /// </summary>
    public void ScoreCurrentReset()
    {
        canStopScore = false;
        CancelInvoke("ScoreIncrement");
        CancelInvoke("ScoreIncrementStop");
        canDriftCount = true;
        driftCounted = false;
        onDrift = false;
        scoreCurrent = 0;
        scoreRate = 0;
        driftCount = 0;
        scoreBehaviour.ScoreTextCurrent_hide();
    }
}
