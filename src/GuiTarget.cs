/*
 * Points an on-screen cursor toward a target transform and can spawn a bobbing, spinning arrow
 * object above the target in the world. MoveToBounds puts the cursor at the target's screen
 * position clamped to the given bounds, mirroring that position to the screen edge when the target
 * is behind the camera, and rotates the cursor by its direction from the screen centre. Update
 * animates the arrow. Once the target is destroyed, MoveToBounds clears GuiManager's target and
 * removes the arrow.
 */
using UnityEngine;

public class GuiTarget
{
    private const string wsArrowPath = "Objects/Missions/Prefabs/arrowDownPrefab";
    private Transform wsArrowTrans;
    private Transform targetTransform;
    private Vector3 updatePosition;

    private float bounceTime;
    private bool up;

    public GuiTarget(Transform tranform, bool initWSArrow = false)
    {
        targetTransform = tranform;

        if (initWSArrow)
        {
            // The arrow spawns 75 units above the target, rotated 270 degrees about x; its start
            // position is kept in updatePosition as the base for bobbing.
            wsArrowTrans = ((GameObject)Object.Instantiate(
                                        Resources.Load(wsArrowPath),
                                        new Vector3(tranform.position.x, tranform.position.y + 75, tranform.position.z),
                                        Quaternion.Euler(new Vector3(270, 0, 0)))).transform;
            updatePosition = wsArrowTrans.position;
        }


    }

    public void MoveToBounds(ref Transform cursorTransform, Rect bounds)
    {
        if (targetTransform == null)
        {
            GuiManager.Instance.SetGuiTarget(null);
            if (wsArrowTrans != null)
            {
                GameObject.Destroy(wsArrowTrans.gameObject);
            }
            return;
        }

        float cursorZ = Camera.main.WorldToScreenPoint(cursorTransform.position).z;
        Vector3 targetScreenPos = Camera.main.WorldToScreenPoint(targetTransform.position);

        Vector3 newTargetScreenPos = targetScreenPos;
        // Behind the camera the projected point is reflected through the screen centre and scaled
        // so its larger axis reaches the edge: on a 960×640 screen, (600, 200) gives directions
        // (120, -120) and ratios 0.25 and 0.375, and lands at (160, 640).
        if (newTargetScreenPos.z < 0)
        {
            float xDir = newTargetScreenPos.x - Screen.width * 0.5f;
            float yDir = newTargetScreenPos.y - Screen.height * 0.5f;
            float xK = Mathf.Abs(xDir) / (Screen.width * 0.5f);
            float yK = Mathf.Abs(yDir) / (Screen.height * 0.5f);
            float maxK = Mathf.Max(xK, yK);
            newTargetScreenPos.x = Screen.width * 0.5f - xDir / maxK;
            newTargetScreenPos.y = Screen.height * 0.5f - yDir / maxK;
        }

        newTargetScreenPos.x = Mathf.Clamp(newTargetScreenPos.x, bounds.xMin, bounds.xMax);
        newTargetScreenPos.y = Mathf.Clamp(newTargetScreenPos.y, bounds.yMin, bounds.yMax);

        // Keeps the cursor at its current depth from the camera, so ScreenToWorldPoint places it
        // back in the same plane.
        newTargetScreenPos.z = Mathf.Abs(cursorZ);

        cursorTransform.position = Camera.main.ScreenToWorldPoint(newTargetScreenPos);

        Vector3 localPos = cursorTransform.localPosition;
        localPos.z = 0;
        cursorTransform.localPosition = localPos;

        Vector3 center = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, newTargetScreenPos.z);

        Vector3 look = newTargetScreenPos - center;

        // Angle in degrees of the vector from the screen centre to the cursor, plus 90; a point
        // straight above the centre gives 180.
        float turn = Mathf.Atan2(look.y, look.x) / Mathf.PI * 180 + 90;

        cursorTransform.localEulerAngles = new Vector3(0, 0, turn);

        cursorTransform.Translate(cursorTransform.up * 1, Space.World);

    }

    public void Update()
    {
        if (targetTransform == null || wsArrowTrans == null)
        {
            return;
        }

        // Reverses direction once more than one second has passed; either way the arrow moves one
        // unit per call.
        if (bounceTime > 1f)
        {
            up = !up;
            bounceTime = 0f;
        }
        bounceTime += Time.deltaTime;
        if (up)
        {
            updatePosition.y += 1;
        }
        else
        {
            updatePosition.y -= 1;
        }

        wsArrowTrans.position = updatePosition;

        wsArrowTrans.RotateAround(Vector3.up, Time.deltaTime);
    }

    public void Destroy()
    {
        if (wsArrowTrans != null)
        {
            GameObject.Destroy(wsArrowTrans.gameObject);
        }
    }
}
