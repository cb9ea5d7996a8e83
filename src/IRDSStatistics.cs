using UnityEngine;

/// <summary>
/// Race statistics; referenced by IRDSManager.statistics.
/// </summary>
public class IRDSStatistics : MonoBehaviour
{

}
