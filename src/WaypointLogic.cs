using UnityEngine;

/// <summary>
/// Sits on each waypoint of an AI car's route and tells the car how to drive toward it.
/// </summary>
public class WaypointLogic : MonoBehaviour {
    // Throttle while heading here; a negative value brakes with its magnitude.
    public float carAcceleration = 1f;
}
