using UnityEngine;


public class FollowPlanet : MonoBehaviour{
    // Planets GameObject
    private GameObject sun;
    private GameObject mercury;
    private GameObject earth;
    private GameObject venus;
    private GameObject jupiter;
    private GameObject saturn;
    private GameObject uranus;
    private GameObject neptune;
    private GameObject mars;

    // Keep track of state of camera
    public int currentFollowingObject = -1;

    // How far away the camera takes to a planet, the larger the farther
    public int cameraOffsetZToSun = 40;
    public float cameraOffsetZToPlanet = 2.5f;

    // Start is called before the first frame update
    void Start() {
        // Because each game object can have the same name "Image"
        // Then we need to use GameObject.Find() to find the object based on the planet's name
        sun = GameObject.Find("Sun");
        // Each name must match a scene object exactly. If Find returns null, the matching Follow
        // method throws when called.
        mercury = GameObject.Find("Mercury");
        earth = GameObject.Find("Earth");
        venus = GameObject.Find("Venus");
        jupiter = GameObject.Find("Jupiter");
        saturn = GameObject.Find("Saturn");
        uranus = GameObject.Find("Uranus");
        neptune = GameObject.Find("Neptune");
        mars = GameObject.Find("Mars");
    }

    // Set the camera as the child of the planet, rotate and translate to a nice position to watch the planet
    private void FollowSelectedPlanet(Transform planetTransform) {
        // The local rotation and position are overwritten next, so where the camera stood before
        // does not matter. Parenting to the planet rather than its "Image" child lets the camera
        // ride the orbit without turning with the spin.
        transform.SetParent(planetTransform);

        AdjustProperRotation();
        AdjustProperPosition(planetTransform);
    }

    public void GoToSun() {
        // Unparent first so the local resets below act as world values. The camera ends at the
        // world origin with no rotation.
        transform.parent = null;

        ResetRotation();
        ResetPosition();
    }

    public void FollowMercury() {
        FollowSelectedPlanet(mercury.transform);
    }

    public void FollowVenus() {
        FollowSelectedPlanet(venus.transform);
    }

    public void FollowEarth() {
        FollowSelectedPlanet(earth.transform);
    }

    public void FollowMars() {
        FollowSelectedPlanet(mars.transform);
    }

    public void FollowJupiter() {
        FollowSelectedPlanet(jupiter.transform);
    }

    public void FollowSaturn() {
        FollowSelectedPlanet(saturn.transform);
    }

    public void FollowUranus() {
        FollowSelectedPlanet(uranus.transform);
    }

    public void FollowNeptune() {
        FollowSelectedPlanet(neptune.transform);
    }

    private void AdjustProperRotation() {
        transform.localRotation = Quaternion.Euler(0, 0, 0);
    }

    private void ResetRotation() {
        transform.localRotation = Quaternion.identity;
    }

    private void ResetPosition() {
        transform.localPosition = Vector3.zero;
    }

    private void AdjustProperPosition(Transform planetTransform) {
        // Set the position a distance away from the center of the planet
        transform.localPosition = new Vector3(0, 0, -cameraOffsetZToPlanet - (planetTransform.localScale.x / 20));
    }
}
