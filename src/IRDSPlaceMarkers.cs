using UnityEngine;

/// <summary>
/// Places the race markers; referenced by IRDSManager.placeMarkers.
/// </summary>
public class IRDSPlaceMarkers : MonoBehaviour
{

}
