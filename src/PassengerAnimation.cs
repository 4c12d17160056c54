using UnityEngine;

/// <summary>
/// Walks a passenger through the vehicle's door to its seat, where it rides as the seat's child,
/// or from the seat back out through the door to a station spot.
/// </summary>
public class PassengerAnimation : MonoBehaviour
{
    public Transform EntryPoint;
    public Transform SittingPoint;
    public Transform StopPOint;
    public Animator ani;
    const float WalkSpeed = 2;
    Transform[] path = new Transform[0];
    int step;

    public void Move()
    {
        path = new Transform[] { EntryPoint, SittingPoint };
        step = 0;
    }
    public void MoveStation()
    {
        transform.parent = null;
        path = new Transform[] { EntryPoint, StopPOint };
        step = 0;
    }

    void Update()
    {
        if (step < path.Length)
        {
            transform.position = Vector3.MoveTowards(transform.position, path[step].position, WalkSpeed * Time.deltaTime);
            if (Vector3.Distance(transform.position, path[step].position) < 0.01f)
            {
                // Seated passengers ride with the vehicle.
                if (path[step] == SittingPoint)
                {
                    transform.parent = SittingPoint;
                }
                step++;
            }
        }
    }
}
