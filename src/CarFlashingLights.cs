/*
 * Blinks this object's renderer on and off: the first toggle comes after startDelay seconds, then
 * it stays visible for timeOn and hidden for timeOff.
 */
using UnityEngine;

public class CarFlashingLights : MonoBehaviour {

    public float startDelay;
    private float changeTime;
    public float timeOn = 0.1f;
    public float timeOff = 0.5f;

    // Use this for initialization
    void Start () {

        changeTime = 0f;
        changeTime += startDelay;
	
	}
	
	// Update is called once per frame
	void Update () {

        if (Time.time > changeTime) {
            gameObject.renderer.enabled = !gameObject.renderer.enabled;
            if (gameObject.renderer.enabled == true) {
                // changeTime holds the next toggle time; with the defaults the light shows 0.1 s
                // out of each 0.6 s.
                changeTime = Time.time + timeOn;
             } else {
                changeTime = Time.time + timeOff;
            }


        }
	
	}
}
