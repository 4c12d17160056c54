// Stand-in for the car-controller plug-in: no driving here, only the steering choice the settings set.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool useAccelerometerForSteer;
}
