using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the track from the waypoint container's children: each waypoint's speed, the two offset
/// lanes, the path distances along them and the pit lane. IRDSNavigateTWaypoints reads the
/// statics.
/// </summary>
public class IRDSWPManager : MonoBehaviour
{
	// Speed on a straight; a bend lowers it by its angle over 180 degrees.
	public float maxSpeed = 50;
	// Distance of the offset lanes to the left and to the right of the waypoints.
	public float laneOffset = 2;
	// Its children, in order, are the pit lane's waypoints.
	public Transform pitLane;

	public static List<Transform> finalWaypoints;
	public static float[] finalWaypointsSpeed;
	public static List<Transform> WOffsetWaypointLane;
	public static List<Transform> finalDynamicWaypointsOffset;
	public static int[] getFirstToSecondWaypoint;
	public static int[] getNextTWspeed;
	public static float[] cumulativePathDistanceOfWOffsetWaypoints;
	public static List<Transform> pitTransform;
	public static int pitEntryIndex;
	public static int pitExitIndex;
	// How many pit waypoints before its own pit a car closes in on each one.
	public static int pitCounter = 2;

	void Awake()
	{
		finalWaypoints = FacingEachNext(transform, true);
		int count = finalWaypoints.Count;
		finalWaypointsSpeed = new float[count];
		WOffsetWaypointLane = new List<Transform>();
		finalDynamicWaypointsOffset = new List<Transform>();
		getFirstToSecondWaypoint = new int[count];
		getNextTWspeed = new int[count];
		cumulativePathDistanceOfWOffsetWaypoints = new float[count];
		for (int i = 0; i < count; i++)
		{
			Transform waypoint = finalWaypoints[i];
			// The bend is the turn from the way in to the way out, which the waypoint faces.
			Vector3 wayIn = waypoint.position - finalWaypoints[(i + count - 1) % count].position;
			finalWaypointsSpeed[i] = maxSpeed * (1 - Vector3.Angle(wayIn, waypoint.forward) / 180f);
			WOffsetWaypointLane.Add(LanePoint(waypoint, -laneOffset));
			finalDynamicWaypointsOffset.Add(LanePoint(waypoint, laneOffset));
			//each lane has one point per waypoint
			getFirstToSecondWaypoint[i] = i;
			getNextTWspeed[i] = i;
			if (i > 0)
			{
				cumulativePathDistanceOfWOffsetWaypoints[i] = cumulativePathDistanceOfWOffsetWaypoints[i - 1] + Vector3.Distance(WOffsetWaypointLane[i - 1].position, WOffsetWaypointLane[i].position);
			}
		}
		pitTransform = FacingEachNext(pitLane, false);
		pitEntryIndex = NearestWaypoint(pitTransform[0].position);
		pitExitIndex = NearestWaypoint(pitTransform[pitTransform.Count - 1].position);
	}

	// The children in order, each turned to the next; the last turns to the first on a loop, else
	// as the one before it.
	private static List<Transform> FacingEachNext(Transform container, bool loop)
	{
		List<Transform> points = new List<Transform>();
		foreach (Transform point in container)
		{
			points.Add(point);
		}
		for (int i = 0; i < points.Count; i++)
		{
			if (i + 1 < points.Count || loop)
			{
				points[i].rotation = Quaternion.LookRotation(points[(i + 1) % points.Count].position - points[i].position);
			}
			else
			{
				points[i].rotation = points[i - 1].rotation;
			}
		}
		return points;
	}

	private static Transform LanePoint(Transform waypoint, float side)
	{
		Transform point = new GameObject(waypoint.name + (side < 0 ? " left" : " right")).transform;
		point.parent = waypoint;
		point.localPosition = new Vector3(side, 0, 0);
		point.localRotation = Quaternion.identity;
		return point;
	}

	private static int NearestWaypoint(Vector3 position)
	{
		int nearest = 0;
		for (int i = 1; i < finalWaypoints.Count; i++)
		{
			if (Vector3.Distance(finalWaypoints[i].position, position) < Vector3.Distance(finalWaypoints[nearest].position, position))
			{
				nearest = i;
			}
		}
		return nearest;
	}
}
