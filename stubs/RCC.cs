// Stand-in for Realistic Car Controller (vehicle physics, camera and mobile controls), which is not
// rebuilt here: each class keeps what the scripts give it.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
    public float TPSDistance, TPSHeight;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool engineRunning = true;
    public float engineTorque, brakeTorque;
}

public class RCC_MobileButtons : MonoBehaviour
{
    public int controlMode;
    public void ChangeController(int index) => controlMode = index;
}
