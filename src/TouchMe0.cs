/*
 * Reads the mouse and the first touch every frame. While the mouse button is held, it pans this
 * object by the viewport-space distance from where the press began. It also sorts the first touch
 * into a status string ("began", "moving", "stationary", "ended") and a horizontal direction,
 * published through static fields for other scripts. The direction comes from comparing the
 * current horizontal offset from the touch start with the last recorded offset.
 */
using UnityEngine;



public class TouchMe0 : MonoBehaviour

{
    /// <summary>
    /// Static, so every TouchMe0 instance writes the same fields and the last writer in a frame
    /// wins.
    /// </summary>
    public static string touchStatus = string.Empty;

    public static string directionStatus = string.Empty;

    public static string directionStatusForce = string.Empty;

    public enum SwipeDirection { Up, Down, Right, Left };



    /// <summary>
    /// The start y minus the current y. It is positive when the touch has moved down the screen,
    /// since screen y grows upward.
    /// </summary>
    public static float upDownTaker;

    float UpDown;

    float LeftRight;

    Vector2 currentSwipe;

    bool swiping, eventSent;

    Vector2 lastPosition;



    Vector3 startPos;



    Vector3 endPos;

    /// <summary>
    /// The last horizontal offset used to pick a direction. It is reset to 0 when a touch ends or
    /// goes stationary.
    /// </summary>
    float previousPos;
    float previousPosX;

    Vector3 dragOrigin;

    void Update()

    {
        if (Input.GetMouseButtonDown(0))

        {
            dragOrigin = Input.mousePosition;
            // The first frame only records the drag origin; panning begins on the next frame. A
            // touch, which also presses the mouse, still has its phase read below.
            if (Input.touchCount == 0) return;
        }

        if (!Input.GetMouseButton(0) && Input.touchCount == 0) return;

        // dragOrigin is not updated while the button is held, so the offset stays relative to the
        // press point. On a 1920-pixel-wide screen, a drag of 192 px gives 0.1.
        Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - dragOrigin);

        // Halved, and the screen-vertical drag moves along world z. Holding the example 0.1 offset
        // keeps translating 0.05 units every frame.
        Vector3 move = new Vector3(pos.x * 0.5f, 0, pos.y * 0.5f);

        if (Input.GetMouseButton(0))
            transform.Translate(move, Space.World);


        if (Input.touchCount > 0)

        {

            Touch touch = Input.GetTouch(0);



            if (touch.phase == TouchPhase.Began)

            {

                touchStatus = "began";

                startPos = touch.position;





            }

            else if (touch.phase == TouchPhase.Stationary)

            {
                // endPos is the position from the last Moved or Ended phase, not the current one.
                // The 2-pixel test therefore compares the start with the last moved point.
                float stationDiff = (startPos - endPos).magnitude;



                if (stationDiff > 2)

                {
                    touchStatus = "stationary";

                    startPos = touch.position;

                    directionStatusForce = directionStatus = string.Empty;

                    previousPos = 0;
                    previousPosX = 0;
                }

            }

            else if (touch.phase == TouchPhase.Ended)
            {
                touchStatus = "ended";

                endPos = touch.position;

                directionStatusForce = directionStatus = string.Empty;

                previousPos = 0;
                previousPosX = 0;
            }
            else if (touch.phase == TouchPhase.Moved)

            {

                touchStatus = "moving";
                endPos = touch.position;
                float YZStatus = (startPos - endPos).magnitude;
                if (YZStatus > 0.1f)
                {
                    // Both offsets are start minus current. LeftRight grows as the touch moves
                    // toward smaller screen x.
                    UpDown = startPos.y - endPos.y;
                    LeftRight = startPos.x - endPos.x;
                    upDownTaker = startPos.y - endPos.y;

                    // Only moves that are more horizontal than vertical update the direction.
                    // Vertical moves leave it unchanged.
                    if (Mathf.Abs(UpDown) < Mathf.Abs(LeftRight))
                    {

                        // Offsets of 10 then 25 give "right". A following 15 gives "left" and
                        // lowers previousPosX to 15, so the next growth gives "right" again.
                        if (LeftRight > previousPosX)
                        {
                            directionStatusForce = "right";
                            print("right");
                            previousPosX = LeftRight;
                        }
                        else if (LeftRight < previousPosX)
                        {
                            previousPos = 0;
                            previousPosX = LeftRight;
                            directionStatusForce = "left";
                            print("left");
                        }
                    }
                }
                else
                {
                    // Movement of 0.1 px or less counts as stationary and restarts the offsets
                    // from here.
                    touchStatus = "stationary";
                    startPos = touch.position;
                    previousPos = 0;
                    previousPosX = 0;
                }
            }

            else

            {

                // Any other phase, such as Canceled, clears the status but leaves the direction
                // strings.
                touchStatus = string.Empty;

            }

        }

    }

}
