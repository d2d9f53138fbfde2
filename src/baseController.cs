/*
 * Controls one platform: a falling base drifts down each physics step and becomes activated,
 * getting its real materials, once it drops to the previous base's height; only activated bases
 * can be jumped from or survive the ball's touch. StopBase halts it and checks for a perfect
 * landing within 0.2 of the previous base, which adds to the POWER streak and at 3 fires the
 * ball's Impulse. On creation a falling base may also get a gift at the fifth gem slot and a batch
 * of gems whose chance, count and type grow with checkpoints and distance. Fixed bases only swap
 * materials in Start.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class baseController : MonoBehaviour {

	public float smoothFactor = 2f;
	public float yPenalty = 0.7f;
	public Material mainMaterial;
	public Material secondMaterial;
	public bool isFalling = true;
	public List<Transform> gemsPositions;
	public GameObject[] gems;
	public bool isActivated = false;
	public GameObject giftModel;

	private float speed = 0.7f;
	private float freeMargin = 0.2f;
	private GameObject player;
	private GameObject gameController;
	private int rachaForImpulse = 3;

	public AudioClip audioPerfectJoin;
	public AudioClip[] audioPerfectCombo;
	public AudioClip audioBroke;

	//Gems
	private int minChanceGem = 15;
	private int maxChanceGem = 40;
	private int minGems = 1;
	private int maxGems = 10;
	private int distanceGem2 = 300;
	private int distanceGem3 = 600;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		gameController = GameObject.FindGameObjectWithTag("GameController");

		if(isFalling){
			GenerateGift();
			GenerateGems();

			isActivated = false;

			// Fall speed scales with the ball's base speed over the slowest ball's, so a ball
			// twice as fast makes bases fall at 1.4 instead of 0.7.
			float playerInitSpeed = player.GetComponent<ballController>().originalSpeed;
			float minSpeed = objects.ballsList.OrderBy(x => x.speed).First().speed;

			float fator = playerInitSpeed / minSpeed;
			speed = speed*fator;

			// Then adds multiplier/1.5 percent per checkpoint: multiplier 10 and 3 checkpoints add
			// 20 percent.
			speed = speed + (speed*(((player.GetComponent<ballController>().checkpointsMultiplier/1.5f) * player.GetComponent<ballController>().checkpointsReached))/100);
		}else{
			ChangeAlpha(transform);
		}
	}

	void FixedUpdate(){
		// Destroy is deferred to the end of the frame, so the rest of this step still runs.
		if(player.transform.position.x - transform.position.x > 50f || transform.position.y < -5){
			Destroy(gameObject);
		}

		if(gameController.GetComponent<baseGenerator>().previousBase == null){ //Se não tem base anterior (porque acabou de resetar)
			return;
		}
		if(!isActivated){
			// Activates once the base has reached the previous base's height or gone below it.
			if(transform.position.y <= gameController.GetComponent<baseGenerator>().previousBase.transform.position.y){
				ChangeAlpha(transform); // activate the base
				isActivated = true;
			}
		}

		if(!isFalling){
			return;
		}
		// The Lerp moves only a fraction of speed each step: with a 0.02 step and smoothFactor 2,
		// 0.04 of 0.7, about 0.028.
		Vector3 newPos = new Vector3(transform.position.x, transform.position.y - (speed), transform.position.z);
		transform.position = Vector3.Lerp(transform.position, newPos, Time.deltaTime * smoothFactor);
	}


	public void StopBase(bool stopByCollision = false, bool twoFalling = false){
		if(!isFalling){
			return;
		}

		isFalling = false;

		if(gameController.GetComponent<baseGenerator>().previousBase == null){ //Se não tem base anterior (porque acabou de resetar)
			return;
		}

		//PERFECT LAND
		if(Math.Abs(gameController.GetComponent<baseGenerator>().previousBase.transform.position.y - transform.position.y) < freeMargin && !stopByCollision){
			transform.position = new Vector3(transform.position.x, gameController.GetComponent<baseGenerator>().previousBase.transform.position.y, 0);
			PlayerPrefs.SetInt("POWER", PlayerPrefs.GetInt("POWER")+1);
			GameObject.FindGameObjectWithTag("PowerController").GetComponent<powerController>().ShowPower();
			
			transform.Find("connectionEffect").gameObject.SetActive(true);

			Assets.options.PlayClip(audioPerfectJoin);
			
			// rachaForImpulse is 3, so the third perfect landing in a row fires Impulse if the
			// camera allows; the sound index is 0 or 1 only.
			if(PlayerPrefs.GetInt("POWER") >= rachaForImpulse && 
				Camera.main.GetComponent<camController>().allowImpulse()){
				Assets.options.PlayClip(audioPerfectCombo[UnityEngine.Random.Range(0,2)]);
				player.GetComponent<ballController>().Impulse();
			}
		}else{
			// A missed landing resets the streak; with twoFalling the base is activated at once
			// instead of waiting for the height check.
			if(twoFalling){
				ChangeAlpha(transform); // activate the base
				isActivated = true;
			}
			PlayerPrefs.SetInt("POWER",0);
			GameObject.FindGameObjectWithTag("PowerController").GetComponent<powerController>().ResetPower();
		}
	}

	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == "Player") {
			// Touching a base that is not yet activated breaks it; StopBase still runs on it this
			// frame.
			if(!isActivated){
				Assets.options.PlayClip(audioBroke);
				Destroy(gameObject);
			}

			StopBase(true);
		}
	}

	void ChangeAlpha(Transform t){
		if(t.gameObject.GetComponent<Renderer>()){
			// Recurses through all children, swapping materials only on renderers tagged baseMain
			// or baseSecond.
			if(t.tag == "baseMain" || t.tag == "baseSecond"){
				t.gameObject.GetComponent<Renderer>().material = (t.tag == "baseMain") ? mainMaterial : secondMaterial;
			}
		}

		for(int i=0; i<t.childCount; i++){
			ChangeAlpha(t.GetChild(i));
		}
	}

	void GenerateGift(){
		// Once the player passes lastGift, slot 4 gets the gift and is removed, one fewer gem can
		// follow, and the next gift moves 50 to 149 further.
		if(player.transform.position.x > gameController.GetComponent<backgroundController>().lastGift){
			maxGems--;
			GameObject gift = Instantiate(giftModel, gemsPositions[4].position, giftModel.transform.rotation);
			gift.transform.parent = transform;
			gemsPositions.RemoveAt(4); //Remove the position to be used again
			gameController.GetComponent<backgroundController>().NextGiftPosition();
		}
	}

	void GenerateGems(){
		int maxCheckpoints = player.GetComponent<ballController>().maxCheckpoints;
		int curCheckpoint = player.GetComponent<ballController>().checkpointsReached;
		// The chance grows from 15 percent by an integer step: with maxCheckpoints 10, (40-15)/10
		// is 2, so 3 checkpoints give 21 percent.
		bool canAddGem = UnityEngine.Random.Range(0,100) < minChanceGem + (((maxChanceGem - minChanceGem)/maxCheckpoints) * curCheckpoint);

		if(canAddGem){
			// Upper bound for the weighted draw: 10/10 times 3 checkpoints plus 1 gives 4; after a
			// gift, 9/10 is 0, so the bound stays 1.
			int gemsQuantity = minGems + ((maxGems/maxCheckpoints) * curCheckpoint);
			for(int i=0, count=GetGemsQuantity(gemsQuantity); i<count; i++){
				// Each gem takes a distinct slot, so the drawn count must not exceed the slots
				// left.
				int randomPos = UnityEngine.Random.Range(0, gemsPositions.Count);
				Vector3 gemPos = gemsPositions[randomPos].position;
				gemsPositions.RemoveAt(randomPos); //Remove the position to be used again

				// Past x 600 gives gem type 2, past 300 type 1, otherwise type 0.
				int willBeGemType = player.transform.position.x > distanceGem3 ? 2 : (player.transform.position.x > distanceGem2 ? 1 : 0);

				GameObject gem = Instantiate(gems[willBeGemType], gemPos, gems[willBeGemType].transform.rotation);
				gem.transform.parent = transform;
			}
		}
	}

	int GetGemsQuantity(int maxQuantity){
		// Draws from a weighted table, where maxQuantity limits how far in the draw can reach, so
		// with maxQuantity=2 it returns 1 or 2 at a ratio of 175 to 150.
		int max = (maxQuantity==1) ? 175 : (maxQuantity==2) ? 325 : (maxQuantity==3) ? 465 : (maxQuantity==4) ? 590 : (maxQuantity==5) ? 700 : (maxQuantity==6) ? 790 : (maxQuantity==7) ? 865 : (maxQuantity==8) ? 925 : (maxQuantity==9) ? 970 : 1000;
		// The table is rebuilt on each call; the band for value n narrows from 175 entries for 1
		// down to 30 for 10.
		int[] vals = new int[1000];
		for(int i=0; i<175; i++){ vals[i] = 1; }
		for(int i=175; i<325; i++){ vals[i] = 2; }
		for(int i=325; i<465; i++){ vals[i] = 3; }
		for(int i=465; i<590; i++){ vals[i] = 4; }
		for(int i=590; i<700; i++){ vals[i] = 5; }
		for(int i=700; i<790; i++){ vals[i] = 6; }
		for(int i=790; i<865; i++){ vals[i] = 7; }
		for(int i=865; i<925; i++){ vals[i] = 8; }
		for(int i=925; i<970; i++){ vals[i] = 9; }
		for(int i=970; i<1000; i++){ vals[i] = 10; }

		return vals[UnityEngine.Random.Range(0,max)];
	}
}
