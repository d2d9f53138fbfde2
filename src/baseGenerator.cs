/*
 * Builds the chain of bases the player runs along: when the player nears the newest base and it is
 * activated, a new falling base is made one baseWidth right and StartHeight above it, sometimes
 * with an obstacle or, failing that, a ring. lastBase is the newest base and previousBase the one
 * before, whose height baseController uses to activate and judge landings. newBaseForImpulse drops
 * a fixed, active base near the player after special moves, and stopCurrentBase halts whichever
 * bases are still falling.
 */
using UnityEngine;

public class baseGenerator : MonoBehaviour {

	public GameObject baseObject;
	private GameObject lastBase;
	private GameObject player;
	public float StartHeight = 1.5f;
	public float baseReduction = 5f;
	public float maxBaseReduction = 50f;
	public float obstacleProb = 5f;
	public float ringProb = 5f;
	public float baseWidth = 4f;
	public GameObject previousBase;

	public GameObject[] rings;

	// Use this for initialization
	void Start () {
		// Starts from the first base-tagged object in the scene, which serves as both last and
		// previous base.
		lastBase = GameObject.FindGameObjectWithTag("base");
		player = GameObject.FindGameObjectWithTag("Player");
		previousBase = lastBase;
		PlayerPrefs.SetInt("RACHA",0);
	}

	// Update is called once per frame
	void Update () {
        // No bases are spawned during propulsion or an impulse; those place their own through
        // newBaseForImpulse.
        if (lastBase == null || player.GetComponent<ballController>().doingPropulsion || player.GetComponent<ballController>().doingImpulse) {
			return;
		}

		// Triggers once the player is past baseWidth/2.5 before the last base's centre, 1.6 for
		// width 4.
		if(player.transform.position.x > lastBase.transform.position.x-(baseWidth/2.5f) && lastBase.GetComponent<baseController>().isActivated){
			Vector3 newPos = new Vector3(player.transform.position.x+baseWidth, player.transform.position.y - (StartHeight), 0);
			if(lastBase != null){
				newPos = new Vector3(lastBase.transform.position.x+baseWidth, lastBase.transform.position.y + (StartHeight), 0);
				previousBase = lastBase;
			}
			lastBase = Instantiate(baseObject, newPos, baseObject.transform.rotation);

			// Obstacle chance grows by multiplier percent per checkpoint: 5 with multiplier 10 and
			// 3 checkpoints gives 6.5.
			float obsProb = obstacleProb + (((obstacleProb)*(player.GetComponent<ballController>().checkpointsReached*player.GetComponent<ballController>().checkpointsMultiplier))/100);
			lastBase.transform.Find("obstacle").gameObject.SetActive(obsProb > UnityEngine.Random.Range(0,100));

			if(!lastBase.transform.Find("obstacle").gameObject.activeSelf){
				if(ringProb > UnityEngine.Random.Range(0,100)){
					// Ring type follows the player's x, with bands split at 300 and 600.
					int ringType = (player.transform.position.x < 300) ? 0 : (player.transform.position.x < 600 ? 1 : 2);
					GameObject ring = Instantiate(rings[ringType], lastBase.transform);
					ring.transform.position = new Vector3(0,0.9f,0f);
					// The local position set last is the one that holds, 0.9 above the base's
					// origin.
					ring.transform.localPosition = new Vector3(0,0.9f,0f);
				}
			}
		}
	}

	public void newBaseForImpulse(float xPos = -1){
		// x is xPos when positive, otherwise the player's x, plus half a base width; y is 0.4
		// below the player.
		Vector3 basePos = new Vector3(((xPos > 0) ? xPos : player.transform.position.x) + baseWidth/2f, player.transform.position.y - 0.4f, 0);
		previousBase = lastBase;
		lastBase = Instantiate(baseObject, basePos, baseObject.transform.rotation);
		lastBase.GetComponent<baseController>().isFalling = false;
		lastBase.GetComponent<baseController>().isActivated = true;

		// With no last base, for example after ResurrectPlayer destroyed them all, the new base
		// also serves as the previous one.
		if(previousBase == null){
			previousBase = lastBase;
		}
	}

	public void stopCurrentBase(){
		// If the previous base has settled, only the newest is stopped; otherwise both are stopped
		// and the newest is flagged twoFalling.
		if(previousBase != null && previousBase.GetComponent<baseController>() && !previousBase.GetComponent<baseController>().isFalling){
			if(lastBase != null && lastBase.GetComponent<baseController>() && lastBase.GetComponent<baseController>().isFalling){
				lastBase.GetComponent<baseController>().StopBase();
			}
		}else{
			if(previousBase != null && previousBase.GetComponent<baseController>() && previousBase.GetComponent<baseController>().isFalling){
				previousBase.GetComponent<baseController>().StopBase();
			}

			if(lastBase != null && lastBase.GetComponent<baseController>() && lastBase.GetComponent<baseController>().isFalling){
				lastBase.GetComponent<baseController>().StopBase(false, true); //Optioono "twofalling" caso tenha parado ambas
			}
		}
	}

    private Vector3 ReduceSize(Vector3 original){
        float reduction = Mathf.Min(maxBaseReduction, baseReduction * Mathf.Floor(player.GetComponent<ballController>().checkpointsReached/2));
        return new Vector3(original.x, original.y, original.z - ((original.z*reduction)/100));
    }
}
