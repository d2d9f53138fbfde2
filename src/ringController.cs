using UnityEngine;

/// <summary>
/// The parent needs moveObject and an "effectWin" child, and the grandparent needs baseController.
/// Without them Start or Update throws.
/// </summary>
public class ringController : MonoBehaviour
{   
    public AudioClip hoopOk;
    /// <summary>
    /// Added once per passed ring to the saved PlayerPrefs total "GQTY".
    /// </summary>
    public int gemValue = 5;
    private GameObject ringEffectWin, player;
    private bool isDone;

    // Start is called before the first frame update
    void Start()
    {   
        //Look for player in scene
        player = GameObject.FindGameObjectWithTag("Player");
        //Find the effect or particle
        ringEffectWin = transform.parent.Find("effectWin").gameObject;
    }

    // Update is called once per frame
    void Update()
    {   
        //If the object is not moving, move it
        if (!transform.parent.GetComponent<moveObject>().enabled && !transform.parent.parent.GetComponent<baseController>().isFalling)
            transform.parent.GetComponent<moveObject>().enabled = true;

        //If the ring was picked, no need to continue saying anything
        if (isDone)
            return;

        //If the player has passed the ring
        if ((player.transform.position.x - (player.transform.localScale.x / 2)) > transform.position.x)
            //If is not a center of a figure
            if (!transform.parent.Find("center")) 
            {    
                // Runs once the player's trailing edge (x minus half its scale) is past the ring.
                // Rings whose parent has a "center" child are never scored here.
                Assets.options.PlayClip(hoopOk);
                // Disabling the collider stops OnCollisionEnter from starting a second shrink.
                GetComponent<MeshCollider>().enabled = false;
                
                //Launch animation or particle 
                if (ringEffectWin != null)
                    ringEffectWin.SetActive(true);

                //Add gems to player
                PlayerPrefs.SetInt("GQTY", PlayerPrefs.GetInt("GQTY") + gemValue);

                //Call the decreaser function
                InvokeRepeating("ReduceSize", 0, 0.025f);
                // Blocks scoring again. The moveObject re-enable above still runs every frame.
                isDone = true;
            }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.gameObject.name == "itemsPicker")
        {
            // Shrinks the ring without the sound, effect or gems.
            isDone = true;
            GetComponent<MeshCollider>().enabled = false;
            InvokeRepeating("ReduceSize", 0, 0.025f);
        }
    }

    //Decrease size to simulate fade out
    void ReduceSize()
    {
        // Scale drops 5% every 0.025 s. From scale 1 that takes 82 ticks (0.95^82 ≈ 0.0149), about
        // 2 s.
        if (transform.parent.localScale.x <= 0.015)
        {
            CancelInvoke("ReduceSize");
            // Destroying the parent removes the ring and its effect together.
            Destroy(transform.parent.gameObject);
        }
        else
            transform.parent.localScale = new Vector3(transform.parent.localScale.x * 0.95f, transform.parent.localScale.y * 0.95f, transform.parent.localScale.z * 0.95f);
    }
}
