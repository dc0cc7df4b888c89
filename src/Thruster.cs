using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(Light))] // Required: Light component for thruster

public class Thruster : MonoBehaviour  {
    Light thrusterLight; // declare light variable thrusterLight

    void Awake() {
        thrusterLight = GetComponent<Light>(); // this gets the light component from the game object 
    }
    
    void start() {
        // set to false and off as default
        thrusterLight.enabled = false;
        thrusterLight.intensity = 0;
    }

    public void Intensity(float inten) {
        thrusterLight.intensity = inten;
    }
}
