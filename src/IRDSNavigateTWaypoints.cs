using UnityEngine;

/// <summary>
/// Moves a car along the track waypoints and the pit lane, counts laps and lap times, and works out
/// race position.
/// </summary>
public class IRDSNavigateTWaypoints : MonoBehaviour
{
	/// <summary>
	/// Index in IRDSWPManager.finalWaypoints of the waypoint being steered toward. It stays within
	/// [0, Count).
	/// </summary>
	public int wpIndexForSpeed = 0;
 	public Vector3 localTargetSpeed = Vector3.zero;
 	public Vector3 localTargetSide = Vector3.zero;
 	public Vector3 localOffsetTargetSpeed = Vector3.zero;
 	public Vector3 offsetTargetSide = Vector3.zero;
    public Vector3 dynamicOffsetTarget = Vector3.zero;
    public Vector3 offsetTargetSpeed = Vector3.zero;
    public Vector3 nextOffsetTargetSpeed = Vector3.zero;
    public Vector3 nextLaneOffsetTargetSide = Vector3.zero;
    public Vector3 nextLaneOffsetTargetSpeed = Vector3.zero;
    public int currentWaypointsForSpeed;
    public int lastWaypointsForSpeed;
    public bool Drawdebugarea = false;
	IRDSCarControllerAI myControllerAI;
	IRDSCarControllInput myControllerInput;
    private Transform carTransform;
	public int itemsBeforeWaypointsSide = 0;
	public int itemsBeforeWaypointsSpeed = 0;
	public int previousWaypointsForSpeed = 0;
	public int offsetTargetNumber = 0;
	public int offsetTargetNumberSpeed = 0;
	public int nonOffsetTargetNumber = 0;
	public int dynamicTargetNumber = 0;
	public int pitTargetNumber = 0;
	public int previousCheckpoint = 0;
	public int auxiliaryIndex;
	public float auxiliaryDistance;
	IRDSManager manager;

    public IRDSManager GetManager()
    {
        return this.manager;
    }
    void Awake()
	{
		// Takes the first IRDSManager in the scene. Without one, manager is null and the later
		// reads of maxDistanceToKey throw.
		manager = FindObjectOfType (typeof(IRDSManager)) as IRDSManager;
        carTransform = transform;
		myControllerAI = GetComponent<IRDSCarControllerAI> ();
		myControllerInput = GetComponent<IRDSCarControllInput>();
	}

	void FixedUpdate()
	{
		//navigation
		NavigateToWaypoints();
	}
	
	private void NavigateToWaypoints()
	{

        //pits
		if (myControllerInput.GetDrivetrain () && myControllerInput.GetGoPits() && wpIndexForSpeed == IRDSWPManager.pitEntryIndex) {

			// The position of the car in the pit waypoint's local space. z > 0 means the car is
			// already past that waypoint.
			localTargetSpeed = IRDSWPManager.pitTransform[pitTargetNumber].InverseTransformPoint (carTransform.position);
			
			float distLeft = -myControllerAI.GetLookahead();
			if(!myControllerAI.driveThroughPits){
	            // Near this car's own pit the lookahead is cut to a third, so each pit waypoint
	            // has to be reached more closely.
	            if (pitTargetNumber + IRDSWPManager.pitCounter >= myControllerAI.GetMyPit() && pitTargetNumber <= myControllerAI.GetMyPit())
	            {
	                distLeft = -myControllerAI.GetLookahead() / 3f;
	            }
			}
			//check to see if we have reached the target and if so set a new target, loop it to the start of PITS if we have reached the end of the array
			if (localTargetSpeed.z > distLeft && Mathf.Abs(localTargetSpeed.x) < 10)
			{
				pitTargetNumber ++;
				// After the last pit waypoint the car returns to the main track at the pit exit
				// index.
				if (pitTargetNumber >= IRDSWPManager.pitTransform.Count)
				{
					pitTargetNumber = 0;
					wpIndexForSpeed = IRDSWPManager.pitExitIndex;
					itemsBeforeWaypointsSpeed = IRDSWPManager.pitExitIndex;
					myControllerInput.SetGoPits(false);
					if(!myControllerAI.GetEndRace() ){
						// If the pit exit index is lower than the entry index, the pit lane
						// crosses the start/finish line, so that lap is counted here.
						if(IRDSWPManager.pitExitIndex < IRDSWPManager.pitEntryIndex )
						{
							myControllerAI.SetLap(myControllerAI.GetLap() + 1);
						}
						// The span of waypoints the pit lane skips is taken off the position.
						myControllerAI.SetPosition( myControllerAI.GetPosition() - (IRDSWPManager.pitExitIndex > IRDSWPManager.pitEntryIndex ? IRDSWPManager.pitExitIndex - IRDSWPManager.pitEntryIndex : IRDSWPManager.pitExitIndex + Mathf.Abs( IRDSWPManager.pitEntryIndex - IRDSWPManager.finalWaypoints.Count)));
					}
					// Both lap-time branches follow the same order: read the elapsed time, restart
					// the timer, then add the elapsed time to the total.
					myControllerAI.TimerStop();
					//reset the timer
					myControllerAI.TimerStart();
					//add time to the total race time if this is not the finish line
					if (!myControllerAI.GetEndRace()) {
							myControllerAI.SetTotalTime (myControllerAI.GetTotalTime () + myControllerAI.GetEllapsedTime ());
							//set the best lap time
							if (myControllerAI.GetEllapsedTime () < myControllerAI.fastestLapTime || myControllerAI.fastestLapTime == 0) {
									myControllerAI.fastestLapTime = myControllerAI.GetEllapsedTime ();
							}
					}
				}
				
			}
            myControllerAI.ResetOvertakeOffsets();
            // While in the pit lane, the track-following code below is skipped for this step.
            return;

		} else {
			localTargetSpeed = IRDSWPManager.finalWaypoints[wpIndexForSpeed].InverseTransformPoint (carTransform.position);
			localTargetSide = IRDSWPManager.WOffsetWaypointLane[offsetTargetNumber].InverseTransformPoint (carTransform.position);
			localOffsetTargetSpeed = IRDSWPManager.finalDynamicWaypointsOffset[dynamicTargetNumber].InverseTransformPoint (carTransform.position);
			offsetTargetSide = IRDSWPManager.WOffsetWaypointLane[itemsBeforeWaypointsSide].InverseTransformPoint (myControllerAI.GetCenter().position);
			dynamicOffsetTarget = IRDSWPManager.finalDynamicWaypointsOffset[offsetTargetNumberSpeed].InverseTransformPoint (myControllerAI.GetCenter().position);
			offsetTargetSpeed = IRDSWPManager.finalWaypoints[itemsBeforeWaypointsSpeed].InverseTransformPoint (carTransform.position);
            //next checkpoint
            nextOffsetTargetSpeed = IRDSWPManager.finalWaypoints[nonOffsetTargetNumber].InverseTransformPoint(myControllerAI.GetCenter().position);
            nextLaneOffsetTargetSpeed = IRDSWPManager.finalDynamicWaypointsOffset[dynamicTargetNumber].InverseTransformPoint(myControllerAI.flPoint.position);
            nextLaneOffsetTargetSide = IRDSWPManager.WOffsetWaypointLane[offsetTargetNumber].InverseTransformPoint(myControllerAI.flPoint.position);
		}

        //increase or decrease the speed for specific areas of the track
        //also if the race has surpassed the 2 lap check to see if the player still goes through this areas to drop the speed.
		if (lastWaypointsForSpeed != currentWaypointsForSpeed)
		{ 


			//increese speed for each segment that had passed from the last request to set the speed
			//increese 1 for the next waypoint aka the waipoint the car is going towards
			//check if the current waypoint is on the last waypoint; reset to 0
			if (currentWaypointsForSpeed >= IRDSWPManager.finalWaypoints.Count)
			{
				currentWaypointsForSpeed = 0;
			}

			//resi check for the last waypoint;
			if (lastWaypointsForSpeed >= IRDSWPManager.finalWaypoints.Count)
			{
				lastWaypointsForSpeed = 0;
			}


			// The range wrapped past the end of the track, so the fill runs from last to the end
			// and then from 0 to current. Example: last=98, current=2, Count=100 gives 98, 99, 0,
			// 1.
			if (lastWaypointsForSpeed > currentWaypointsForSpeed)
			{
                //set speed to every waypoint that hasnt been checked yet
                for (int i = lastWaypointsForSpeed; i < IRDSWPManager.finalWaypoints.Count; i++)
				{
					if(!myControllerAI.yellowFlag){
                        myControllerAI.waypointsSpeeds[i] = myControllerAI.GetMaxSpeed(i, IRDSWPManager.finalWaypointsSpeed, IRDSWPManager.finalWaypoints);
					}else{
                        // Inside the restricted stretch; the second half is for a stretch that wraps
                        // past the end of the track.
                        if (i > myControllerAI.firstWaypointSpdRest && i < myControllerAI.lastWaypointSpdRest || (myControllerAI.firstWaypointSpdRest > myControllerAI.lastWaypointSpdRest && (i > myControllerAI.firstWaypointSpdRest || i < myControllerAI.lastWaypointSpdRest)))
						{
							myControllerAI.waypointsSpeeds[i] = myControllerAI.spdLimit;
						}
					}
				}
                //check for waypoints of the first lap that has been checked yet
                for (int j = 0; j < currentWaypointsForSpeed; j++)
                {
                    //get waypoint speed according to the segment
		           if(!myControllerAI.yellowFlag){
                       myControllerAI.waypointsSpeeds[j] = myControllerAI.GetMaxSpeed(j, IRDSWPManager.finalWaypointsSpeed, IRDSWPManager.finalWaypoints);
					}else{
                        if (j > myControllerAI.firstWaypointSpdRest && j < myControllerAI.lastWaypointSpdRest || (myControllerAI.firstWaypointSpdRest > myControllerAI.lastWaypointSpdRest && (j > myControllerAI.firstWaypointSpdRest || j < myControllerAI.lastWaypointSpdRest)))
						{
							myControllerAI.waypointsSpeeds[j] = myControllerAI.spdLimit;
						}
					}                                        
                    
				}
			}
			else
			{
                //calculate for the normal way

				for (int i = lastWaypointsForSpeed; i < currentWaypointsForSpeed; i++)
				{
                    //get the speed of the position

					if(!myControllerAI.yellowFlag){
                        myControllerAI.waypointsSpeeds[i] = myControllerAI.GetMaxSpeed(i, IRDSWPManager.finalWaypointsSpeed, IRDSWPManager.finalWaypoints);
					}else{
                        //if the speed where already adjusted before set the new limit if the new speed is higher
                        if (i > myControllerAI.firstWaypointSpdRest && i < myControllerAI.lastWaypointSpdRest || (myControllerAI.firstWaypointSpdRest > myControllerAI.lastWaypointSpdRest && (i > myControllerAI.firstWaypointSpdRest || i < myControllerAI.lastWaypointSpdRest)))
						{
							myControllerAI.waypointsSpeeds[i] = myControllerAI.spdLimit;
						}
					}
				}
			}
		}

		//Calculate the next distance
		float distanceForNextCheckPoint = itemsBeforeWaypointsSpeed > currentWaypointsForSpeed ?  currentWaypointsForSpeed + (IRDSWPManager.finalWaypoints.Count - itemsBeforeWaypointsSpeed): (IRDSWPManager.finalWaypoints.Count - itemsBeforeWaypointsSpeed) - (IRDSWPManager.finalWaypoints.Count - currentWaypointsForSpeed);
		lastWaypointsForSpeed = currentWaypointsForSpeed;
		// The speed cursor moves forward one waypoint per step, up to a fifth of the track ahead.
		// With 100 waypoints it stops 20 ahead.
		if (distanceForNextCheckPoint < IRDSWPManager.finalWaypoints.Count / 5)
		{
			currentWaypointsForSpeed ++;
		}
		
        Vector3 previousOffsetTargetSpeed = IRDSWPManager.finalWaypoints[previousWaypointsForSpeed].InverseTransformPoint(myControllerAI.GetCenter().position);

        //check if the car has passed the checkpoiont; on this case get the next waypoint
        if (offsetTargetSpeed.z > 0 && Mathf.Abs(offsetTargetSpeed.x) < manager.maxDistanceToKey ) {
			//set the wrong way checker to false
			myControllerAI.wrongWay = false;
            //set previous and next waypoints
			previousWaypointsForSpeed = itemsBeforeWaypointsSpeed;

			itemsBeforeWaypointsSpeed ++;
					
			if (itemsBeforeWaypointsSpeed >= IRDSWPManager.finalWaypoints.Count)
			{
				itemsBeforeWaypointsSpeed = 0;
			}

			if (previousWaypointsForSpeed >= IRDSWPManager.finalWaypoints.Count)
			{
				previousWaypointsForSpeed = 0;
			}

			//get the speedup way
			offsetTargetSpeed =  IRDSWPManager.finalWaypoints[itemsBeforeWaypointsSpeed].InverseTransformPoint (myControllerAI.GetCenter().position);
			
			// next waypoint distance for the dynamic waypoints
			offsetTargetNumberSpeed = IRDSWPManager.getNextTWspeed[itemsBeforeWaypointsSpeed];
			//first offset waypoint
			itemsBeforeWaypointsSide = IRDSWPManager.getFirstToSecondWaypoint [itemsBeforeWaypointsSpeed];
			//now set the vectors
			offsetTargetSide = IRDSWPManager.WOffsetWaypointLane[itemsBeforeWaypointsSide].InverseTransformPoint (myControllerAI.GetCenter().position);
			dynamicOffsetTarget = IRDSWPManager.finalDynamicWaypointsOffset[offsetTargetNumberSpeed].InverseTransformPoint (myControllerAI.GetCenter().position);
			previousOffsetTargetSpeed = IRDSWPManager.finalWaypoints[previousWaypointsForSpeed].InverseTransformPoint(myControllerAI.GetCenter().position);
		}else if(previousOffsetTargetSpeed.z < 0){
            //calculate the wrogn way what is want to know it that we are facing the wrong way
            myControllerAI.wrongWay = true;
            previousWaypointsForSpeed -= 1;
            itemsBeforeWaypointsSpeed -= 1;


            if (itemsBeforeWaypointsSpeed < 0)
            {
                itemsBeforeWaypointsSpeed = IRDSWPManager.finalWaypoints.Count- 1;
            }
            if (previousWaypointsForSpeed < 0)
            {
                previousWaypointsForSpeed = IRDSWPManager.finalWaypoints.Count - 1;
            }

            //get the speedup way
            offsetTargetSpeed = IRDSWPManager.finalWaypoints[itemsBeforeWaypointsSpeed].InverseTransformPoint(myControllerAI.GetCenter().position);

            // next waypoint distance for the dynamic waypoints
            offsetTargetNumberSpeed = IRDSWPManager.getNextTWspeed[itemsBeforeWaypointsSpeed];
            //first offset waypoint
            itemsBeforeWaypointsSide = IRDSWPManager.getFirstToSecondWaypoint[itemsBeforeWaypointsSpeed];
            //now set the vectors
            offsetTargetSide = IRDSWPManager.WOffsetWaypointLane[itemsBeforeWaypointsSide].InverseTransformPoint(myControllerAI.GetCenter().position);
            dynamicOffsetTarget = IRDSWPManager.finalDynamicWaypointsOffset[offsetTargetNumberSpeed].InverseTransformPoint(myControllerAI.GetCenter().position);
            previousOffsetTargetSpeed = IRDSWPManager.finalWaypoints[previousWaypointsForSpeed].InverseTransformPoint(myControllerAI.GetCenter().position);
        }

        //lap improvements
        //once the car passes the start/finish line it goes to the next line
        //this is important in order to calculate drasticaly the next waypoint and get
        //the right path to be used for the race
        if (nextOffsetTargetSpeed.z > 0 && Mathf.Abs(nextOffsetTargetSpeed.x) < manager.maxDistanceToKey) {
			nonOffsetTargetNumber ++;
			// Wraps once the car has passed the last waypoint.
			if(nonOffsetTargetNumber >= IRDSWPManager.finalWaypoints.Count){
				nonOffsetTargetNumber = 0;

                //only when LAP CHYANGES!!!
                myControllerAI.TimerStop();
                //reset the timer

                myControllerAI.TimerStart();
                //add time to the total race time if this is not the finish line
                if (!myControllerAI.GetEndRace())
                {
                    myControllerAI.SetLap(myControllerAI.GetLap() + 1);
                    myControllerAI.SetTotalTime(myControllerAI.GetTotalTime() + myControllerAI.GetEllapsedTime());
                    //set the best lap time
                    if (myControllerAI.GetEllapsedTime() < myControllerAI.fastestLapTime || myControllerAI.fastestLapTime == 0)
                    {
                        myControllerAI.fastestLapTime = myControllerAI.GetEllapsedTime();
                    }
                }
			}
		}
		//check if we have to increse the navigation target waypoint
		if (localTargetSpeed.z > -myControllerAI.GetLookahead() && Mathf.Abs(localTargetSpeed.x) < manager.maxDistanceToKey)
		{
            //In order to reset the flags for yellow flag check the next waypoint and if both are outside the mark delete the flags
            //the exception is were the beginning is between both, this could bve avoided by having segments of the race and the waypoints
            //be assigned to a fix a segment
            if (myControllerAI.yellowFlag)
			{
                if (wpIndexForSpeed > myControllerAI.firstWaypointSpdRest && wpIndexForSpeed < myControllerAI.lastWaypointSpdRest || (myControllerAI.firstWaypointSpdRest > myControllerAI.lastWaypointSpdRest && (wpIndexForSpeed > myControllerAI.firstWaypointSpdRest || wpIndexForSpeed < myControllerAI.lastWaypointSpdRest)))
				{
					myControllerAI.waypointsSpeeds[wpIndexForSpeed] = myControllerAI.spdLimit;
					myControllerAI.waypointsSpeeds[itemsBeforeWaypointsSpeed] = myControllerAI.spdLimit;
				}
			}

			//set previous and next waypoints
			previousCheckpoint = wpIndexForSpeed;
			wpIndexForSpeed ++;
			if (wpIndexForSpeed >= IRDSWPManager.finalWaypoints.Count)
			{
				wpIndexForSpeed = 0;
			}
			if (previousCheckpoint >= IRDSWPManager.finalWaypoints.Count)
			{
				previousCheckpoint = 0;
			}
			dynamicTargetNumber = IRDSWPManager.getNextTWspeed [wpIndexForSpeed];
			offsetTargetNumber = IRDSWPManager.getFirstToSecondWaypoint [wpIndexForSpeed];
			//calculate the way for the player
			nextLaneOffsetTargetSpeed = IRDSWPManager.finalDynamicWaypointsOffset[dynamicTargetNumber].InverseTransformPoint (myControllerAI.flPoint.position);
			nextLaneOffsetTargetSide = IRDSWPManager.WOffsetWaypointLane[offsetTargetNumber].InverseTransformPoint (myControllerAI.flPoint.position);
			
			localTargetSpeed = IRDSWPManager.finalWaypoints[wpIndexForSpeed].InverseTransformPoint (carTransform.position);
			localTargetSide = IRDSWPManager.WOffsetWaypointLane[offsetTargetNumber].InverseTransformPoint (carTransform.position);
            localOffsetTargetSpeed = IRDSWPManager.finalDynamicWaypointsOffset[dynamicTargetNumber].InverseTransformPoint(carTransform.position);
		}
		else if (localTargetSpeed.z < -myControllerAI.GetLookahead()*2 && Mathf.Abs(localTargetSpeed.x) < manager.maxDistanceToKey) {
			//set previous and next waypoints
			previousCheckpoint = wpIndexForSpeed;
			wpIndexForSpeed --;
			if(wpIndexForSpeed < 0){
				wpIndexForSpeed = IRDSWPManager.finalWaypoints.Count -1;
			}
			// Unreachable in practice, since previousCheckpoint takes an index that was already in
			// range.
			if (previousCheckpoint < 0)
			{
				previousCheckpoint = IRDSWPManager.finalWaypoints.Count -1;
			}
			dynamicTargetNumber = IRDSWPManager.getNextTWspeed [wpIndexForSpeed];
			offsetTargetNumber = IRDSWPManager.getFirstToSecondWaypoint [wpIndexForSpeed];
			//calculate the way for the player
			nextLaneOffsetTargetSpeed = IRDSWPManager.finalDynamicWaypointsOffset[dynamicTargetNumber].InverseTransformPoint (myControllerAI.flPoint.position);
			nextLaneOffsetTargetSide = IRDSWPManager.WOffsetWaypointLane[offsetTargetNumber].InverseTransformPoint (myControllerAI.flPoint.position);
			localTargetSpeed = IRDSWPManager.finalWaypoints[wpIndexForSpeed].InverseTransformPoint (carTransform.position	);
			localTargetSide = IRDSWPManager.WOffsetWaypointLane[offsetTargetNumber].InverseTransformPoint (carTransform.position);
			localOffsetTargetSpeed = IRDSWPManager.finalDynamicWaypointsOffset[dynamicTargetNumber].InverseTransformPoint(carTransform.position);
		}

        //calculate % to be able to find the distance for the nect section
        float segmentDistance = offsetTargetSpeed.z - previousOffsetTargetSpeed.z;
        // The progress fraction between the previous and next checkpoints. A zero-length segment
        // gives 0 so there is no division by zero.
        float relativePosition = segmentDistance == 0 ? 0 : offsetTargetSpeed.z / segmentDistance;

        // Uses the cumulative distances. When the previous index is the last waypoint, its
        // cumulative distance counts as 0 so the wrap at the finish works.
        myControllerAI.furthestOnCircuit =  (-IRDSWPManager.cumulativePathDistanceOfWOffsetWaypoints[itemsBeforeWaypointsSpeed]  + (IRDSWPManager.cumulativePathDistanceOfWOffsetWaypoints[itemsBeforeWaypointsSpeed] - (previousWaypointsForSpeed == (IRDSWPManager.finalWaypoints.Count- 1) ? 0 : IRDSWPManager.cumulativePathDistanceOfWOffsetWaypoints[previousWaypointsForSpeed]))*relativePosition) ;

        if (!myControllerAI.GetEndRace())
        {
	            // Race position is distance along the track minus the full laps already done and
	            // minus half the car's depth.
	            myControllerAI.SetPosition(myControllerAI.furthestOnCircuit - (myControllerAI.GetLap() - 1)*IRDSWPManager.cumulativePathDistanceOfWOffsetWaypoints[IRDSWPManager.finalWaypoints.Count -1] - myControllerAI.GetCarDepth()/2f);
        }

        // Before the first checkpoint of lap 1, position is the straight-line distance to that
        // checkpoint instead.
        if(nonOffsetTargetNumber == 0 && myControllerAI.GetLap() == 1 && !myControllerAI.GetEndRace()){
			myControllerAI.SetPosition(nextOffsetTargetSpeed.magnitude);
		}
		if (Drawdebugarea)
		{
			Debug.DrawLine(this.transform.position, IRDSWPManager.WOffsetWaypointLane[itemsBeforeWaypointsSide].position, Color.yellow);
			Debug.DrawLine(this.transform.position, IRDSWPManager.finalDynamicWaypointsOffset[offsetTargetNumberSpeed].position, Color.yellow);
			Debug.DrawLine(myControllerAI.flPoint.position, IRDSWPManager.WOffsetWaypointLane[offsetTargetNumber].position, Color.white);
			Debug.DrawLine(myControllerAI.flPoint.position, IRDSWPManager.finalDynamicWaypointsOffset[dynamicTargetNumber].position, Color.red);

		}
        // Clamps the lane targets to the right and left halves respectively. A negative x on the
        // speed target, or a positive x on the side target, is set to 0.
        nextLaneOffsetTargetSpeed = nextLaneOffsetTargetSpeed.x < 0 ? new Vector3(0, nextLaneOffsetTargetSpeed.y, nextLaneOffsetTargetSpeed.z) : nextLaneOffsetTargetSpeed;
        nextLaneOffsetTargetSide = nextLaneOffsetTargetSide.x > 0 ? new Vector3(0, nextLaneOffsetTargetSide.y, nextLaneOffsetTargetSide.z) : nextLaneOffsetTargetSide;
    }
}
