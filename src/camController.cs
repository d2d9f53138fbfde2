using UnityEngine;

/// <summary>
/// Follows the ball from the main camera. Once locked by camBlocker, the camera stops rising past
/// the point where the blocker sits at the top of its view.
/// </summary>
public class camController : MonoBehaviour {

	private GameObject player;
	// The plain game's offset from the ball, kept at every start height.
	public Vector3 offset = new Vector3(3, 1.5f, -10);
	private bool locked = false;
	private float maxY;

	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		transform.position = player.transform.position + offset;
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
