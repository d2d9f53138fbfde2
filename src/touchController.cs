using UnityEngine;

/// <summary>
/// Reads the touches: the left half of the screen jumps while held, the right half stops the
/// falling platforms.
/// </summary>
public class touchController : MonoBehaviour {

	void Update () {
		for(int i=0; i<Input.touchCount; i++){
			Touch touch = Input.GetTouch(i);
			if(touch.position.x < Screen.width/2f){
				ballController ball = GameObject.FindGameObjectWithTag("Player").GetComponent<ballController>();
				if(touch.phase == TouchPhase.Began) ball.Jump();
				else if(touch.phase == TouchPhase.Ended) ball.StopJump();
			}else if(touch.phase == TouchPhase.Began){
				GetComponent<baseGenerator>().stopCurrentBase();
			}
		}
	}
}
