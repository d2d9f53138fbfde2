/*
 * Two seconds after Start, lets this object lock the main camera at its height whenever it becomes
 * visible.
 */
using UnityEngine;

public class camBlocker : MonoBehaviour {

	bool allowBlock = false;

	// Use this for initialization
	void Start () {
		Invoke("AllowBlockDelayed", 2f);
	}

	void AllowBlockDelayed(){
		allowBlock = true;
	}

	void OnBecameVisible() {
		if(!allowBlock){
			return;
		}
		Camera.main.GetComponent<camController>().Lock(transform.position.y);
	}
}
