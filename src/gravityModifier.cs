using UnityEngine;

/// <summary>
/// Replaces the engine's gravity on a ball with a scaled one, so the ball falls more slowly.
/// </summary>
public class gravityModifier : MonoBehaviour {

	public float gravityScale = 0.5f;

	void Awake(){
		GetComponent<Rigidbody>().useGravity = false;
	}

	void FixedUpdate(){
		GetComponent<Rigidbody>().AddForce(Physics.gravity * gravityScale, ForceMode.Acceleration);
	}
}
