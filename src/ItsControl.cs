using UnityEngine;

/// <summary>
/// Only holds a Sponer reference. Nothing runs per frame.
/// </summary>
public class ItsControl : MonoBehaviour
{
    public GameObject Sponer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }
}
