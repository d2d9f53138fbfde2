using UnityEngine;

/// <summary>
/// A gem on a platform: the ball that reaches it adds its value to the gems.
/// </summary>
public class gemController : MonoBehaviour {

	public int value = 1;

	void Update () {
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		// Reached when the centres are closer than the ball's size.
		if(Vector3.Distance(player.transform.position, transform.position) < player.transform.localScale.x){
			GameObject.FindGameObjectWithTag("InterfaceController").GetComponent<interfaceController>().SumGems(value);
			Destroy(gameObject);
		}
	}
}
