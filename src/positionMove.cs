/*
 * Moves an object back and forth along one screen axis. Start sizes the trip as a percentage of
 * the screen's width or height and works out a per-tick step. Repeating invokes then alternate
 * between MoveIn, which steps toward the target, and MoveOut, which steps back to the start. Each
 * cancels itself and restarts the other when it arrives, so the cycle never ends.
 */
using UnityEngine;

/// <summary>
/// Direction of travel: Up and Down move along y, Left and Right along x.
/// </summary>
public enum Direction
{
    Up,
    Down,
    Left,
    Right
}

public class positionMove : MonoBehaviour
{
    /// <summary>
    /// Read in Start to build the target, and again on every tick to pick the branch.
    /// </summary>
    public Direction moveTo;
    /// <summary>
    /// Distance moved per tick, worked out once in Start.
    /// </summary>
    private float unit;
    private Vector3 originalPos, targetPos;

    /// <summary>
    /// Trip length as a percentage of screen height for Up/Down, or of screen width for Left/Right.
    /// </summary>
    public float porcentMove = 10;
    /// <summary>
    /// duration and refreshRate are both in milliseconds: one leg takes duration/refreshRate ticks,
    /// each refreshRate ms apart.
    /// </summary>
    public float duration = 3000;
    public float refreshRate = 50;

    // Start is called before the first frame update
    void Start()
    {   
        //Get original position from the attached object
        originalPos = transform.position;
        
        //Calculate the target position and the original one
        float myWidth = Screen.width;
        float myHeight = Screen.height;

        // Example: on a screen 1080 high with porcentMove 10, Up puts targetPos 108 above the
        // start.
        if (moveTo == Direction.Up)
            targetPos = new Vector3(originalPos.x, originalPos.y + (myHeight * porcentMove / 100), originalPos.z);

        if (moveTo == Direction.Down)
            targetPos = new Vector3(originalPos.x, originalPos.y - (myHeight * porcentMove / 100), originalPos.z);

        if (moveTo == Direction.Left)
            targetPos = new Vector3(originalPos.x - (myWidth * porcentMove / 100), originalPos.y, originalPos.z);

        if (moveTo == Direction.Right)
            targetPos = new Vector3(originalPos.x + (myWidth * porcentMove / 100), originalPos.y, originalPos.z);
        
        //Calculate how much units i need to sum to move in the duration in milisencods
        unit = (moveTo == Direction.Up || moveTo == Direction.Down) ? Mathf.Abs(originalPos.y - targetPos.y) : Mathf.Abs(originalPos.x - targetPos.x);
        // Continuing the example: 108 / (3000 / 50) = 1.8 per tick, about 60 ticks per leg. The
        // InvokeRepeating call below divides refreshRate by 1000 because it takes seconds.
        unit = unit / (duration / refreshRate);
        
        //Call the refresh function
        InvokeRepeating("MoveIn", 0, refreshRate / 1000);
    }

    /// <summary>
    /// Steps one unit toward targetPos on the chosen axis. When the object reaches or passes the
    /// target, it stops and switches to MoveOut. The last step can overshoot by up to one unit.
    /// </summary>
    void MoveIn()
    {
        if (moveTo == Direction.Up)
            if (transform.position.y < targetPos.y)
                transform.position = new Vector3(transform.position.x, transform.position.y + unit, transform.position.z);
            else
            {
                // Cancelling before starting the other method keeps only one of MoveIn or MoveOut
                // repeating at a time.
                CancelInvoke("MoveIn");
                InvokeRepeating("MoveOut", 0, refreshRate / 1000);
            }

        if (moveTo == Direction.Down)
            if (transform.position.y > targetPos.y)
                transform.position = new Vector3(transform.position.x, transform.position.y - unit, transform.position.z);
            else
            {
                CancelInvoke("MoveIn");
                InvokeRepeating("MoveOut", 0, refreshRate / 1000);
            }

        if (moveTo == Direction.Left)
            if (transform.position.x > targetPos.x)
                transform.position = new Vector3(transform.position.x - unit, transform.position.y, transform.position.z);
            else
            {
                CancelInvoke("MoveIn");
                InvokeRepeating("MoveOut", 0, refreshRate / 1000);
            }

        if (moveTo == Direction.Right)
            if (transform.position.x < targetPos.x)
                transform.position = new Vector3(transform.position.x + unit, transform.position.y, transform.position.z);
            else
            {
                CancelInvoke("MoveIn");
                InvokeRepeating("MoveOut", 0, refreshRate / 1000);
            }
    }

    /// <summary>
    /// Mirror of MoveIn: steps back toward originalPos, then hands control back to MoveIn.
    /// </summary>
    void MoveOut()
    {
        if (moveTo == Direction.Up)
            if (transform.position.y > originalPos.y)
                transform.position = new Vector3(transform.position.x, transform.position.y - unit, transform.position.z);
            else
            {
                // MoveIn restarts with no delay, so there is no pause at the start point.
                CancelInvoke("MoveOut");
                InvokeRepeating("MoveIn", 0, refreshRate / 1000);
            }

        if (moveTo == Direction.Down)
            if (transform.position.y < originalPos.y)
                transform.position = new Vector3(transform.position.x, transform.position.y + unit, transform.position.z);
            else
            {
                CancelInvoke("MoveOut");
                InvokeRepeating("MoveIn", 0, refreshRate / 1000);
            }

        if (moveTo == Direction.Left)
            if (transform.position.x < originalPos.x)
                transform.position = new Vector3(transform.position.x + unit, transform.position.y, transform.position.z);
            else
            {
                CancelInvoke("MoveOut");
                InvokeRepeating("MoveIn", 0, refreshRate / 1000);
            }

        if (moveTo == Direction.Right)
            if (transform.position.x > originalPos.x)
                transform.position = new Vector3(transform.position.x - unit, transform.position.y, transform.position.z);
            else
            {
                CancelInvoke("MoveOut");
                InvokeRepeating("MoveIn", 0, refreshRate / 1000);
            }
    }
}
