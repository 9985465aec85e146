// Stand-in for the Realistic Car Controller package (the RCC_* classes): the members the game sets
// or calls, kept as plain values. Nothing drives, steers or renders here.
using UnityEngine;

public class RCC_Camera : MonoBehaviour { }

public class RCC_MobileButtons : MonoBehaviour
{
    // The controller in use: 0 buttons, 1 tilt, 2 steering wheel; -1 until one is chosen.
    public int controller = -1;

    public void ChangeController(int index) => controller = index;
}

public class RCC_WheelCollider : MonoBehaviour
{
    public Transform wheelModel;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public Transform FrontRightWheelTransform, FrontLeftWheelTransform, RearRightWheelTransform, RearLeftWheelTransform;
}
