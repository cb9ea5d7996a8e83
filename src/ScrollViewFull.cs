/*
 * Clips the attached UIPanel to the full screen width and a fixed 430-unit height.
 */
using UnityEngine;

public class ScrollViewFull : MonoBehaviour
{
	
	private UIPanel scrollPanel;
	// Use this for initialization
	void Start ()
	{
		scrollPanel = this.GetComponent<UIPanel>();
		scrollPanel.clipRange = new Vector4(0.0f, 0.0f, Screen.width, 430.0f);
	}

}
