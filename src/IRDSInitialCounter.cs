using UnityEngine;

/// <summary>
/// Shows the start countdown text. The font size scales with the smaller screen side relative to
/// 1000 pixels.
/// </summary>
public class IRDSInitialCounter : MonoBehaviour
{
    //the font size for this text
    public int fontSize;
    //the color of the text
    public Color textColor;
    // scae factor to be used
    private float scaleFactor = 0;
	public bool cameraGUI = false;
   
	void Start()
    {
		if (cameraGUI) {
						activateGUI ();
						// On a 1920x1080 screen the factor is min(1.92, 1.08) = 1.08, so a
						// fontSize of 40 becomes 43.
						this.scaleFactor = Mathf.Min (Screen.width / 1000f, Screen.height / 1000f);
						applyModifications ();
				} else {
						deactivateGUI ();
				}
    }

    /// <summary>
    /// this function applies the proper color and font size to the gui text
    /// </summary>

    public void applyModifications() {
        // At runtime the zero vector is ignored and the scale factor set in Start is used.
        applyModifications(Vector2.zero);
    }

    public void applyModifications(Vector2 sceneScreen)
    {

        // In the editor, scaling comes from the scene view size that is passed in. The material
        // color is only set at play time.
        if (Application.isPlaying == false)
        {
            this.scaleFactor = Mathf.Min(sceneScreen.x / 1000f, sceneScreen.y / 1000f);
        }
        else
        {
            //set the color of the gui label
            this.gameObject.GetComponent<GUIText>().material.color = textColor;
        }
        //set the font size
        this.gameObject.GetComponent<GUIText>().fontSize = Mathf.FloorToInt(this.fontSize * this.scaleFactor);
    }

	public void activateGUI(){
		((GUIText)this.GetComponent(typeof(GUIText))).enabled = true;
	}

	public void deactivateGUI(){
		((GUIText)this.GetComponent(typeof(GUIText))).enabled = false;
		if (!cameraGUI) {
						// Without cameraGUI the whole object is turned off, not only the text.
						this.gameObject.SetActive (false);
				}
	}
}
