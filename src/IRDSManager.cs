/*
 * Holds scene-wide race settings and references. IRDSNavigateTWaypoints reads maxDistanceToKey as
 * the sideways limit within which a waypoint counts as reached.
 */
using UnityEngine;

public class IRDSManager : MonoBehaviour
{
    public float maxDistanceToKey;

    public IRDSWPManager waypointsContainer;

	public Object[] markerSpheres;
	public IRDSPlaceMarkers placeMarkers;
	public bool createCrasher = true; 
	public BoxCollider[] boxColliderForCrash;
    public IRDSStatistics statistics;
    public GUIText lessonName;
    public int maxDistance = 100;
	public int maxDistanceSpeedUp = 100;
	public int maxDistanceObstacules = 100;
    public IRDSInitialCounter initialCounter;
    public bool invisibleColliders = true;
	public bool editSceneName = false;
	public GameObject vrCamera;
}
