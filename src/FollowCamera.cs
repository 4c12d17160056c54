/*
 * Drives a chase camera that follows a target vehicle and widens its field of view with speed.
 * Start caches the target's transform and rigidbody and collects the fixed views. LateUpdate
 * either orbits behind the target or holds one of those views. CameraSwitch moves through the
 * modes, and each chase frame calls AdjustLineOfSight to shorten the boom when something blocks
 * it.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    public GameObject Target;
    Transform target;
    public Transform[] cameraSwitchView;
    public GameObject[] Views;
    public float smooth = 0.3f;
    float yVelocity;
    float xVelocity;
    public float distance = 5.0f;        
    public float height = 1.0f;
    public float Angle = 20;
    public LayerMask lineOfSightMask = 0;
    /// <summary>
    /// Camera mode: 0 is the chase view, and 1 to cameraSwitchView.Length select
    /// cameraSwitchView[Switch - 1].
    /// </summary>
    int Switch;
    Rigidbody rb;
    float Speed;
    void Start()
    {
      
        target = Target.GetComponent<Transform>();
       rb= Target.GetComponent<Rigidbody>();
        // Needs at least three objects tagged CamView and a cameraSwitchView array of at least
        // three slots, or the loop below goes out of range.
        Views = GameObject.FindGameObjectsWithTag("CamView");
        for (int i = 0; i < 3; i++)
        {

            cameraSwitchView[i] = Views[i].transform;
        }
    }

    void LateUpdate() {
        // Converts metres per second to km/h; for example, 25 m/s gives 90 km/h.
        Speed = rb.velocity.magnitude * 3.6f;
        // The field of view grows one degree per 10 km/h above 60. At 100 km/h it is 70, and it
        // reaches the cap of 90 at 300 km/h.
        GetComponent<Camera>().fieldOfView = Mathf.Clamp((Speed/10) + 60, 60, 90);
        if (Switch == 0)
        {
            float yAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);
            float xAngle = Mathf.SmoothDampAngle(transform.eulerAngles.x, target.eulerAngles.x + Angle, ref xVelocity, smooth);
            // Only the yaw is smoothed. Pitch is fixed to Angle and roll to 0, so the camera never
            // tilts with the car.
            transform.eulerAngles = new Vector3(Angle, yAngle, 0);
           Vector3 direction = transform.rotation * -Vector3.forward;
            // Measured from a pivot raised by height above the target, pointing back along the
            // camera's reverse forward axis.
            float adjustedDistance = AdjustLineOfSight(target.position + new Vector3(0, height, 0), direction);
            transform.position = target.position + new Vector3(0, height, 0) + (direction * adjustedDistance);
        }
        else
        {
           transform.position = cameraSwitchView[Switch -1].position;
           // With a factor of deltaTime*5, each frame covers about a twelfth of the remaining
           // rotation at 60 fps.
           transform.rotation = Quaternion.Lerp(transform.rotation, cameraSwitchView[Switch - 1].rotation, Time.deltaTime*5);
        }
    }

    public void CameraSwitch() {
        Switch++;
        // With three views, Switch cycles 0, 1, 2, 3 and then wraps back to 0.
        if (Switch > cameraSwitchView.Length)
        {
            Switch = 0;
        }

    }

    float AdjustLineOfSight(Vector3 target, Vector3 direction)
    {
        RaycastHit hit;

        // If the ray hits geometry on the masked layers, the camera sits at the hit point, in
        // front of the obstacle. With the default mask of 0 no layer is tested, so the full
        // distance is always used.
        if (Physics.Raycast(target, direction, out hit, distance, lineOfSightMask.value))
            return hit.distance;
        else
            return distance;
    }
}
