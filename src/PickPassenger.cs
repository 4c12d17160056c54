/*
 * Handles passenger pickup and drop-off for the vehicle it is attached to. Entering a PickPoint
 * trigger freezes the vehicle, picks the nearer door and walks one passenger in every two seconds.
 * Entering a FinishPoint trigger walks the same passengers out to their stop points. Each finished
 * phase decrements GameManager.Objectives and calls LevelCheck. The counters i and j and the
 * Passenger array are shared between the phases, so a drop-off relies on a pickup having run
 * first; Reset clears them afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class PickPassenger : MonoBehaviour
{
    public List<GameObject> Children;
    public PassengerAnimation[] Passenger;
    public FinishPoint[] Points;
    public Transform EntryPoint;
    public Transform EntryPoint2;
    public Transform[] SittingPoints;
    public int i, j;
    public int doorNum;
    float dist;
    float dist2;
    bool trigger;
    public bool Helicopter;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("PickPoint"))
        {
            // Disabling the trigger collider stops the same point from firing again.
            col.GetComponent<BoxCollider>().enabled = false;
            print("enter");
            col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
            // A kinematic body stops physics from moving the vehicle while passengers board.
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            Passenger = col.transform.GetComponentsInChildren<PassengerAnimation>();
            // i is 0 here after Reset, so Children[0] is the first passenger, used for the door
            // choice.
            Children.Add(Passenger[i].gameObject);
            dist = Vector3.Distance(EntryPoint.position, Children[0].transform.position);
            dist2 = Vector3.Distance(EntryPoint2.position, Children[0].transform.position);
            // The door whose entry point is closer to that passenger wins. A larger dist means
            // EntryPoint2 is nearer.
            if (dist > dist2)
            {
                doorNum = 2;
            }
            else
            {
                doorNum = 1;
            }
            // Calls begin at once and repeat every 2 s. Four passengers board at 0, 2, 4 and 6 s.
            InvokeRepeating("Passengers", 0, 2);
        }
        if (col.gameObject.CompareTag("FinishPoint"))
        {
            col.GetComponent<BoxCollider>().enabled = false;
            print("enter");
            col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            Points = col.transform.GetComponentsInChildren<FinishPoint>();
            InvokeRepeating("Station", 0, 2);
        }
    }
    public void Passengers()
    {
        if (doorNum == 1)
        {
            Passenger[i].EntryPoint = EntryPoint;
        }
        else if (doorNum == 2)
        {
            Passenger[i].EntryPoint = EntryPoint2;
        }
        // SittingPoints must hold at least as many entries as there are passengers.
        Passenger[i].SittingPoint = SittingPoints[i];
        Passenger[i].Move();
        Passenger[i].ani.SetTrigger("Walk");
        i++;
        if (i == Passenger.Length)
        {
            // CancelInvoke stops every pending invoke on this component, ending the repetition.
            CancelInvoke();
            GameManager.Instance.Objectives--;
            GameManager.Instance.LevelCheck();
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
        }
    }
    public void Station()
    {
        // Uses the Passenger array found at pickup, so Points needs at least that many entries.
        Passenger[j].StopPOint = Points[j].transform;
        Passenger[j].MoveStation();
        Passenger[j].ani.SetTrigger("Walk");
        j++;
        if (j == Passenger.Length)
        {
            CancelInvoke();
            GameManager.Instance.Objectives--;
            GameManager.Instance.LevelCheck();
            // After 2 s the counters reset so the next pickup starts from index 0.
            Invoke("Reset", 2);

        }
    }
    public void Reset()
    {
        Children.Clear();
        i = 0;
        j = 0;
        doorNum = 0;
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
    }
}
