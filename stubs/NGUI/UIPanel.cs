// Stand-in for NGUI's UIPanel (the menus' UI library, not in this repo): only what the project uses.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	// Center x, y and size x, y of the clipped area.
	public Vector4 clipRange;
}
