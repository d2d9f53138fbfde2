using UnityEngine;

/// <summary>
/// Moves in local space each physics step at speed units per second along the axis picked by
/// axisType.
/// </summary>
public class punchController : MonoBehaviour
{
    public float speed = 120;
    
    //Axis type 1 = z, 2 = y, 3 = x
    public int axisType = 1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        // Any axisType other than 1, 2 or 3 leaves the object still.
        if (axisType == 1)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * speed);
        }
        if (axisType == 2)
        {
            transform.Translate(Vector3.up * Time.deltaTime * speed);
        }
        if (axisType == 3)
        {
            transform.Translate(Vector3.left * Time.deltaTime * speed);
        }
    }
}
