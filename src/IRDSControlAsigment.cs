/*
 * Groups one player's control bindings: the strings name Input Manager axes and buttons, and the
 * KeyCode fields name keyboard keys. IRDSLevelLoadVariables and IRDSOtherPlayers each hold one.
 */
using System;
using UnityEngine;



/// <summary>
/// Serializable lets this be edited as a nested field in the inspector and saved with its owner.
/// </summary>
[Serializable]
public class IRDSControlAsigment
{
	public string steeringAxis = "Horizontal";
    public string throttleAxis = "Vertical1";
    public string brakeAxis = "Vertical2";
	public string shiftUpButton = "ShiftUp";
	public string shiftDownButton = "ShiftDown";
	public string handbrakeButton = "Jump";
	public string clutchAxis = "Clutch";
	public string startEngineButton = "StartEngine";
		
	public KeyCode throttleKey = KeyCode.UpArrow;
	public KeyCode altThrottleKey = KeyCode.LeftShift;
	public KeyCode brakesKey = KeyCode.DownArrow;
	public KeyCode leftKey = KeyCode.LeftArrow;
	public KeyCode rightKey = KeyCode.RightArrow;
	public KeyCode handbrakeKey = KeyCode.Space;
	public KeyCode shiftUpKey = KeyCode.A;
	public KeyCode shiftDownKey = KeyCode.Z;
	public KeyCode clutchKey = KeyCode.S;
	public KeyCode startEngineKey = KeyCode.Q;
}
