/*
 * Drives the player ball: pushes it right up to a speed cap each physics step, jumps it off
 * activated bases, and runs two scripted modes, propulsion (a level glide 25 units right) and
 * resurrection (a rise to height 15), each ending by restoring the collider and constraints and
 * asking baseGenerator for a fixed base. Speed and acceleration come from the ball chosen in
 * CURBALL and grow by checkpointsMultiplier percent per checkpoint through incrementSpeed. Jump
 * and Impulse start CheckFalling, which waits for the apex and then either places a base or clears
 * the jump flag. Nothing moves until both margins are non-zero.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

public class ballController : MonoBehaviour {

	public float maxSpeed = 2f;
	public float acceleration = 8f;
	private Rigidbody rigidbody;
	public bool isDead = false;
	public float topMargin = 0f;
	public float bottomMargin = 0f;
	public float originalSpeed = 0f;
	public int checkpointsMultiplier = 10;
	public int maxCheckpoints = 10;
	private float originalAccel = 0f;
	private float impulseHeight = 0f;
	public bool doingPropulsion = false;
	public bool doingImpulse = false;
	public bool doingResurrect = false;
	private float propulsionTarget = 0;
	private bool isJumping = false;

	public balls currentBall;

	public int checkpointsReached = 0;

	public challenge curCh;

	public AudioClip audioJump;

	public float maxHeightReached;

	void Awake(){
		// First() throws if no ball matches CURBALL, unlike the challenge lookup below, which
		// falls back to a default challenge.
		currentBall = objects.ballsList.Where(x => x.id == PlayerPrefs.GetInt("CURBALL")).First();
        maxSpeed = currentBall.speed;
        acceleration = currentBall.acceleration;

		// The originals are filled only while zero or less, and incrementSpeed always scales from
		// them rather than from the current values.
		if(originalSpeed <= 0){
			originalSpeed = maxSpeed;
		}

		if(originalAccel <= 0){
			originalAccel = acceleration;
		}

        curCh = objects.challengeList.Where(x => x.id == PlayerPrefs.GetInt("CHALLENGE")).FirstOrDefault();
        if (curCh == null) curCh = new challenge();
        // Runs after the originals are set, since it raises speed by the challenge's initial
        // checkpoints.
        if (curCh.id > 0) InitChallengeValues();
	}

    // Use this for initialization
    void Start () {
		// Clears the POWER perfect-landing streak that baseController counts.
		PlayerPrefs.SetInt("POWER",0);
        // rigidbody is cached only here, so FixedUpdate, Impulse, PlayerIsDead and StopJump need
        // Start to have run.
        rigidbody = GetComponent<Rigidbody>();
	}

    private void InitChallengeValues() {
		if(originalSpeed <= 0){
			originalSpeed = maxSpeed;
		}

		if(originalAccel <= 0){
			originalAccel = acceleration;
		}
        incrementSpeed(curCh.initialCheckpoints);
    }
	
	// Update is called once per frame
	void FixedUpdate () {
		// Both margins start at 0 and change only through setTopMargin and setBottomMargin, so the
		// ball stays idle until both are non-zero.
		if(topMargin == 0 || bottomMargin == 0){
			return;
		}

		if(doingPropulsion){
			if(transform.position.x < propulsionTarget){
				// Moves 0.2 per physics step; with the collider off and Y frozen, the ball glides
				// level until it reaches propulsionTarget.
				transform.position = new Vector3(transform.position.x + 0.2f, transform.position.y, transform.position.z);
			}else{
				transform.Find("fire").gameObject.SetActive(false);
				transform.Find("smoke").gameObject.SetActive(false);
				// When a gravityModifier is present it is re-enabled instead of Rigidbody gravity,
				// undoing what StartPropulsion turned off.
				if(!GetComponent<gravityModifier>()){
					GetComponent<Rigidbody>().useGravity = true;
				} else {
					GetComponent<gravityModifier>().enabled = true;
				}
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
				doingPropulsion = false;
				GetComponent<SphereCollider>().enabled = true;
			}
			return;
		}

		if(doingResurrect){
			// Rises 0.12 per step until y reaches 15, then gets a fixed base under it and normal
			// constraints back.
			if(transform.position.y < 15f){
				transform.position = new Vector3(transform.position.x, transform.position.y + 0.12f, transform.position.z);
			}else{
				transform.Find("soul").gameObject.SetActive(false);
				if(!GetComponent<gravityModifier>()){
					GetComponent<Rigidbody>().useGravity = true;
				}
				doingResurrect = false;
				isDead = false;
				GetComponent<SphereCollider>().enabled = true;
				GameObject.FindGameObjectWithTag("GameController").GetComponent<baseGenerator>().newBaseForImpulse(-1f);

				rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
			}
			return;
		}

		// Falling to y 0 or lower kills the player; PlayerIsDead ignores repeat calls.
		if(transform.position.y <= 0){
			PlayerIsDead();
		}

		if(isDead){
			return;
		}

		// The magnitude includes vertical motion, so a fast fall also stops the forward push.
		if(rigidbody.velocity.magnitude <= maxSpeed){
			rigidbody.AddForce(Vector3.right * acceleration * 55 * Time.deltaTime);
		}

		if(transform.position.y > maxHeightReached){
			maxHeightReached = transform.position.y;
		}
	}

	public void PlayerIsDead(){
		if(isDead){
			return;
		}
		isDead = true;

		//Congela sua posição
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		// The frozen constraints stay until ResurrectPlayer's rise ends and sets them back to
		// FreezePositionZ.
		GameObject.FindGameObjectWithTag("InterfaceController").GetComponent<interfaceController>().StartRetryOption();
	}

	public void Impulse(float impulseStrengthMultiplier = 1.2f){
		// Clears vertical and Z speed, keeping X, so every impulse starts from the same vertical
		// state.
		GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 0, 0);
		GetComponent<Rigidbody>().angularVelocity = new Vector3(GetComponent<Rigidbody>().angularVelocity.y, 0, 0);

		doingImpulse = true;
		// ForceMode.Acceleration ignores mass; the ball's jump value is scaled by the multiplier,
		// 1.2 by default.
		rigidbody.AddForce(Vector3.up*(currentBall.jump*impulseStrengthMultiplier), ForceMode.Acceleration);

		impulseHeight = transform.position.y;
		StartCoroutine("CheckFalling");
	}

	public void Jump(){
		//valida se está em contato com alguma plataforma. senão não pula
        Collider[] overlapedColliders =  Physics.OverlapSphere(transform.position, transform.localScale.y*1.02f);
		// Jumps only when a base-tagged collider lies within 1.02 times the ball's Y scale of its
		// centre and the first such base is activated.
		if(overlapedColliders.Count(x => x.tag == "base") < 1){
			return;
		}else if(!overlapedColliders.Where(x => x.tag == "base").First().GetComponent<baseController>().isActivated){
			return;
		}

		GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 0, 0);
		GetComponent<Rigidbody>().angularVelocity = new Vector3(GetComponent<Rigidbody>().angularVelocity.y, 0, 0);

		// ForceMode.Force is applied once, unlike Impulse's Acceleration, so the body's mass
		// affects jump height.
		rigidbody.AddForce(Vector3.up*currentBall.jump, ForceMode.Force);


		isJumping = true;
		Assets.options.PlayClip(audioJump);
		impulseHeight = transform.position.y;
		StartCoroutine("CheckFalling");
	}

	public void StopJump(){
		if(isJumping){
			Vector3 curvelocity = rigidbody.velocity;
			// Cuts vertical speed to 30 percent for a shorter hop, only while isJumping, which any
			// collision clears.
			curvelocity.y *= 0.3f;
			rigidbody.velocity = curvelocity;
		}
	}

	IEnumerator CheckFalling(){	
		// The loop ends on the first frame the ball is lower than on the frame before, that is,
		// just past the apex.
		while(transform.position.y >= impulseHeight){
			impulseHeight = transform.position.y;
			yield return null;
		}

		// doingImpulse takes priority; the base placed here also lets baseGenerator resume, since
		// it pauses while doingImpulse is set.
		if(doingImpulse){
			doingImpulse = false;
			GameObject.FindGameObjectWithTag("GameController").GetComponent<baseGenerator>().newBaseForImpulse(-1f);
		} else if(isJumping){
			isJumping = false;

			Debug.Log("JUMP STOPPED !!"+transform.position.y);
		}
	}

	public void incrementSpeed(int quantity = 1){
		// At or past maxCheckpoints nothing changes, even for a negative quantity.
		if(checkpointsReached >= maxCheckpoints){
			return;
		}

		// The total may overshoot maxCheckpoints, e.g. 9 plus 3 gives 12; a negative total is
		// clamped to 0.
		checkpointsReached+=quantity;
		if(checkpointsReached < 0){
			checkpointsReached = 0;
		}

		// With multiplier 10 and 3 checkpoints, speed is the original plus 30 percent, e.g. 2
		// becomes 2.6.
		maxSpeed = originalSpeed + ((originalSpeed*(checkpointsMultiplier*checkpointsReached))/100);

		acceleration = originalAccel + ((originalAccel*(checkpointsMultiplier*checkpointsReached))/100);
	}

	public void setTopMargin(float diff){
		Debug.Log("Top margin set as "+diff);
		topMargin = diff;
	}

	public void setBottomMargin(float diff){
		Debug.Log("Bottom margin set as "+diff);
		bottomMargin = diff;
	}

	public void StartPropulsion(){
		doingPropulsion = true;
		transform.rotation = Quaternion.identity;
		transform.Find("fire").gameObject.SetActive(true);
		transform.Find("smoke").gameObject.SetActive(true);
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		// Gravity and collider off and Y and Z frozen, so only FixedUpdate moves the ball until it
		// reaches the target.
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		GetComponent<SphereCollider>().enabled = false;

		propulsionTarget = transform.position.x+25f; //Calcula o quanto o player deve andar para a direita

		if(GetComponent<gravityModifier>()){
			GetComponent<gravityModifier>().enabled = false;
		}

		// The fixed base goes at the target plus half a base width, 0.4 below the ball.
		GameObject.FindGameObjectWithTag("GameController").GetComponent<baseGenerator>().newBaseForImpulse(propulsionTarget);
	}

	public void ResurrectPlayer(){
		PlayerPrefs.SetInt("POWER",0);
        GameObject.FindGameObjectWithTag("PowerController").GetComponent<powerController>().ResetPower();

		doingResurrect = true;

		// All bases are removed so the ball rises through empty space; a new one is placed when
		// the rise ends.
		foreach(GameObject item in GameObject.FindGameObjectsWithTag("base")){
			Destroy(item.gameObject);
		}

		transform.rotation = Quaternion.identity;
		transform.Find("soul").gameObject.SetActive(true);
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		GetComponent<SphereCollider>().enabled = false;
	}

	private void OnCollisionEnter(Collision collision) {
		// Any collision ends the jump, so StopJump no longer damps speed after landing.
		isJumping = false;
	}
}
