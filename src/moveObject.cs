/*
 * Moves an object back and forth along one axis of its local position, starting from where it is
 * placed and going quantityMove units in the chosen direction. Start works out the far end and a
 * step size, then a timer calls MoveIn every refreshRate seconds; each call moves one step and
 * flips the direction when a bound is passed, so the motion ping-pongs without end.
 */
using UnityEngine;

public class moveObject : MonoBehaviour
{
    public Direction moveTo;
    public float quantityMove = 1f;
    public float refreshRate = 0.025f;
    public float duration = 1f;

    private float unit;
    private Vector3 originalPos;
    private Vector3 targetPos;

    void Start()
    {
        originalPos = this.transform.localPosition;
        // Any direction value other than the four handled leaves the target at the start, and
        // MoveIn then never moves the object.
        targetPos = moveTo == Direction.Up ? new Vector3(originalPos.x, originalPos.y + this.quantityMove, originalPos.z) : moveTo == Direction.Down ? new Vector3(originalPos.x, originalPos.y - this.quantityMove, originalPos.z) :
                    moveTo == Direction.Left ? new Vector3(originalPos.x - quantityMove, originalPos.y, originalPos.z) : moveTo == Direction.Right ? new Vector3(originalPos.x + quantityMove, originalPos.y, originalPos.z) : originalPos;
        // Step size spreads the distance over the ticks in one leg: quantityMove 1, duration 1 and
        // refreshRate 0.025 give 40 ticks of 0.025 units each.
        unit = Mathf.Abs(quantityMove) / (duration / refreshRate);
        InvokeRepeating("MoveIn", 0, refreshRate);
    }

    void MoveIn()
    {
        if (moveTo == Direction.Up)
        {
            // Bounds use Max and Min of start and target, so a negative quantityMove still gives a
            // valid range. The last step of a leg can pass the bound by less than one step before
            // the direction flips.
            if (this.transform.localPosition.y < Mathf.Max(originalPos.y, targetPos.y))
            {
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + unit, this.transform.localPosition.z);
            }
            else
            {
                moveTo = Direction.Down;
            }
        }
        else if (moveTo == Direction.Down)
        {
            if (this.transform.localPosition.y > Mathf.Min(originalPos.y, targetPos.y))
            {
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y - unit, this.transform.localPosition.z);
            }
            else
            {
                moveTo = Direction.Up;
            }
        }
        else if (moveTo == Direction.Left)
        {
            if (this.transform.localPosition.x > Mathf.Min(originalPos.x, targetPos.x))
            {
                this.transform.localPosition = new Vector3(this.transform.localPosition.x - unit, this.transform.localPosition.y, this.transform.localPosition.z);
            }
            else
            {
                moveTo = Direction.Right;
            }
        }
        else if (moveTo == Direction.Right)
        {
            if (this.transform.localPosition.x < Mathf.Max(originalPos.x, targetPos.x))
            {
                this.transform.localPosition = new Vector3(this.transform.localPosition.x + unit, this.transform.localPosition.y, this.transform.localPosition.z);
            }
            else
            {
                moveTo = Direction.Left;
            }
        }
    }
}
