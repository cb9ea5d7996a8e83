/*
 * Drives an AI car around a loop of waypoints and swaps its mesh detail level by distance to the
 * player's car. Start gathers the WaypointLogic components, and for each detail level it gathers
 * six geometry objects. Each Update steers toward the current waypoint and writes steering, plus
 * that waypoint's throttle or brake, into carControl. It then picks a detail level. oldLod records
 * which level is shown, and ActivateLod checks it so objects are toggled only when the level
 * changes.
 */
using UnityEngine;

public class AICar_Script : MonoBehaviour {
    public GameObject waypointContainer;
    private WaypointLogic[] waypoints;
    private int currentWaypoint;
    private float inputSteer;
    private float inputTorque;
		
	
    public IRDSCarControllInput carControl;
    private Transform currentCarTransform;
    public float passPointDistance = 5f;
    /// <summary>
    /// Indexed as [level, part], with six parts per level.
    /// </summary>
    public GameObject[,] lodReference;
    public int lodLevels = 2;
    private float blockedTimer;
    private int oldLod = 1;

    private void Start() {
        GetWaypoints();
        if (lodLevels > 0) {
            // Every listed path must exist under this object for each level from 0 to lodLevels,
            // because Find returns null for a missing child and reading gameObject from null
            // throws.
            lodReference = new GameObject[lodLevels + 1, 6];
            for (int lod = 0; lod <= lodLevels; lod++) {

                lodReference[lod, 0] = this.transform.Find("geometry/sasiu_lod" + lod.ToString()).gameObject;
                lodReference[lod, 1] = this.transform.Find("geometry/ferestre_lod" + lod.ToString()).gameObject;
                lodReference[lod, 2] = this.transform.Find("geometry/roata_fata_stanga/fata_stanga_lod" + lod.ToString()).gameObject;
                lodReference[lod, 3] = this.transform.Find("geometry/roata_fata_dreapta/fata_dreapta_lod" + lod.ToString()).gameObject;
                lodReference[lod, 4] = this.transform.Find("geometry/roata_spate_dreapta/spate_dreapta_lod" + lod.ToString()).gameObject;
                lodReference[lod, 5] = this.transform.Find("geometry/roata_spate_stanga/spate_stanga_lod" + lod.ToString()).gameObject;
            }
        }

        // oldLod starts at 1, so this pair hides levels 1 and 2 and leaves only level 0 shown; each
        // call only runs when its level exists.
        if (lodLevels > 1) ActivateLod(2);
        if (lodLevels > 0) ActivateLod(0);

    }

    private void Update() {

        NavigateTowardsWaypoint();

        carControl.steerInput = inputSteer;
        // A negative waypoint value brakes with its magnitude; zero or above is throttle. The other
        // input is released.
        if (waypoints[currentWaypoint].carAcceleration < 0) {
            carControl.brakeInput = -1 * waypoints[currentWaypoint].carAcceleration;
            carControl.torqueInput = 0;
        }
        else {
            carControl.torqueInput = waypoints[currentWaypoint].carAcceleration;
            carControl.brakeInput = 0;
        }

        if (lodLevels > 0) {
            // A car between 10 and 20 units from the player's car shows level 1, and any other
            // distance shows level 0. The next check then moves cars at 20 units or more to level
            // 2, so with lodLevels of 1 a far car stays at level 0.
            if (Vector3.Distance(this.transform.position, MainController.CurrentCar.transform.position) > 10 && Vector3.Distance(this.transform.position, MainController.CurrentCar.transform.position) < 20) {
                this.ActivateLod(1);
            } else {
                this.ActivateLod(0);
            }
        }
        if (lodLevels > 1 && Vector3.Distance(this.transform.position, MainController.CurrentCar.transform.position) >= 20) {
            this.ActivateLod(2);
        }
    }
  
    private void GetWaypoints() {
        // The array follows the container's child order, which sets the order in which the route
        // is driven.
        waypoints = new WaypointLogic[this.waypointContainer.transform.childCount];
        int child = 0;
        foreach (Transform waypoint in waypointContainer.transform) {
            waypoints[child] = waypoint.GetComponent<WaypointLogic>();
            child++;
        }
    }

    private void NavigateTowardsWaypoint() {
        // The waypoint is lifted to this car's height and put into its local space, so x is the
        // sideways offset and z the forward distance.
        Vector3 relativeVector = this.transform.InverseTransformPoint(new Vector3(this.waypoints[this.currentWaypoint].transform.position.x, this.transform.position.y, this.waypoints[this.currentWaypoint].transform.position.z));
        // This is the sideways share of the distance, from -1 to 1; a waypoint at local (3, 0, 4)
        // is 5 away and gives 0.6.
        inputSteer = relativeVector.x / relativeVector.magnitude;
        if (Mathf.Abs(inputSteer) < 0.5) {
            inputTorque = relativeVector.z / relativeVector.magnitude - Mathf.Abs(inputSteer);
        }
        else {
            inputTorque = 0.2f;
        }
        // Within passPointDistance the next waypoint becomes the target, and after the last one it
        // wraps to the first, so the route repeats.
        if (relativeVector.magnitude < passPointDistance) {
            currentWaypoint++;
            if (currentWaypoint >= waypointContainer.transform.childCount) {
                currentWaypoint = 0;
            }
        }
    }

    /// <summary>
    /// Hides all six parts of the shown level and shows those of newLod. A call for the level
    /// already shown does nothing, and newLod must lie between 0 and lodLevels.
    /// </summary>
    private void ActivateLod(int newLod) {
        if (oldLod != newLod) {
            lodReference[oldLod, 0].SetActive(false);
            lodReference[oldLod, 1].SetActive(false);
            lodReference[oldLod, 2].SetActive(false);
            lodReference[oldLod, 3].SetActive(false);
            lodReference[oldLod, 4].SetActive(false);
            lodReference[oldLod, 5].SetActive(false);

            lodReference[newLod, 0].SetActive(true);
            lodReference[newLod, 1].SetActive(true);
            lodReference[newLod, 2].SetActive(true);
            lodReference[newLod, 3].SetActive(true);
            lodReference[newLod, 4].SetActive(true);
            lodReference[newLod, 5].SetActive(true);
            oldLod = newLod;
        }
    }

}
