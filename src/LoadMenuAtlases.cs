/*
 * Points mainAtlas at the HD menu atlas when the larger screen side is at least 640 pixels, and at
 * the SD atlas otherwise.
 */
using UnityEngine;

public class LoadMenuAtlases : MonoBehaviour
{
	
	public UIAtlas mainAtlas;
	
	void Awake ()
	{

			if (Mathf.Max (Screen.currentResolution.width, Screen.currentResolution.height) >= 640) {
			
					mainAtlas.replacement = Resources.Load ("Atlases/Menu HUD HD", typeof(UIAtlas)) as UIAtlas;
					
			} else {
			
					mainAtlas.replacement = Resources.Load ("Atlases/Menu HUD SD", typeof(UIAtlas)) as UIAtlas;
			}
		
	}
	
}
