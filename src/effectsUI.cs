using System.Collections;
using UnityEngine;

/// <summary>
/// Fades a window in and out through its CanvasGroup. Counts unscaled time, since panels open
/// while the game is paused.
/// </summary>
public class effectsUI : MonoBehaviour {

	public float duration = 0.25f;
	// The panel that holds this window, hidden when the fade out ends; this object when empty.
	public GameObject panel;

	// A newer fade stops an older one that is still running.
	private int fade = 0;

	public IEnumerator FadeIn(){
		gameObject.SetActive(true);
		return Fade(1f);
	}

	public IEnumerator FadeOut(){
		return Fade(0f);
	}

	IEnumerator Fade(float target){
		int current = ++fade;
		CanvasGroup group = GetComponent<CanvasGroup>();
		float start = 1f - target;
		for(float t = 0; t < duration; t += Time.unscaledDeltaTime){
			group.alpha = Mathf.Lerp(start, target, t / duration);
			yield return null;
			if(current != fade) yield break;
		}
		group.alpha = target;
		if(target == 0f) (panel ? panel : gameObject).SetActive(false);
	}
}
