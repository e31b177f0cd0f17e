/*
 * Rotates the object by single-finger drags, adding frame-scaled touch deltas to stored pitch and
 * yaw and rebuilding its local rotation.
 */
using UnityEngine;

public class CameraSwipe : MonoBehaviour
{
    private float xAngle;
    private float yAngle;
    private float rotationSpeed = 2;
    // Start is called before the first frame update
    void Start()
    {
        xAngle = transform.localEulerAngles.x;
        // Yaw is kept negated, so the negation at assignment restores the starting yaw.
        yAngle = -transform.localEulerAngles.y;
    }

    void LateUpdate() {
        if (Input.touchCount > 0)
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                xAngle += Input.GetTouch(0).deltaPosition.y * rotationSpeed * Time.deltaTime;
                yAngle += Input.GetTouch(0).deltaPosition.x * rotationSpeed * Time.deltaTime;
                transform.localRotation = Quaternion.Euler(xAngle, -yAngle, 0);
            }
    }
}
