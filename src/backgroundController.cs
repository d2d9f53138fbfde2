/*
 * Spawns the chosen ball at the start spot, tints the background from a vertical gradient texture
 * according to the player's height, and scatters cloud prefabs around and ahead of the player as
 * it moves right. Awake reads the CHALLENGE and CURBALL prefs and, for a challenge with an initial
 * height, moves the start spot and initial base before the ball is spawned. Start caches the
 * player and one column of gradient colours, which LateUpdate then samples. lastGift holds the x
 * at which the next gift is due; baseController reads it and calls NextGiftPosition to push it
 * forward.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class backgroundController : MonoBehaviour {

	public SpriteRenderer background;
	public Texture2D gradientBg;
	public Transform bottomMargin;
	public GameObject[] clouds;
	public GameObject giftHelicopter;
	public GameObject[] allBalls;

	public float minHeightClouds = 12f;
	public float maxCloudDistanceFromPlayer = 15f;

	public Transform initialSpot;

	private List<Color> backPixels = new List<Color>();
	private float metersToCloud = 10;
	private float lastCloudPos = 0;
	private GameObject player;
	public float lastGift = 0;

	public int giftMinDistance = 50;
	public int giftMaxDistance = 150;

	public GameObject initialBase;
	public challenge curCh;

	void Awake(){
        curCh = objects.challengeList.Where(x => x.id == PlayerPrefs.GetInt("CHALLENGE")).FirstOrDefault();
        if (curCh == null) curCh = new challenge();
        if (curCh.id > 0) InitChallengeValues();

		// CURBALL is treated as 1-based, so ball id 1 maps to allBalls[0].
		GameObject curBall = allBalls[PlayerPrefs.GetInt("CURBALL")-1];
		Instantiate(curBall, initialSpot.position, curBall.transform.rotation);
	}

    private void InitChallengeValues() {
		if (curCh.initialHeight > 0) {
			// The spot goes 0.25 below the challenge height, and the base a further 0.032 lower
			// and 0.05 left of where it was.
			initialSpot.position = new Vector3 (initialSpot.position.x, curCh.initialHeight-0.25f, initialSpot.position.z);
			initialBase.transform.position = new Vector3 (initialBase.transform.position.x-0.05f, curCh.initialHeight-0.25f-0.032f, initialBase.transform.position.z);
		}
    }

	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		lastCloudPos = player.transform.position.x;


		// The bound Random.Range(3,6) is redrawn on each check, so the count is not an even pick
		// from 3 to 5.
		for(int i=0; i<UnityEngine.Random.Range(3,6); i++) GenerateCloud(true);

		NextGiftPosition();

		// backHeight must be set before LateUpdate uses it; the loop reads column 0 from row 0
		// through backHeight inclusive, so the list holds backHeight+1 colours.
		backHeight = gradientBg.height;

		for(int i=0; i<=backHeight; i++){
			backPixels.Add(gradientBg.GetPixel(0,i));
		}
	}

	public void NextGiftPosition(){
		lastGift+= UnityEngine.Random.Range(giftMinDistance, giftMaxDistance);
	}

	float prevPlayerY = 0;
	int backHeight;
	void LateUpdate () {
		if(player.transform.position.y <= 30f){
			// Only repaints when the height changed by more than 0.05 since the last repaint, which
			// avoids sampling the list on every frame.
			if(Math.Abs(player.transform.position.y - prevPlayerY) > 0.05f){
				prevPlayerY = player.transform.position.y;
				// backMaxY is one hundredth of the span from the bottom margin up to 30, so
				// toPaint is the player's height as a percent of that span: a margin at 0 gives
				// 0.3, and a player at 15 gives toPaint 50.
				float backMaxY = (30f - bottomMargin.position.y)/100;
				float toPaint = player.transform.position.y/(backMaxY);
				
				// backHeight/100 is integer division, so a 256-pixel gradient gives 2 and toPaint
				// 50 gives index 100, not 128.
				int curInd = Convert.ToInt32(((backHeight/100) * toPaint));

				// A dead player who is not being resurrected gets the top row's colour; the clamp
				// below keeps any index inside the list.
				if(player.GetComponent<ballController>().isDead && !player.GetComponent<ballController>().doingResurrect){
					curInd = backHeight;
				}
				background.color = backPixels.ElementAt(Math.Max(0, Math.Min(curInd, backPixels.Count-1)));
				// Alpha is forced to 0.3 whatever the sampled pixel's alpha.
				background.color = new Color(background.color.r, background.color.g, background.color.b, 0.3f);
			}
		}

		// A batch of 1 or 2 clouds (bound redrawn each pass) is made once the player is more than
		// metersToCloud (10) right of the last batch.
		if(player.transform.position.x - lastCloudPos > metersToCloud){
			lastCloudPos = player.transform.position.x;
			for(int i=0; i<UnityEngine.Random.Range(1,3); i++) GenerateCloud();
		}
	}

	void GenerateCloud(bool firstClouds = false){
		// x falls from 5 behind to 14 ahead of the player, y within maxCloudDistanceFromPlayer of
		// the player but not below minHeightClouds, z fixed at 1.1.
		Vector3 pos = new Vector3(player.transform.position.x + UnityEngine.Random.Range(-5, 15), 
			UnityEngine.Random.Range(
                Math.Max(minHeightClouds, player.transform.position.y - maxCloudDistanceFromPlayer), 
                player.transform.position.y + maxCloudDistanceFromPlayer), 1.1f);

		// At most five redraws; if every one clashes, the last drawn position is used anyway.
		int attempts = 5;
		while(positionUsedByAnotherCloud(pos)){
			attempts--;
			pos = new Vector3(player.transform.position.x + UnityEngine.Random.Range(-5, 15), 
			UnityEngine.Random.Range(
                Math.Max(minHeightClouds, player.transform.position.y - maxCloudDistanceFromPlayer), 
                player.transform.position.y + maxCloudDistanceFromPlayer), 1.1f);

			if(attempts <= 0) break;
		}

		// Later clouds are pushed 20 further right, while the first batch from Start stays around
		// the player.
		if(!firstClouds){
			pos.x += 20;
		}

		// The int Random.Range excludes its upper bound, so every prefab in clouds can be chosen.
		GameObject prefab = clouds[UnityEngine.Random.Range(0, clouds.Length)];
		Instantiate(prefab, pos, prefab.transform.rotation);
	}

    //Checks if any cloud is too close to the position
	bool positionUsedByAnotherCloud(Vector3 pos){
		// Every cloud-tagged object is scanned on each call, so the cost grows with the number of
		// live clouds.
		foreach(GameObject item in GameObject.FindGameObjectsWithTag("cloud")){
			// Both axes must be close to reject, so a cloud within 1.5 vertically but far away
			// horizontally is no clash.
			if(Math.Abs(item.transform.position.y - pos.y) < 1.5f && Math.Abs(item.transform.position.x - pos.x) < 3f){
				return true;
			}
		}
		return false;
	}
}
