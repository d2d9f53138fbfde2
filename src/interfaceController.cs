using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using Assets;

using UnityEngine.SceneManagement;

public class interfaceController : MonoBehaviour {

	public Text score;
	public Text maxScore;
	public Text height;
	public Text speed;
	public GameObject sfxOff;
	public GameObject musicOff;
	public GameObject losePanel;
	public GameObject winPanel;
	public GameObject panelRetry;
	public Sprite[] giftSprites;
	public float retryDuration = 5f; //segundos
	public Image giftImage;
	public Text gemsQty;
	public Text gemsSum;
	public GameObject[] retryStuff;
	public GameObject panelOptions;
	public GameObject payWithGems;
	public GameObject payWithVideo;
	public GameObject cancelRetry;
	public GameObject challengeProgress;
	public GameObject panelWinChallenge;
	public GameObject panelChallengeFinished;
	public Sprite[] challengeBalls;
	public Sprite[] distanceBalls;
	public GameObject panelBallWon;
	public GameObject panelTutorial;

	public AudioClip SoundClick;
	public AudioClip SoundLoot;
	public AudioClip SoundWin;

	public Text fpsText;
	public float deltaTime = 0.0f;

	GameObject player;
	bool gameIsPaused = false;
	bool showingRetry = false;
	float retryStarted; //tiempo que empieza a mostrar el boton de retryDuration
	bool stackGem = false;
	public challenge curCh; // 0 es el reto de distancia
	float gameStarted; // se contara para medir los tiempos de terminación del reto de tiempo
	float challengeProgressPercent;

	// Use this for initialization
	void Start () {
		// Clears any ball reward earned in a previous run, so AcceptRewardBall only unlocks what
		// this run set.
		PlayerPrefs.SetInt("EARNED", 0); // reseteamos la bola ganada (posible) al empezar partida

		player = GameObject.FindGameObjectWithTag("Player");
		maxScore.text = Math.Round(PlayerPrefs.GetFloat("MAXSCORE"), 1).ToString("0.0");

		sfxOff.SetActive(PlayerPrefs.GetInt("Sound_SFX") == 0);
		musicOff.SetActive(PlayerPrefs.GetInt("Sound_Music") == 0);

		challengeProgress.SetActive(PlayerPrefs.GetInt("CHALLENGE") > 0);
		// Challenge 0 or an id with no entry yields null; the fallback keeps curCh non-null so
		// curCh.id can be read everywhere without checks.
		curCh = objects.challengeList.Where(x => x.id == PlayerPrefs.GetInt("CHALLENGE")).FirstOrDefault(); // buscamos los valores del challenge actual
		if (curCh == null) curCh = new challenge(); // challenge de distancia pero sin identificador

		// estas dos lineas de los retos se ejecutarán aunque sea el reto de distancia y así ya tenemos la referencia
		gameStarted = Time.time; //medimos el tiempo de inicio de la partida
		// Converts the inspector value from seconds to milliseconds once per scene load; Update
		// divides elapsed milliseconds by it, so it must not be scaled again.
		retryDuration = retryDuration * 1000;

		ManageTutorial(); // si se ha de mostrar, se para el juego hasta completar la inicializacion

		GameObject.FindGameObjectWithTag("Sound_Music").GetComponent<AudioSource>().mute = PlayerPrefs.GetInt("Sound_Music") == 0;

		options.PreloadRewardedVideo();
	}

	// Update is called once per frame
	void Update () {
		// calcular FPS en las primeras partidas
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		float fps = 1.0f / deltaTime;
		fpsText.text = Mathf.Ceil (fps).ToString();
		// calcular FPS en las primeras partidas

		score.text = Math.Round(player.transform.position.x, 1).ToString("0.0");
		height.text = Math.Round(Math.Max(0.0f, player.transform.position.y), 1).ToString("0.0");
		gemsQty.text = PlayerPrefs.GetInt("GQTY").ToString();
		speed.text = "+" + (player.GetComponent<ballController>().checkpointsReached * player.GetComponent<ballController>().checkpointsMultiplier).ToString() + "%";

		if (player.GetComponent<ballController>().checkpointsReached >= player.GetComponent<ballController>().maxCheckpoints) {
			if (speed.color.r < 255) speed.color = new Color32(255, 0, 0, 255);
		}

		if (PlayerPrefs.GetInt("CHALLENGE") > 0) DoChallengeThings();

		if (Input.GetKeyDown(KeyCode.Escape)) DoPause();

		float diferenciaT;
		if (showingRetry) { // aunque el boton de pause siga habilitado aunque la partida haya acabado, si showingRetry esta a true, no acaba la partida porque aun debe decidir entre sí o no
			// retryDuration was scaled to milliseconds in Start, so the elapsed seconds are also
			// scaled by 1000 here; the ratio runs 0..1, e.g. 2.5 s of a 5 s window gives 2500/5000
			// = 0.5 fill.
			diferenciaT = ((Time.time - retryStarted) * 1000) / retryDuration;
			panelRetry.transform.Find("window").Find("circleFill").GetComponent<Image>().fillAmount = diferenciaT;
			// The fill ratio is compared to 0.99 rather than 1, so the timeout still fires when
			// float rounding keeps the ratio just under 1.
			if (diferenciaT >= 0.99) { // 0.99 xq no llega a 1 por los decimales
				showingRetry = false;
				ShowGameResult();
			}
		}
	}

	void HideAllPanels() {
		if (panelOptions.activeSelf == true) StartCoroutine(panelOptions.transform.Find("window").GetComponent<effectsUI>().FadeOut());
		if (winPanel.activeSelf == true) StartCoroutine(winPanel.GetComponent<effectsUI>().FadeOut());
		if (losePanel.activeSelf == true) StartCoroutine(losePanel.GetComponent<effectsUI>().FadeOut());
		if (panelRetry.activeSelf == true) StartCoroutine(panelRetry.transform.Find("window").GetComponent<effectsUI>().FadeOut());
		if (panelWinChallenge.activeSelf == true) StartCoroutine(panelWinChallenge.GetComponent<effectsUI>().FadeOut());
		if (panelChallengeFinished.activeSelf == true) StartCoroutine(panelChallengeFinished.GetComponent<effectsUI>().FadeOut());
		panelBallWon.SetActive(false);
		if (panelTutorial.activeSelf == true) StartCoroutine(panelTutorial.GetComponent<effectsUI>().FadeOut());
	}

	// se lanza el evento desde el boton "SI seguir" de la opción "seguir"
	public void RestartGame() {
		Time.timeScale = 1.0f;
		PlayerPrefs.SetInt("RETRYDONE", 0);
		SceneManager.LoadScene (SceneManager.GetActiveScene().name);
	}

	// en el método de retrys por pago, o por timeout se llama a esta función para mostrar datos de partida, o record si hay
	public void ShowGameResult() {
		// Freezes play once the result is shown; the check avoids rewriting an already-zero time
		// scale.
		if (Time.timeScale > 0.1) Time.timeScale = 0.0f;
		HideAllPanels();

		if (curCh.id > 0) { // es un reto
			if (challengeProgressPercent >= 100) {
				string chk = curCh.type == ChallengeType.Distance ? "CH_D" : (curCh.type == ChallengeType.Height ? "CH_H" : "CH_S");
				// Progress is stored as the next challenge id per type and only raised, so
				// replaying an earlier challenge never lowers it.
				if (PlayerPrefs.GetInt(chk) < (curCh.id + 1)) PlayerPrefs.SetInt(chk, (curCh.id + 1));

				// si completo los de distancia pasar el 5, 10 y 15
				if ((curCh.id + 1) > 5 && curCh.type == ChallengeType.Distance) PlayerPrefs.SetInt("B5", 1);
				if ((curCh.id + 1) > 10 && curCh.type == ChallengeType.Height) PlayerPrefs.SetInt("B6", 1);
				if ((curCh.id + 1) > 15 && curCh.type == ChallengeType.Survival) PlayerPrefs.SetInt("B7", 1);

				// Only ids 5, 10 and 15 show the ball reward, and the sprite index is id / 5 - 1,
				// e.g. id 10 gives challengeBalls[1].
				if (curCh.type == ChallengeType.Distance && curCh.id == 5 || (curCh.type == ChallengeType.Height && curCh.id == 10) || (curCh.type == ChallengeType.Survival && curCh.id == 15)) {
					// mostrar recompensa de la bola ganada
					panelChallengeFinished.SetActive(true);
					StartCoroutine(panelChallengeFinished.GetComponent<effectsUI>().FadeIn());
					panelChallengeFinished.transform.Find("ballWon").GetComponent<Image>().sprite = challengeBalls[(curCh.id / 5) - 1];
					options.PlayClip(SoundLoot);
				} else {
					panelWinChallenge.SetActive(true);
					StartCoroutine(panelWinChallenge.GetComponent<effectsUI>().FadeIn());
					panelWinChallenge.transform.Find("score").GetComponent<Text>().text = Math.Round(challengeProgressPercent, 0).ToString() + "%";
					options.PlayClip(SoundWin);
				}
			} else {
				//mostrar retryLoseChallenge
				losePanel.transform.Find ("score").GetComponent<Text>().text = Math.Round(challengeProgressPercent, 0).ToString() + "%";
				losePanel.SetActive(true);
				StartCoroutine(losePanel.GetComponent<effectsUI>().FadeIn());
			}
		} else { // es distancia
			bool isRecord = false;
			// Only a strictly greater distance counts as a record; the stored value is rounded to
			// one decimal like the HUD.
			if (player.transform.position.x > PlayerPrefs.GetFloat("MAXSCORE")) {
				PlayerPrefs.SetFloat("MAXSCORE", (float)Math.Round(player.transform.position.x, 1));
				isRecord = true;
			}

			winPanel.SetActive(isRecord);
			losePanel.SetActive(!isRecord);
			if (isRecord) StartCoroutine(winPanel.GetComponent<effectsUI>().FadeIn());
			else StartCoroutine(losePanel.GetComponent<effectsUI>().FadeIn());

			if (isRecord) winPanel.transform.Find("score").GetComponent<Text>().text = Math.Round(player.transform.position.x, 1).ToString();
			if (!isRecord) losePanel.transform.Find("score").GetComponent<Text>().text = Math.Round(player.transform.position.x, 1).ToString();
			if (isRecord) options.PlayClip(SoundWin);
		}
	}

	public void StartRetryOption() {
		// When a ball panel is shown, this call stops here; AcceptRewardBall calls
		// StartRetryOption again afterwards.
		if (BallRewardPending()) return; // si hay reward de bola pendiente, no continuar con la secuencia normal ya que hará otro StartRetryOption despues
		if (options.AllowInterstitial()) options.ShowAdInterstitial();
		// Retry is offered once per distance run and never in challenges; RETRYDONE is reset to 0
		// only by RestartGame.
		if (PlayerPrefs.GetInt("RETRYDONE") == 1 || curCh.id > 0) { // si el reintento de la partida ha sido satisfactorio o es un reto (solo en distancia se da la opción)
			ShowGameResult();
		} else {
			// ocultamos todas las partes (positivo, pago, o publicitario) y
			HideAllPanels();
			panelRetry.SetActive( true );
			StartCoroutine(panelRetry.transform.Find("window").GetComponent<effectsUI>().FadeIn());

			retryStarted = Time.time; // guardamos el momento en el que se muestra el panel para empezar a contar el timeout

			showingRetry = true;
			payWithGems.SetActive(false);
			payWithVideo.SetActive(false);
			cancelRetry.SetActive(false);

			foreach (GameObject go in retryStuff) { // mostramos el mensaje y el temporizador
				go.SetActive(true);
			}

			panelRetry.transform.Find("window").Find("circleFill").GetComponent<Image>().fillAmount = 0;
		}
	}

	/// <summary>
	/// Stops the timeout while the player picks a payment; CancelResurrect or a payment ends the
	/// wait.
	/// </summary>
	public void AcceptRetry() { // el jugador decicide usar alguna opción de pago o cancelar. el timeout se cancela (showingRetry = false), hasta que acabe la petición y se reanude el timeout, o acabe la partida
		showingRetry = false;
		payWithGems.SetActive(true);
		payWithVideo.SetActive(true);
		cancelRetry.SetActive(true);

		// The gem button needs at least 25 gems.
		payWithGems.GetComponent<Button>().interactable = (PlayerPrefs.GetInt("GQTY") >= 25); // que se habilite si hay gemas

		foreach (GameObject go in retryStuff) { // ocultamos el mensaje y el temporizador
			go.SetActive(false);
		}

		payWithVideo.GetComponent<Button>().interactable = (Application.internetReachability != NetworkReachability.NotReachable); // se habilita si hay internet y hay anuncios
	}

	// cancelamos y reanudamos el timeout si el jugador viendo el video antes de que el tiempo se agote, lo hará continuar automáticamente
	public void ConfirmPayRetry (int cost) { // se elige una opcion de pago, tanto por video como por gemas
		// Play resumes before the payment result, since the rewarded ad outcome is polled with
		// InvokeRepeating.
		Time.timeScale = 1.0f; // ya que el juego lo dejaremos en pausa mientras el usuario decide y visualiza, una vez enpieze a contar el día continuamos

		if (cost > 0) { // se va a gastar gemas
			PlayerPrefs.SetInt("GQTY", PlayerPrefs.GetInt("GQTY") - cost); // se restan en la cuenta del plyer
			PlayerPrefs.SetInt("RETRYDONE", 1); // se actualiza para siempre para no volver a hacer más retries
			HideAllPanels();
			player.GetComponent<ballController>().ResurrectPlayer();
		} else { // se va a pagar mediante viendo el anuncio
			// A RESTATUS of -1 means an ad request is already waiting, so a second tap is ignored.
			if (PlayerPrefs.GetInt("RESTATUS") == -1) return;
			PlayerPrefs.SetInt("RADT", 2); // según conteste el jugador, se sumaran sus gemas y también se actualizará RETRYDONE
			PlayerPrefs.SetInt("RESTATUS", -1);
			options.ShowRewarded();
			// Polls every half second, starting after one second, until RESTATUS turns 0 or 1; any
			// other value keeps polling.
			InvokeRepeating("CheckRewardedVideo",1, 0.5f);
			payWithVideo.GetComponent<Button>().interactable = false; // se deshabilita para evitar doble click
		}
	}

	void CheckRewardedVideo() {
		// RESTATUS = -1  // no hemos pedido información, porque no se ha llamado a este metodo
		// RESTATUS = 0 // se ha pedido, pero no hay todavia respuesta del resultado del video, o cerrado a la mitad, o fallo
		// RESTATUS = 1 // resultado positivo
		if (PlayerPrefs.GetInt("RESTATUS") == 1) {
			PlayerPrefs.SetInt("RETRYDONE", 1);
			HideAllPanels();
			player.GetComponent<ballController>().ResurrectPlayer();
			CancelInvoke("CheckRewardedVideo");
		} else if (PlayerPrefs.GetInt("RESTATUS") == 0) { // significa negativo
			CancelInvoke("CheckRewardedVideo");
			payWithVideo.GetComponent<Button>().interactable = true; // se vuelve a habilitar para poder reintentarlo
		}
	}

	public void CancelResurrect() {
		ShowGameResult();
	}

	public void DoPause() { // se obtiene al pulsar esc, o al (desde el boton) manualmente
		// cuando la pausa esta a 0, el punto ya esta en el game over y se muestra resultado, y no debería dar opción de pause
		if ((!gameIsPaused && Time.timeScale <= 0.1f) || player.GetComponent<ballController>().isDead) return;
		ClickAudio();
		if (gameIsPaused) {
			Time.timeScale = 1.0f;
			gameIsPaused = false;
			StartCoroutine(panelOptions.transform.Find("window").GetComponent<effectsUI>().FadeOut());
		} else {
			Time.timeScale = 0.0f;
			gameIsPaused = true;
			HideAllPanels();
			panelOptions.SetActive(true);
			StartCoroutine(panelOptions.transform.Find("window").GetComponent<effectsUI>().FadeIn());
		}
	}

	public void VolumeControl(string type) {
		// Toggles the stored flag; a missing key reads as 0 and so becomes 1.
		PlayerPrefs.SetInt(type, PlayerPrefs.GetInt(type) == 1 ? 0 : 1);
		GameObject.FindGameObjectWithTag(type).GetComponent<AudioSource>().mute = PlayerPrefs.GetInt(type) == 0;
		if (type == "Sound_SFX") sfxOff.SetActive(PlayerPrefs.GetInt(type) == 0);
		if (type == "Sound_Music") musicOff.SetActive(PlayerPrefs.GetInt(type) == 0);
	}

	// se usa desde el pause, en algun lugar es necesario el metedo para exit, en salir del juego
	public void ExitGame() {
		Time.timeScale = 1.0f;
		SceneManager.LoadScene("menu");
	}

	public void ShowGift(int index) {
		giftImage.sprite = giftSprites[index];
		Color color = giftImage.color; // recuperamos el color original (tal como esta en las propiedades)
		color.a = 1.0f; // valor de opacidad de la imagen
		giftImage.color = color; // volvemos a aplicar el nuevo color

		// Resets the alpha instantly before the 2 s fade, so a gift shown mid-fade appears fully
		// again.
		giftImage.CrossFadeAlpha(1f, 0f, true); // forzamos a que esté visible, instantaneo
		giftImage.CrossFadeAlpha(0, 2f, false); // mostramos los miliseconds que son
	}

	public void SumGems(int qty) {
		// Each pickup restarts the 0.8 s window; pickups within it add to the shown sum instead of
		// replacing it.
		CancelInvoke("unStackGem"); //cancelamos la anterior, para crear otro invoke (tiempo para considerarse stacked con otra tanda cuando todavía se visualiza)
		int newQty = qty;
		Color color = gemsSum.color; // recuperamos el color original (tal como esta en las propiedades)
		// The shown sum is parsed back from the label text, so it must stay in the "+N" form
		// written below.
		if (stackGem) newQty = newQty + Convert.ToInt32(gemsSum.text.Replace("+", string.Empty)); // si no hay otra recogida apilada, el valor será solo lo recien obtenido, sino sumara

		color.a = 1.0f; // valor de opacidad de la imagen
		PlayerPrefs.SetInt("GQTY", (PlayerPrefs.GetInt("GQTY") + qty));
		gemsSum.text = "+" + newQty;
		gemsSum.color = color;

		gemsSum.CrossFadeAlpha(1f, 0f, true); // forzamos a que esté visible, instantaneo
		stackGem = true;
		gemsSum.CrossFadeAlpha(0f, 0.8f, false); // mostramos los milisegundos que son

		Invoke("unStackGem", 0.8f);
	}

	void unStackGem() {
		stackGem = false;
	}

	void DoChallengeThings() {
		// Once at 100% the result has already been shown, so progress stops updating and
		// ShowGameResult is not repeated.
		if (challengeProgressPercent >= 100) return;
		// 0 será distancia, 1 altura y 2 supervivencia

		// debe ser cero a cien
		float result = 0;
		// Dividing by units/100 gives a percent, e.g. x = 150 with units 300 gives 150 / 3 = 50.
		if (curCh.type == ChallengeType.Distance) result = player.transform.position.x / (curCh.units / 100);
		else if (curCh.type == ChallengeType.Height) result = (player.GetComponent<ballController>().maxHeightReached - curCh.initialHeight) / (curCh.units / 100);
		else result = (Time.time - gameStarted) / (curCh.units / 100); // survival

		// Clamped to 0..100, so the fill and label never go negative or past full.
		result = Math.Min(100, Math.Max(0, result));
		challengeProgressPercent = result;

		challengeProgress.transform.Find("progress").GetComponent<Image>().fillAmount = Math.Max(0, result / 100);
		challengeProgress.transform.Find("progressNumber").GetComponent<Text>().text = Math.Round(Math.Max(0, result), 0).ToString("0") + "%";

		if (result >= 100) ShowGameResult();
	}

	public void NextChallenge () {
		// Moves to the next challenge id and reloads the scene, so Start picks up the new
		// challenge.
		PlayerPrefs.SetInt("CHALLENGE", (curCh.id + 1));
		Time.timeScale = 1.0f;
		SceneManager.LoadScene (SceneManager.GetActiveScene().name);
	}

	bool BallRewardPending () {
		bool isReward = false;
		int ballWon = 0;

		if (PlayerPrefs.GetInt("B2") == 0) {
			if (player.transform.position.x >= 200) {
				ballWon = 2;
				isReward = true;
			}
		}

		// Each check is independent; when several apply, the last match wins (B4 over B3 over B2)
		// and only that one is stored.
		if (PlayerPrefs.GetInt("B3") == 0 && player.GetComponent<ballController>().maxHeightReached >= 40) { // la altura maxima es 43 en un juego de 30, por eso "son los 40" en una de 40
			ballWon = 3;
			isReward = true;
		}

		if (PlayerPrefs.GetInt("B4") == 0) {
			if (player.transform.position.x >= 500) {
				ballWon = 4;
				isReward = true;
			}
		}

		if (isReward) {
			// Kept in prefs so AcceptRewardBall knows which "B" key to set.
			PlayerPrefs.SetInt("EARNED", ballWon); // para guardar el valor en cualquier futuro caso que alguien oprima retry o sea crash, en el caso de challenge, no repetirá aquí, si no en completed que es cuando se gana
			// Distance balls start at id 2, so ballWon 2 maps to index 0.
			panelBallWon.transform.Find("ballWon").GetComponent<Image>().sprite = distanceBalls[ballWon - 2]; // se inicia el ball en id 0, el corresponde al 2, por esor el ballWon - 2
			// Throws if no ball has this id; the message is picked by the current LANG key.
			panelBallWon.transform.Find("recordText").GetComponent<Text>().text = objects.ballsList.Where(x => x.id == ballWon).First().rewardMessage[PlayerPrefs.GetString("LANG")];
			panelBallWon.SetActive(true);
			StartCoroutine(panelBallWon.GetComponent<effectsUI>().FadeIn());
			options.PlayClip(SoundLoot);
		}

		return isReward;
	}

	public void AcceptRewardBall () {
		PlayerPrefs.SetInt("B" + PlayerPrefs.GetInt("EARNED"), 1);
		panelBallWon.SetActive(false);
		StartRetryOption();
	}

	public void ManageTutorial () {
		if (PlayerPrefs.GetInt("TUTORIAL_DONE") == 1) return; // ya no se permite habilitar nueva vez
		// Time is frozen until TutorialEnd, which also marks the tutorial done so it never shows
		// again.
		Time.timeScale = 0.0f;
		panelTutorial.SetActive(true);
		StartCoroutine(panelTutorial.GetComponent<effectsUI>().FadeIn());
		panelTutorial.transform.Find("fase1").gameObject.SetActive(true);
		panelTutorial.transform.Find("fase2").gameObject.SetActive(false);
	}

	public void TutorialFase2 () {
		panelTutorial.transform.Find("fase1").gameObject.SetActive(false);
		panelTutorial.transform.Find("fase2").gameObject.SetActive(true);
	}

	public void TutorialEnd () {
		panelTutorial.SetActive(false);
		PlayerPrefs.SetInt("TUTORIAL_DONE", 1);
		Time.timeScale = 1.0f;
	}

	public void ClickAudio() {
		options.PlayClip (SoundClick);
	}

}
