using UnityEngine;

/// <summary>
/// Follows the ball from the main camera. Once locked by camBlocker, the camera stops rising past
/// the point where the blocker sits at the top of its view.
/// </summary>
public class camController : MonoBehaviour {

	private GameObject player;
	private Vector3 offset;
	private bool locked = false;
	private float maxY;

	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		offset = transform.position - player.transform.position;
		float halfHeight = GetComponent<Camera>().orthographicSize;
		// The ball does not move until both margins are set.
		player.GetComponent<ballController>().setTopMargin(transform.position.y + halfHeight - player.transform.position.y);
		player.GetComponent<ballController>().setBottomMargin(player.transform.position.y - (transform.position.y - halfHeight));
	}

	void LateUpdate () {
		Vector3 target = player.transform.position + offset;
		if(locked && target.y > maxY){
			target.y = maxY;
		}
		transform.position = target;
	}

	public void Lock(float y){
		locked = true;
		maxY = y - GetComponent<Camera>().orthographicSize;
	}

	public bool allowImpulse(){
		return !locked || player.transform.position.y < maxY;
	}
}
