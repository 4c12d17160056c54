using UnityEngine;

/// <summary>
/// Marks one spot of a station, where one passenger stops.
/// </summary>
public class FinishPoint : MonoBehaviour
{
}
