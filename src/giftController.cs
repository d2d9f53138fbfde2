using UnityEngine;

/// <summary>
/// A gift on a platform: the ball that reaches it gets one of three gifts at random, propulsion,
/// one speed step less or one more.
/// </summary>
public class giftController : MonoBehaviour {

	void Update () {
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if(Vector3.Distance(player.transform.position, transform.position) < player.transform.localScale.x){
			int gift = Random.Range(0, 3);
			GameObject.FindGameObjectWithTag("InterfaceController").GetComponent<interfaceController>().ShowGift(gift);
			ballController ball = player.GetComponent<ballController>();
			if(gift == 0) ball.StartPropulsion();
			else if(gift == 1) ball.incrementSpeed(-1);
			else ball.incrementSpeed();
			Destroy(gameObject);
		}
	}
}
