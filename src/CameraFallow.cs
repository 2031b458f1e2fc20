/*
 * Eases the camera toward the target plus an offset each LateUpdate, but only while the target is
 * inside limits placed around its starting position. The flags choose whether x, y or both are
 * bounded, and lockY keeps the camera at y 0. Once the target crosses a limit the camera stops
 * moving and holds its last place. The camera z is fixed at -6.28.
 */
using UnityEngine;

public class CameraFallow : MonoBehaviour {

    private Vector3 offset;

    public Transform target;
    [Space(2)]
    public bool lockY = true;
    public bool LimitX = true;
    public bool LimitY = true;
    [Space(3)]
    public float xOffset = 3f;
    public float yOffset = 3f;
    [Space(2)]
    public float limitMaxYPos = 0.1f;
    public float limitMinYPos = 22f;
    [Space(2)]
    public float limitMaxXPos = 40f;
    public float limitMinXPos = 1f;
    [Space(2)]
    public float camSpeed = 2f;

    void Start()
    {
        // Limits become relative to the target's start: each limit is offset by its position.
        limitMaxYPos = limitMaxYPos + target.transform.position.y;
        limitMinYPos = limitMinYPos + target.transform.position.y;
        limitMaxXPos = limitMaxXPos + target.transform.position.x;
        limitMinXPos = limitMinXPos + target.transform.position.x;
    }

    // Update is called once per frame
    void LateUpdate () {
        // With lockY set, the camera moves only when LimitX is on and LimitY is off; any other
        // combination leaves it still, because the else-if chain below is skipped.
        if(lockY){
            if(!LimitY && LimitX && lockY)
            {
                if (target.transform.position.x < limitMaxXPos)
                {
                    if (target.transform.position.x > limitMinXPos)
                    {
                        offset = new Vector3(target.position.x + xOffset, 0.0f, -6.28f);
                        // Lerp moves the camera by a fraction camSpeed*deltaTime of the remaining
                        // gap, clamped to 1. At speed 2 and 60 fps that is about 3.3% per frame,
                        // so the camera eases in instead of snapping.
                        transform.position = Vector3.Lerp(transform.position, offset, camSpeed * Time.deltaTime);
                    }
                }
            }
        }
        else if (LimitY && !LimitX)
        {
            // Only y is bounded here; x follows freely.
            if (target.transform.position.y < limitMaxYPos)
            {
                if (target.transform.position.y > limitMinYPos)
                {
                    offset = new Vector3(target.position.x + xOffset, target.position.y + yOffset, -6.28f);
                    transform.position = Vector3.Lerp(transform.position, offset, camSpeed * Time.deltaTime);
                }
            }
        }
        else if (!LimitY && LimitX)
        {
            // Only x is bounded here; y follows with yOffset.
            if (target.transform.position.x < limitMaxXPos)
            {
                if (target.transform.position.x > limitMinXPos)
                {
                    offset = new Vector3(target.position.x + xOffset, target.position.y + yOffset, -6.28f);
                    transform.position = Vector3.Lerp(transform.position, offset, camSpeed * Time.deltaTime);
                }
            }
        }
        else if(LimitY && LimitX)
        {
            // Both axes are bounded, so the target must be inside all four limits.
            if (target.transform.position.y < limitMaxYPos)
            {
                if (target.transform.position.y > limitMinYPos)
                {
                    if (target.transform.position.x < limitMaxXPos)
                    {
                        if (target.transform.position.x > limitMinXPos)
                        {
                            offset = new Vector3(target.position.x + xOffset, target.position.y + yOffset, -6.28f);
                            transform.position = Vector3.Lerp(transform.position, offset, camSpeed * Time.deltaTime);
                        }
                    }
                }
            }
        }
    }
}
