// Stand-in for the car-controller asset, which can't be had here: the fields that src/ reads, set by
// the host as the asset's physics would report them.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed; // km/h
    public float brakeInput;
    public bool canControl = true;
}

public class RCC_WheelCollider : MonoBehaviour
{
    public bool onDrift;
    public float wheelSlipAmountSideways;
}
