/*
 * Spins the object about one of its own local axes, chosen by mode, at speed degrees per second,
 * once each physics step.
 */
using UnityEngine;

/// <summary>
/// Picks a local axis and sign: Forward rotates by a positive angle, Reverse by a negative one.
/// </summary>
public enum Axis
{
    xForward,
    xReverse,
    yForward,
    yReverse,
    zForward,
    zReverse
}

public class rotate : MonoBehaviour
{
    public Axis mode;
    public float speed;

    // FixedUpdate is called once per physics step
    void FixedUpdate() 
    {
        // Inside FixedUpdate, Time.deltaTime is the fixed timestep. For example, speed 90 with a
        // 0.02 s step turns 1.8 degrees per step.
        switch (mode)
        {
            case Axis.xForward:
                transform.Rotate(Time.deltaTime * speed, 0.0f, 0.0f, Space.Self);
                break;

            case Axis.xReverse:
                transform.Rotate(-Time.deltaTime * speed, 0.0f, 0.0f, Space.Self);
                break;

            case Axis.yForward:
                transform.Rotate(0.0f, Time.deltaTime * speed, 0.0f, Space.Self);
                break;

            case Axis.yReverse:
                transform.Rotate(0.0f, -Time.deltaTime * speed, 0.0f, Space.Self);
                break;

            case Axis.zForward:
                transform.Rotate(0.0f, 0.0f, Time.deltaTime * speed, Space.Self);
                break;

            case Axis.zReverse:
                transform.Rotate(0.0f, 0.0f, -Time.deltaTime * speed, Space.Self);
                break;
        }
    }
}
