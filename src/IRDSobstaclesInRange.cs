/*
 * A plain class, not a component, that groups one obstacle's index, its left and right neighbours,
 * free-side flags and weights.
 */
using UnityEngine;

public class IRDSobstaclesInRange
{
    public int obstacleIndex;//current obstacle
    public int obstacleToLeftIndex;
    public int obstacleToRightIndex;
    public bool freeSpaceOnRight;
    public bool freeSpaceOnLeft;
    public float distanceWeight;
    public float sideWeight;
    public IRDSCarControllerAI vars;

}
