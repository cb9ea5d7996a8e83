using UnityEngine;

/// <summary>
/// Sits on the player's car, so that the AI cars can measure their distance to it.
/// </summary>
public class MainController : MonoBehaviour {
    public static GameObject CurrentCar;

    private void Awake() {
        CurrentCar = gameObject;
    }
}
