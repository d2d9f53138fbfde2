using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the POWER streak, the perfect landings in a row, on the object tagged PowerController.
/// </summary>
public class powerController : MonoBehaviour {

	public void ShowPower(){
		GetComponent<Text>().text = "POWER x" + PlayerPrefs.GetInt("POWER");
	}

	public void ResetPower(){
		GetComponent<Text>().text = "";
	}
}
