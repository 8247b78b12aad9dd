using UnityEngine;

public class CarColliderBehaviour : MonoBehaviour {

    public WheelCollidersBehaviour wheelColliderBehaviour;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Any collision wipes the current drift's points.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        wheelColliderBehaviour.ScoreCurrentReset();
    }
}
