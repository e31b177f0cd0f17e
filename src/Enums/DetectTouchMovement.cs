/*
 * Reads touch input once per call to Calculate and publishes results in static fields: two touches
 * give pinch distance and twist angle changes, one touch gives a drag-based rotation vector and
 * sets newTouch, which Reset clears. The drag angles accumulate from values saved when the touch
 * began, so Calculate must see each Began phase.
 */
using UnityEngine;
namespace Enums {
    public enum Direction { Left, Right, Up, Down };
}
public class DetectTouchMovement : MonoBehaviour
{
    private static float touchOffset = 50;

    private const float pinchTurnRatio = Mathf.PI/2;
    private const float minTurnAngle = 0;
    private const float pinchRatio = 1;
    private const float minPinchDistance = 0;

    private const float panRatio = 1;
    private const float minPanDistance = 0;

    public static float turnAngleDelta;
    public static float turnAngle;
    public static float pinchDistanceDelta;
    public static float pinchDistance;

    public static bool newTouch;

    public static Vector3 rotation;

    private static Vector3 FirstPoint;
    private static Vector3 SecondPoint;

    private static float xAngle;
    private static float yAngle;

    private static float xAngleTemp;
    private static float yAngleTemp;

    public static void Calculate()
    {
        // Pinch and turn outputs are zeroed each call, so they hold nonzero values only on frames
        // where two touches moved.
        pinchDistance = pinchDistanceDelta = 0;
        turnAngle = turnAngleDelta = 0;

        // Pinch detection
        if (Input.touchCount == 2)
        {
            Touch touch1 = Input.touches[0];
            Touch touch2 = Input.touches[1];

            if (touch1.phase == TouchPhase.Moved || touch2.phase == TouchPhase.Moved)
            {
                pinchDistance = Vector2.Distance(touch1.position, touch2.position);
                // Subtracting deltaPosition recovers each touch's previous-frame position, giving
                // last frame's spacing.
                float prevDistance = Vector2.Distance(touch1.position - touch1.deltaPosition,
                    touch2.position - touch2.deltaPosition);

                pinchDistanceDelta = pinchDistance - prevDistance;

                if (Mathf.Abs(pinchDistanceDelta) > minPinchDistance)
                {
                    pinchDistanceDelta *= pinchRatio;
                }
                else
                {
                    pinchDistance = pinchDistanceDelta = 0;
                }

                turnAngle = Angle(touch1.position, touch2.position);
                float prevTurn = Angle(touch1.position - touch1.deltaPosition,
                    touch2.position - touch2.deltaPosition);
                // DeltaAngle wraps the change into -180..180, so crossing 0/360 (e.g. 350 to 10)
                // yields 20, not -340.
                turnAngleDelta = Mathf.DeltaAngle(prevTurn, turnAngle);

                if (Mathf.Abs(turnAngleDelta) > minTurnAngle)
                {
                    turnAngleDelta *= pinchTurnRatio;
                }
                else { turnAngle = turnAngleDelta = 0; }
            }
        }
        // Pan detection
        else if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {

                FirstPoint = Input.GetTouch(0).position;
                xAngleTemp = xAngle;
                yAngleTemp = yAngle;

            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {

                SecondPoint = Input.GetTouch(0).position;

                // A drag across the full screen width adds 180 degrees; a drag across the full
                // height adds 90.
                xAngle = xAngleTemp + (SecondPoint.x - FirstPoint.x) * 180 / Screen.width;
                yAngle = yAngleTemp + (SecondPoint.y - FirstPoint.y) * 90 / Screen.height;
                // Vertical drag becomes the x (pitch) component and horizontal drag the negated y
                // (yaw).
                rotation = new Vector3(yAngle, -xAngle, 0);

                newTouch = true;
            }

        }
    }

    public static void Reset()
    {
        newTouch = false;
    }

    private static float Angle(Vector2 pos1, Vector2 pos2)
    {
        Vector2 fromLine = pos2 - pos1;
        Vector2 toLine = new Vector2(1, 0);

        float angle = Vector2.Angle(fromLine, toLine);

        // Vector2 converts to Vector3 with z 0, so the cross product's z equals -fromLine.y and is
        // positive when the line points below the x axis, mapping such lines into 180..360.
        if (Vector3.Cross(fromLine, toLine).z > 0)
        {
            angle = 360 - angle;
        }

        return angle;
    }
}
