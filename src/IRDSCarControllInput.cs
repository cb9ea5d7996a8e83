/*
 * Holds a car's throttle, brake, handbrake and steering values and exposes them, with gear, pit
 * and pilot flags, through getters and setters for other components. Awake gathers child wheel
 * colliders, and FixedUpdate measures forward speed. When respawn is on, FixedUpdate also times
 * how long the car stays rolled over; past the limit, FlipCar stops the car and sets it upright.
 * FlipCar places the car at the waypoint five behind the IRDSNavigateTWaypoints target, or lifts
 * it where it stands.
 */
using UnityEngine;

public class IRDSCarControllInput : MonoBehaviour
{

	public WheelCollider[] wheelColliders;
	private bool onGround = true;
	private bool onTrack = true;
	public float brakeInput;
	public float handBrakeInput;
	public float torqueInput;
	public bool carPilot = false;
	private bool goPits = false;
	public float topSpeed;
	private float carSpeed;
	public float steerInput;
	private float recoveryTime = 0;
	private Transform carTransform;
	private float lastTimeMoving = 0;
	private float checkTimer;
	public bool drivetrain = false;
	//setting for digital input
	public float digitalSensitivity;
	public bool digitalControl;
	//end of settings for digital input
	//Automatic or sequential transmission
	public bool auto1;
	public bool auto2;
	public bool auto3;
	public bool respawn = true;
	public bool respawnAtWP = true;
    //gears
    private int gear = 1;
    private int maxGear;
    private int minGear;
    private int shiftGear;

	public bool GetOnGround()
	{
		return onGround;
	}

	public bool GetOnTrack()
	{
		return onTrack;
	}

	public float GetTopSpeed()
	{
		return topSpeed;
	}

    public float GetCarSpeed()
    {
        return carSpeed;
    }
    
    public void SetCarSpeed(float speed)
    {
        carSpeed = speed;
    }

	public float getBrakeInput()
	{
		return brakeInput;
	}

	public WheelCollider[] getWheelColliders(){

		return wheelColliders;
	}

	public bool GetCarPilot()
	{
		return carPilot;
	}

	public void SetCarPilot(bool flag)
	{
		carPilot = flag;
	}

    public bool GetGoPits()
    {
        return goPits;
    }

    public void SetGoPits(bool _goPits)
    {
        goPits = _goPits;
    }

	public void SetDigitalControl(bool digital){
		digitalControl = digital;
	}

	public bool GetDigitalControl(){
		return digitalControl;
	}

	public bool GetDrivetrain(){
		return drivetrain;
	}
	
    public int GetGear()
    {
		return gear;
    }

    public void SetGear(int gear)
    {
        this.gear = gear;
    }

	public float GetInputTorque()
	{
		return torqueInput;
	}

	public float GetInputSteer()
	{
		return steerInput;
	}

	public float GetHandBrake()
	{
		return handBrakeInput;
	}

	/// <summary>
	/// Sets onGroundTimer, the seconds the car must stay rolled before FlipCar runs; the default is
	/// one second.
	/// </summary>
	public void SetRespawnTimer(float time){
		onGroundTimer = time;
	}

    void Awake()
    {
        //get transform reference
		carTransform = transform;
		//this code check if wheelcolliders are assigned as children
		if (carTransform.GetComponentInChildren<WheelCollider>()) {
			// drivetrain becomes true only when a child WheelCollider exists; otherwise
			// wheelColliders keeps its inspector value.
			wheelColliders = carTransform.GetComponentsInChildren<WheelCollider>();
			drivetrain = true;
		} else {
			drivetrain = false;
		}
    }

	void Start ()
	{

    }
	private float onGroundTimer = 1f;
	void FixedUpdate ()
	{
		// Only the local forward component counts, and its absolute value is taken, so reversing
		// reads positive and sideways sliding adds nothing.
		carSpeed = Mathf.Abs(carTransform.InverseTransformDirection (rigidbody.velocity).z);

		if (respawn) {
			Check_If_Car_Is_Flipped();
		}
	}

	float flipTimer;
	void Check_If_Car_Is_Flipped(){
		// Euler angles read 0 to 360, so a roll of -30 reads 330 and is ignored; anything tilted
		// more than 80 degrees either way counts as flipped.
		if (carTransform.localEulerAngles.z > 80f && carTransform.localEulerAngles.z < 280f) {
			// Any frame back within range resets the count, so the roll must last unbroken.
			flipTimer += Time.deltaTime; }else{
			flipTimer = 0f;
		}

		if (flipTimer > onGroundTimer) {
			FlipCar ();
		}
	}

	public void FlipCar(){
		//reset carTransform
		IRDSNavigateTWaypoints myWP = GetComponent<IRDSNavigateTWaypoints>();
		if (myWP) {
			//place the car transform
			if(myWP.wpIndexForSpeed -5>= 0){
				// Faces the car along the waypoint five behind the current target.
				carTransform.rotation = Quaternion.LookRotation(IRDSWPManager.finalWaypoints [myWP.wpIndexForSpeed-5].forward);
			}else{
				// Wraps below zero; with 100 waypoints and index 2 this picks 2 - 5 + 100 = 97.
				carTransform.rotation = Quaternion.LookRotation(IRDSWPManager.finalWaypoints [myWP.wpIndexForSpeed-5 + IRDSWPManager.finalWaypoints.Count].forward);
			}
		}else{
			//place the car transform
			carTransform.rotation = Quaternion.LookRotation(carTransform.forward);
		}
		// Without a navigator or with respawnAtWP off, the car stays where it is and is only
		// raised half a unit.
		if (respawnAtWP && myWP){
			if(myWP.wpIndexForSpeed -5>= 0){
				carTransform.position = IRDSWPManager.finalWaypoints[myWP.wpIndexForSpeed-5].position + Vector3.up*.5f;
			}else{
				carTransform.position = IRDSWPManager.finalWaypoints[myWP.wpIndexForSpeed-5 + IRDSWPManager.finalWaypoints.Count].position + Vector3.up*.5f;
			}
		}else{
			//add a litle height to the position
			carTransform.position = carTransform.position + Vector3.up * .5f;
		}
		//stop the car
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		//reset flipcar timer
		flipTimer = 0;
		torqueInput = 0;
	}
}
