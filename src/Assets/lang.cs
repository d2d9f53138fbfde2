/*
 * Sets the text of a UI Text component on the same object, on start, to one entry of a fixed
 * Spanish/English string table. The entry is picked by charIndex and the language saved in
 * PlayerPrefs under "LANG". options.InitLanguage is called first when no language has been saved
 * yet.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Assets {
	public class lang : MonoBehaviour {

		/// <summary>
		/// Position in the dictionary list, so valid values are 0 to 17; a value outside that range
		/// makes the list lookup in Start throw.
		/// </summary>
		public int charIndex;

		/// <summary>
		/// Each entry maps a language key ("ES" or "EN") to the same text; a LANG value without a
		/// key here, such as PT, shows the EN text.
		/// </summary>
		private List<Dictionary<string, string>> dictionary = new List<Dictionary<string, string>> {
			new Dictionary<string, string>() { {"ES", "Toca para jugar!"}, {"EN", "Tap to start!"} },
			new Dictionary<string, string>() { {"ES", "COLECCIÓN"}, {"EN", "COLLECTION"} },
			new Dictionary<string, string>() { {"ES", "RETOS"}, {"EN", "CHALLENGES"} },
			new Dictionary<string, string>() { {"ES", "Salir?"}, {"EN", "Exit game?"} },
			new Dictionary<string, string>() { {"ES", "NUEVO RECORD !"}, {"EN", "NEW RECORD !"} },
			new Dictionary<string, string>() { {"ES", "Reintentarlo?"}, {"EN", "Retry?"} },
			new Dictionary<string, string>() { {"ES", "RETO COMPLETADO !"}, {"EN", "CHALLENGE COMPLETED !"} },
			new Dictionary<string, string>() { {"ES", "TODOS LOS RETOS COMPLETADOS!"}, {"EN", "ALL CHALLENGES COMPLETED !"} },
			new Dictionary<string, string>() { {"ES", "Nueva pelota disponible !"}, {"EN", "New ball available !"} },
			new Dictionary<string, string>() { {"ES", "Velocidad actual"}, {"EN", "Current speed"} },
			new Dictionary<string, string>() { {"ES", "Altura actual"}, {"EN", "Current height"} },
			new Dictionary<string, string>() { {"ES", "Distancia actual"}, {"EN", "Current distance"} },
			new Dictionary<string, string>() { {"ES", "Distancia record"}, {"EN", "Record distance"} },
			new Dictionary<string, string>() { {"ES", "Mantén pulsado izq. para saltar"}, {"EN", "Hold left tap for jump"} },
			new Dictionary<string, string>() { {"ES", "Toca dcha. para detener plataforma"}, {"EN", "Right tap to stop platforms"} },
			new Dictionary<string, string>() { {"ES", "Potencia de salto"}, {"EN", "Jump power"} },
			new Dictionary<string, string>() { {"ES", "Intenta detener la plataforma a la misma altura, pero nunca encima de la anterior"}, {"EN", "Try to stop platforms at same height, but never above previous"} },
			new Dictionary<string, string>() { {"ES", "Salta a tus enemigos"}, {"EN", "Jump your enemies"} }
		}; 

		void Start () {
			// Objects without a Text component are left untouched.
			if (GetComponent<Text> ()) {
				// Runs before the lookup so that "LANG" is set by the time it is read.
				if (PlayerPrefs.HasKey ("LANG") == false) options.InitLanguage ();
				string text;
				// Example: LANG "ES" with charIndex 2 gives "RETOS". A language key missing from
				// the entry makes TryGetValue fail, so the "EN" text is used.
				GetComponent<Text> ().text = dictionary[charIndex].TryGetValue (PlayerPrefs.GetString ("LANG"), out text) ? text : dictionary[charIndex]["EN"];
			}
		}
	}

}
