using UnityEngine;

public class Planet : MonoBehaviour
{
    // The planets will rotate around the sun
    Vector3 starPos;

    // The gameobject of the image to rotate around yourself
    Transform image;

    // The planets will rotate arond the sun at rotationSpeedAroundStar
    // The planets will rotate arond yourself at rotationSpeedAroundSelf
    public float rotationSpeedAroundStar = 30f;
    public float rotationSpeedAroundSelf = 2f;

    // Start is called before the first frame update
    void Start()
    {
        // Read once, so if the Sun moves later, planets keep circling the old point.
        starPos = GameObject.Find("Sun").transform.position;
        image = transform.Find("Image");
    }

    // Update is called once per frame
    void Update()
    {
        rotateAroundStar();
        rotateAroundSelf();
    }

    private void rotateAroundStar() {
        // At 30 degrees per second, a full orbit takes 12 seconds.
        transform.RotateAround(starPos, -Vector3.up, rotationSpeedAroundStar * Time.deltaTime);
    }

    private void rotateAroundSelf() {
        // Only the "Image" child spins, by a fixed angle each frame, so the orbit on this
        // transform is unaffected.
        image.Rotate(new Vector3(0f, -rotationSpeedAroundSelf, 0f));
    }
}
