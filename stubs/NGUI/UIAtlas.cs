// Stand-in for NGUI's UIAtlas (the menus' UI library, not in this repo): only what the project uses.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	// The atlas to draw with in place of this one.
	public UIAtlas replacement;
}
