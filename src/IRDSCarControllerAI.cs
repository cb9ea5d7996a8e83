using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A race car's driver: its race settings and its race state (lap, lap times, position, wrong
/// way), and the speeds it may carry at the waypoints ahead. IRDSNavigateTWaypoints keeps the
/// state up to date.
/// </summary>
public class IRDSCarControllerAI : MonoBehaviour
{
	// How far before a waypoint the car takes the next one as its target.
	public float lookahead = 5;
	// Index of this car's own pit among the pit lane's waypoints.
	public int myPit;
	public float carDepth = 4;
	public Transform center;
	public Transform flPoint;
	public bool driveThroughPits = false;
	//race control
	public bool yellowFlag = false;
	public int firstWaypointSpdRest;
	public int lastWaypointSpdRest;
	public float spdLimit;
	//race state
	public float[] waypointsSpeeds;
	public bool wrongWay = false;
	public float furthestOnCircuit;
	public float fastestLapTime = 0;
	private int lap = 1;
	private int laps;
	private bool endRace = false;
	private float position;
	private float totalTime;
	private float timerStart;
	private float ellapsedTime;
	private IRDSCarControllInput myControllerInput;

	public float GetLookahead()
	{
		return lookahead;
	}

	public int GetMyPit()
	{
		return myPit;
	}

	public float GetCarDepth()
	{
		return carDepth;
	}

	public Transform GetCenter()
	{
		return center;
	}

	public bool GetEndRace()
	{
		return endRace;
	}

	public int GetLap()
	{
		return lap;
	}

	public void SetLap(int lap)
	{
		this.lap = lap;
		//the race is over once the race's laps are done
		if (lap > laps)
		{
			endRace = true;
		}
	}

	public float GetPosition()
	{
		return position;
	}

	public void SetPosition(float position)
	{
		this.position = position;
	}

	public float GetTotalTime()
	{
		return totalTime;
	}

	public void SetTotalTime(float time)
	{
		totalTime = time;
	}

	public void TimerStart()
	{
		timerStart = Time.time;
	}

	// Stores the time since TimerStart; GetEllapsedTime returns it.
	public void TimerStop()
	{
		ellapsedTime = Time.time - timerStart;
	}

	public float GetEllapsedTime()
	{
		return ellapsedTime;
	}

	// The speed of waypoint i, no more than the car's top speed.
	public float GetMaxSpeed(int i, float[] speeds, List<Transform> waypoints)
	{
		return Mathf.Min(speeds[i], myControllerInput.GetTopSpeed());
	}

	public void ResetOvertakeOffsets()
	{
		// No overtaking state is kept, so there is nothing to clear.
	}

	void Awake()
	{
		myControllerInput = GetComponent<IRDSCarControllInput>();
	}

	void Start()
	{
		waypointsSpeeds = new float[IRDSWPManager.finalWaypoints.Count];
		TimerStart();
		laps = ((IRDSLevelLoadVariables)FindObjectOfType(typeof(IRDSLevelLoadVariables))).laps;
	}
}
