using System;
using UnityEngine;

/// <summary>
/// Setup choices for one extra player, kept in IRDSLevelLoadVariables.otherPlayers.
/// </summary>
[Serializable]
public class IRDSOtherPlayers
{
    public string playerName;
    public Color32[] selectedCarColor;
    public string selectedCar = ""; // This stores the choice the player or AI drivers makes on the car selection screen
    [SerializeField]
    public IRDSControlAsigment controlAsigments;
    public bool controlDigital = false; // false for axis (gamepad) and true for digital (keyboard)
    public bool automaticGearShifting = false;
    public bool automaticClutch = true;
    public bool startEngineOnStart = true;
    public bool pitsAutoPilot = false;
    public bool disableDamage = false;
    public bool autoSteering = false;
    public bool autoBrake = false;
    public bool autoThrottle = false;
    public string preferredCameraView = "";
}

/// <summary>
/// Settings of one driver, kept in IRDSLevelLoadVariables.driverSettings.
/// </summary>
[Serializable]
public class DriversSettings
{
}

/// <summary>
/// Which driver takes which car, kept in IRDSLevelLoadVariables.carsDrivers.
/// </summary>
[Serializable]
public class AICarsDrivers
{
}

/// <summary>
/// Race setup options such as drivers, AI, laps, controls and respawn. They can be kept alive
/// across scene loads.
/// </summary>
public class IRDSLevelLoadVariables : MonoBehaviour
{
    //drivers
    public string[] driversNames;
    public string playerName;
    //AI settings
    public int numberOfAiCars;
    /// <summary>
    /// The min/max pair gives the range of AI skill levels.
    /// </summary>
    public int levelOfAICarsMin;
    public int levelOfAICarsMax;
    public Color32[] selectedCarColor;
    public Color32[] carAiColors;
    public bool threeWideStyle;
    //laps
    public int laps;
    //control settings
    public bool controlDigital = false; // false for axis (gamepad) and true for digital (keyboard)
    public bool automaticGearShifting = false;
    public bool pitsAutoPilot = false;
    public bool disableDamage = false;
	public bool autoSteering = false;
	public bool autoBrake = false;
	public bool autoThrottle = false;
    //other
    public bool AIcarDemo = false;
	//cars global
	public Shader[] carShader;
	public string[] shaderColorPropertyName;
	public string[] carsFolders;
	
	//drivers settings
	[SerializeField]
	public DriversSettings[] driverSettings;
	public bool assignCarsToAIDrivers = false;
	[SerializeField]
	public AICarsDrivers[] carsDrivers;
	//config game
	[SerializeField]		
	public IRDSControlAsigment controlAsigments;
	public bool initialPreviewOnRace = true;
	public string trackToRace = "";
	public string selectedCar = "";
	public bool respwanActive = true;
	public bool respawnAtWP = true;
	/// <summary>
	/// Times are in seconds.
	/// </summary>
	public float respawnTime = 3;
	public float unstuckTime = 2;
	public bool automaticClutch = true;
	public bool startEngineOnStart = true;
	public int fuelComsumptionMultiplier = 1;
	public string preferredCameraView = "";
    [SerializeField]	
    public IRDSOtherPlayers[] otherPlayers;
	// the destroy the level load
	public bool destroy = true;

	public bool randomAIDrivers = true;

	void Awake()
	{
		getDestroyed (destroy);
	}

	private void getDestroyed(bool destroyOBJ){
		if (!destroyOBJ) {
						// Not destroying on load means that loading the scene again can create a
						// second copy.
						DontDestroyOnLoad (transform.gameObject);
				}
		
	}
	
}
