using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns a UI wheel with horizontal drags and clamps the angle to maximumAngle, then eases it back
/// to zero at wheelFreeSpeed degrees per second once released.
/// </summary>
public class SteeringWheelController : MonoBehaviour
{

    public float maximumAngle = 500f;
    public float wheelSize = 256f;
    public Vector2 deltaPivot = Vector2.zero;
    public float wheelFreeSpeed = 200f;
    /// <summary>
    /// Signed wheel angle in degrees, applied as the Z rotation in Update and returned by GetAngle.
    /// </summary>
    private float wheelAngle;
    private bool wheelBeingHeld;
    private Rect wheelPosition;
    private Vector2 wheelCenter;
    private float wheelTempAngle;
    private Vector2 touchPosition;
    private Vector2 lastDeltaIncrement = Vector2.zero;
    private Vector2 lastTouchPosition = Vector2.zero;
    private Vector2 deltaIncrement;
    UICamera.MouseOrTouch _touch;
    int _touchID = -1;
    bool Showing = false;

    void OnPress(bool isPress)
    {
        Debug.Log(this + ":Press:" + isPress);
        if (isPress)
        {
            GetComponent<UITexture>().alpha = 73;

            _touch = UICamera.currentTouch;
            _touchID = UICamera.currentTouchID;

            Debug.Log("Position: " + UICamera.lastTouchPosition);

            // The wheel jumps to sit under the pressed point before the alpha tween restarts from
            // its beginning.
            setNewPosition();
            GetComponent<TweenAlpha>().delay = 0;
            GetComponent<TweenAlpha>().duration = 1f;
            GetComponent<TweenAlpha>().ResetToBeginning();
            GetComponent<TweenAlpha>().enabled = true;
        }
    }

    private void setNewPosition()
    {
            Vector3 tempTouchPosition = UICamera.lastTouchPosition;
            Camera theCamera = NGUITools.FindCameraForLayer(this.gameObject.layer);
            // The touch is in screen pixels, so it goes through the UI camera to world space and
            // then into the parent's local space to match localPosition.
            Vector3 sumTouchPosition = theCamera.ScreenToWorldPoint(tempTouchPosition);
            Vector3 newPosition = transform.parent.worldToLocalMatrix.MultiplyPoint3x4(sumTouchPosition);
            newPosition.z = 0;
            transform.localPosition = newPosition;
    }

    // Use this for initialization
    void Start()
    {
        wheelBeingHeld = false;
        wheelCenter = new Vector2(transform.position.x, transform.position.y);
        wheelAngle = 0.0f;
        GetComponent<TweenAlpha>().enabled = true;
    }

    //FOR NGUI Joystick
    public float GetAngle()
    {
        return wheelAngle;
    }

    public void OnDragStart()
    {
        touchPosition = UICamera.lastTouchPosition;
        lastTouchPosition = touchPosition;
    }

    public void OnDrag(Vector2 delta)
   {
           wheelBeingHeld = true;
           Debug.Log("Doing Drag:"+delta);

           deltaIncrement = new Vector2(delta.x,delta.y);
           // Because Update copies touchPosition into lastTouchPosition, each drag delta is added
           // to the point Update last handled.
           touchPosition = lastTouchPosition + delta;
   }

   public void OnDragEnd()
   {
       wheelBeingHeld = false;
   }

    void Update()
    {




        if (wheelBeingHeld)
        {
            // A drag with no horizontal change returns early, so that frame neither turns the
            // wheel nor reapplies the rotation.
            if (lastTouchPosition.x == touchPosition.x)
            {
                return;
            }

            float tempWheelTempAngle = Vector2.Angle(Vector2.up, new Vector2(touchPosition.x,touchPosition.y) +deltaIncrement);
            // The distance also counts vertical movement once x has changed, while only the sign
            // of the x change picks the direction. For example, a move of (3, 4) gives 5 and
            // subtracts 5 degrees.
            float distance= Vector2.Distance(lastTouchPosition, touchPosition);
            // Moves of one unit or less are ignored.
            if (distance > 1)
            {
                if (touchPosition.x > lastTouchPosition.x)
                {
                    wheelAngle -= distance;
                }
                else
                {
                    wheelAngle += distance;
                }
            }
            lastTouchPosition = touchPosition;

            if (wheelAngle > maximumAngle)
                wheelAngle = maximumAngle;
            else if (wheelAngle < -maximumAngle)
                wheelAngle = -maximumAngle;

            wheelTempAngle = tempWheelTempAngle;
        }
        else if (!Mathf.Approximately(0.0f, wheelAngle))
        {
            float wheelFreeAngle = wheelFreeSpeed * Time.deltaTime;
            // If the step would pass zero, the angle snaps to zero instead. At the default 200 and
            // 60 frames per second, the step is about 3.33 degrees, so an angle of 2 becomes 0.
            if (Mathf.Abs(wheelFreeAngle) > Mathf.Abs(wheelAngle))
            {
                wheelAngle = 0;
            }
            else if (wheelAngle > 0)
                wheelAngle -= wheelFreeAngle;
            else
                wheelAngle += wheelFreeAngle;
        }
        // Runs every frame the early return is not taken, so the returning wheel keeps rotating
        // visibly.
        transform.localRotation = Quaternion.Euler(0.0f, 0.0f, wheelAngle);
    }
}
