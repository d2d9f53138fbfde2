using UnityEngine;

/// <summary>
/// Pulses the scale between the original and targetScale percent larger. It waits a random time
/// between sleepBetweenMin and sleepBetweenMax ms before each new pulse.
/// </summary>
public class scaleZoom : MonoBehaviour
{
    //Interval between zoom in, only works with InvokeRepeating
    public int sleepBetweenMin = 0;
    public int sleepBetweenMax = 0;
    
    /// <summary>
    /// Derived from x only and added equally to all axes. A non-uniform scale keeps its
    /// differences, not its ratios. For example, scale 1, 10%, 3000 / 50 gives 0.1 / 60 ≈ 0.00167
    /// per tick.
    /// </summary>
    private float unit;
    private Vector3 originalSize, targetSize;

    public float targetScale = 10;
    public float duration = 3000;
    public float refreshRate = 50;

    // Start is called before the first frame update
    void Start()
    {   
        //Get original scale from the attached object
        originalSize = transform.localScale;
        
        //Calculate the target scale and the original one
        targetSize = originalSize + ((originalSize * targetScale) / 100);
        
        //Calculate how much units i need to sum to move in the duration in milisencods
        unit = (targetSize.x - originalSize.x) / (duration / refreshRate);
        
        //Call the refresh function
        InvokeRepeating("ZoomIn", 0, refreshRate / 1000);
    }

    private void ZoomIn()
    {
        //Change the size step by step
        if (transform.localScale.x < targetSize.x)
            transform.localScale = new Vector3(transform.localScale.x + unit, transform.localScale.y + unit, transform.localScale.z + unit);
        else
        {
            //Invert the zoom calling a diferent function
            CancelInvoke("ZoomIn");
            // Cancel first so that only one zoom direction runs at a time.
            InvokeRepeating("ZoomOut", 0, refreshRate / 1000);
        }
    }

    private void ZoomOut()
    {
        if (transform.localScale.x > originalSize.x)
            transform.localScale = new Vector3(transform.localScale.x - unit, transform.localScale.y - unit, transform.localScale.z - unit);
        else
        {
            //Returning to the initial position
            CancelInvoke("ZoomOut");
            //SLeep between zoom in
            float sleepBetween = Random.Range(sleepBetweenMin, sleepBetweenMax);
            // Integer Random.Range excludes the max, and equal bounds return min. Dividing by 1000
            // turns ms into seconds.
            sleepBetween = sleepBetween / 1000;
            InvokeRepeating("ZoomIn", sleepBetween, refreshRate / 1000);
        }
    }
}
