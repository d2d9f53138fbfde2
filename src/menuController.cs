/*
 * Drives the main menu of the ball game, with its PlayerPrefs keys as the single store that the
 * menu reads and writes for gems, owned balls, the current ball, challenge progress, sound and the
 * daily rewarded-video allowance. Awake and Start seed default keys before any panel reads them,
 * then Update keeps the gem counter in sync every frame. Public methods are UI handlers: each
 * hides the other panels, shows one panel and fills it from PlayerPrefs and the ball and challenge
 * lists in objects. SelectBall stores the chosen id, which BuyBall and ChooseBall later act on,
 * and the games are started through the LoadScene coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class menuController : MonoBehaviour
{
    public GameObject panelAllBall;
    public GameObject panelBallDetail;
    public GameObject panelChallenges;
    public GameObject[] balls;
    public Sprite[] ballsImages;

    //---ball detail
    public UnityEngine.UI.Image detailsImage;
    public UnityEngine.UI.Image[] detailsSpeedStars;
    public UnityEngine.UI.Image[] detailsJumpStars;
    public UnityEngine.UI.Text detailsRequirement;
    public GameObject detailsBuyButton;
    public UnityEngine.UI.Image detailsSelectBall;
    public UnityEngine.UI.Image mainBall;

    public GameObject panelRewarded;

    public UnityEngine.UI.Text userGems;
    public UnityEngine.UI.Text userRecord;

    public GameObject[] distanceChallenges;
    public GameObject[] heightChallenges;
    public GameObject[] survivalChallenges;
    public GameObject panelChallengeDetail;
    public GameObject panelExit;
    public GameObject sfxOff;
    public GameObject musicOff;

    public AudioClip SoundClick;

    /// <summary>
    /// Nothing in this class reads these fields; ball ownership is kept in the "B" + id PlayerPrefs
    /// keys instead.
    /// </summary>
    public int HasBall2;
    public int HasBall3;
    public int HasBall4;
    public int HasBall5;
    public int HasBall6;
    public int HasBall7;
    public int HasBall8;
    public int HasBall9;
    public int HasBall10;

    public Image loadLevelProgress;
    public GameObject panelLoading;

    /// <summary>
    /// Set by SelectBall and read by BuyBall and ChooseBall, so those two must only be reached from
    /// the detail panel that SelectBall opened.
    /// </summary>
    private int retainSelectedBallId;
    /// <summary>
    /// Gem count taken just before a rewarded video starts; CheckRewardedDone compares against it
    /// to find out whether the reward was paid.
    /// </summary>
    private int previousGems = 0;

    /// <summary>
    /// Seeds both sound keys to 1 (on) only when missing, so a player's choice survives restarts;
    /// ClearPlayerPrefs calls this again after wiping everything.
    /// </summary>
    void Awake()
    {
        Assets.options.InitLanguage();
        if (!PlayerPrefs.HasKey("Sound_SFX"))
        {
            PlayerPrefs.SetInt("Sound_SFX", 1);
        }
        if (!PlayerPrefs.HasKey("Sound_Music"))
        {
            PlayerPrefs.SetInt("Sound_Music", 1);
        }
    }

    void Start()
    {
        Assets.options.InitializeAds();
        // Ball 1 is owned on every start, so the default CURBALL of 1 always points at an owned
        // ball.
        PlayerPrefs.SetInt("B1", 1);
        if (!PlayerPrefs.HasKey("CURBALL"))
        {
            PlayerPrefs.SetInt("CURBALL", 1);
        }
        sfxOff.SetActive(PlayerPrefs.GetInt("Sound_SFX") == 0);
        musicOff.SetActive(PlayerPrefs.GetInt("Sound_Music") == 0);
        // DrawMainBall indexes balls by CURBALL - 1, so the key must exist first: CURBALL 1 shows
        // balls[0].
        DrawMainBall();
        LoadUserStats();
        GameObject.FindGameObjectWithTag("Sound_Music").GetComponent<AudioSource>().mute = PlayerPrefs.GetInt("Sound_Music") == 0;

        Assets.options.PreloadRewardedVideo();
        CheckRewardedVideoAvailability();
    }

    void Update()
    {
        userGems.text = PlayerPrefs.GetInt("GQTY").ToString();

        // Escape toggles the exit prompt only on the bare main menu; while a ball or challenge
        // panel is open the key is ignored.
        if (!panelAllBall.activeSelf && !panelBallDetail.activeSelf && !panelChallengeDetail.activeSelf && !panelChallenges.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            panelExit.SetActive(!panelExit.activeSelf);
        }
    }

    /// <summary>
    /// Gives three rewarded videos per UTC calendar day and shows the offer panel only while some
    /// remain and the device has a network connection.
    /// </summary>
    private void CheckRewardedVideoAvailability()
    {
        if (!PlayerPrefs.HasKey("CHECKLR"))
        {
            // On first run the stamp is set five days back, so the date test below always fails to
            // match and the daily count is set to 3 at once.
            PlayerPrefs.SetString("CHECKLR", DateTime.UtcNow.AddDays(-5).ToString());
        }
        DateTime lastRewardedDate = Convert.ToDateTime(PlayerPrefs.GetString("CHECKLR"));
        // Compares the calendar day, not elapsed time: a stamp from 23:59 followed by a check at
        // 00:01 UTC still resets the count.
        if (lastRewardedDate.Day != DateTime.UtcNow.Day || lastRewardedDate.Month != DateTime.UtcNow.Month || lastRewardedDate.Year != DateTime.UtcNow.Year)
        {
            PlayerPrefs.SetString("CHECKLR", DateTime.UtcNow.ToString());
            PlayerPrefs.SetInt("RWAV", 3);
        }
        if (PlayerPrefs.GetInt("RWAV") > 0)
        {
            panelRewarded.SetActive(Application.internetReachability != NetworkReachability.NotReachable);
        }
        else
        {
            panelRewarded.SetActive(false);
        }
    }

    public void StartGame()
    {
        PlayerPrefs.SetInt("RETRYDONE", 0);
        PlayerPrefs.SetInt("CHALLENGE", 0);
        StartCoroutine(LoadScene());
    }

    public void LoadUserStats()
    {
        userGems.text = PlayerPrefs.GetInt("GQTY").ToString();
        // MAXSCORE is a float shown with one decimal, e.g. 12.46 becomes "12.5".
        userRecord.text = Math.Round(PlayerPrefs.GetFloat("MAXSCORE"), 1).ToString("0.0");
    }

    /// <summary>
    /// Shows the loading bar while loading "main" in the background. Activation is held back so
    /// progress can be drawn; Unity's load progress stops at 0.9 until activation is allowed, so
    /// the scene is switched in once 0.9 is reached and the loop ends when loading finishes.
    /// </summary>
    IEnumerator LoadScene()
    {
        HideAllPanels();
        panelLoading.SetActive(true);
        // Waits one frame so the loading panel is drawn before the load starts.
        yield return null;

        AsyncOperation async = SceneManager.LoadSceneAsync("main");
        async.allowSceneActivation = false;
        while (!async.isDone)
        {
            loadLevelProgress.fillAmount = async.progress;
            if (async.progress >= 0.9f)
            {
                async.allowSceneActivation = true;
            }
            yield return null;
        }
    }

    public void ShowAllBallsPanel()
    {
        int ballNumber = 1;
        HideAllPanels();
        panelAllBall.SetActive(true);
        StartCoroutine(panelAllBall.GetComponent<effectsUI>().FadeIn());
        // The balls array order must match ball ids: element 0 is ball 1, checked against key
        // "B1", and so on.
        foreach (GameObject ball in balls)
        {
            if (PlayerPrefs.GetInt("B" + ballNumber) == 0)
            {
                // Balls not owned are drawn nearly transparent (alpha 25 of 255) and never marked
                // as selected.
                ball.GetComponent<Image>().color = new Color32(255, 255, 255, 25);
                ball.transform.Find("selected").gameObject.SetActive(false);
            }
            else
            {
                ball.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                ball.transform.Find("selected").gameObject.SetActive(PlayerPrefs.GetInt("CURBALL") == ballNumber);
            }
            ballNumber++;
        }
    }

    public void ShowChallengesPanel()
    {
        HideAllPanels();
        panelChallenges.SetActive(true);
        StartCoroutine(panelChallenges.GetComponent<effectsUI>().FadeIn());
        // Only elements 1 to 4 of each challenge array are changed, so element 0 stays as set in
        // the scene. The thresholds are offset per group: distance element i-1 unlocks at CH_D >=
        // i, height at CH_H >= i + 5, survival at CH_S >= i + 10. For example CH_H = 8 unlocks
        // height elements 1 and 2 (needing 7 and 8) and leaves 3 and 4 locked.
        for (int i = 2; i <= 5; i++)
        {
            distanceChallenges[i - 1].transform.Find("number").GetComponent<Button>().interactable = PlayerPrefs.GetInt("CH_D") >= i;
            distanceChallenges[i - 1].transform.Find("locked").gameObject.SetActive(PlayerPrefs.GetInt("CH_D") < i);

            heightChallenges[i - 1].transform.Find("number").GetComponent<Button>().interactable = PlayerPrefs.GetInt("CH_H") >= i + 5;
            heightChallenges[i - 1].transform.Find("locked").gameObject.SetActive(PlayerPrefs.GetInt("CH_H") < i + 5);

            survivalChallenges[i - 1].transform.Find("number").GetComponent<Button>().interactable = PlayerPrefs.GetInt("CH_S") >= i + 10;
            survivalChallenges[i - 1].transform.Find("locked").gameObject.SetActive(PlayerPrefs.GetInt("CH_S") < i + 10);
        }
        //distance
        if (PlayerPrefs.GetInt("CH_D") >= 5 && PlayerPrefs.GetInt("B5") == 1)
        {
            panelChallenges.transform.Find("gift1").gameObject.SetActive(false);
            panelChallenges.transform.Find("gotIt1").gameObject.SetActive(true);
        }
        //height
        if (PlayerPrefs.GetInt("CH_H") >= 10 && PlayerPrefs.GetInt("B6") == 1)
        {
            panelChallenges.transform.Find("gift2").gameObject.SetActive(false);
            panelChallenges.transform.Find("gotIt2").gameObject.SetActive(true);
        }
        //survival
        if (PlayerPrefs.GetInt("CH_S") >= 15 && PlayerPrefs.GetInt("B7") == 1)
        {
            panelChallenges.transform.Find("gift3").gameObject.SetActive(false);
            panelChallenges.transform.Find("gotIt3").gameObject.SetActive(true);
        }
    }

    public void SelectBall(int ballNumber)
    {
        HideAllPanels();
        this.retainSelectedBallId = ballNumber;
        panelBallDetail.SetActive(true);
        StartCoroutine(panelBallDetail.GetComponent<effectsUI>().FadeIn());
        detailsImage.sprite = balls[ballNumber - 1].GetComponent<UnityEngine.UI.Image>().sprite;
        int starNumber = 1;
        // First throws if no entry in objects.ballsList has this id, so every id passed from the
        // UI must exist in that list.
        balls ball = objects.ballsList.Where(x => x.id == ballNumber).First();
        // Lights stars in order up to the score: with speedScore 3 and five star images, stars 1
        // to 3 turn gold and 4 to 5 grey.
        foreach (UnityEngine.UI.Image ball_star in detailsSpeedStars)
        {
            ball_star.color = ball.speedScore >= starNumber ? new Color32(255, 210, 0, 255) : new Color32(94, 94, 94, 255);
            starNumber++;
        }
        starNumber = 1;
        foreach (UnityEngine.UI.Image ball_star in detailsJumpStars)
        {
            ball_star.color = ball.jumpScore >= starNumber ? new Color32(255, 210, 0, 255) : new Color32(94, 94, 94, 255);
            starNumber++;
        }
        // The requirement text is looked up by the LANG key, so the ball's requirement table must
        // hold an entry for each language that LANG can hold.
        detailsRequirement.text = ball.requirement[PlayerPrefs.GetString("LANG")];
        if (PlayerPrefs.GetInt("B" + ballNumber) == 0)//haven't purchase
        {
            // An unowned ball with a price gets a buy button, enabled only if the player has
            // enough gems; one with price 0 shows a grey select button instead.
            if (ball.gemsPrice > 0)
            {
                detailsSelectBall.gameObject.SetActive(false);
                detailsBuyButton.SetActive(true);
                detailsBuyButton.transform.Find("price").GetComponent<UnityEngine.UI.Text>().text = ball.gemsPrice.ToString();
                detailsBuyButton.GetComponent<Button>().interactable = PlayerPrefs.GetInt("GQTY") >= ball.gemsPrice;
            }
            else
            {
                detailsSelectBall.gameObject.SetActive(true);
                detailsSelectBall.color = new Color32(132, 132, 132, 255);
                detailsBuyButton.SetActive(false);
            }
        }
        else
        {
            detailsSelectBall.gameObject.SetActive(true);
            // For an owned ball the select button is green when it is the current ball and grey
            // otherwise.
            detailsSelectBall.color = PlayerPrefs.GetInt("CURBALL") == ballNumber ? new Color32(8, 255, 00, 255) : new Color32(132, 132, 132, 255);
            detailsBuyButton.SetActive(false);
        }
    }

    /// <summary>
    /// Charges the stored ball's price, marks it owned and redraws the detail panel so the buy
    /// button is replaced by the select button.
    /// </summary>
    public void BuyBall()
    {
        balls ball = objects.ballsList.Where(x => x.id == this.retainSelectedBallId).First();
        PlayerPrefs.SetInt("GQTY", PlayerPrefs.GetInt("GQTY") - ball.gemsPrice);
        PlayerPrefs.SetInt("B" + this.retainSelectedBallId, 1);
        SelectBall(this.retainSelectedBallId);
    }

    public void ChooseBall()
    {
        // Only an owned ball becomes current; for an unowned one this just returns to the ball
        // list.
        if (PlayerPrefs.GetInt("B" + this.retainSelectedBallId) == 1)
        {
            PlayerPrefs.SetInt("CURBALL", this.retainSelectedBallId);
        }
        DrawMainBall();
        ShowAllBallsPanel();
    }

    void DrawMainBall()
    {
        mainBall.sprite = balls[PlayerPrefs.GetInt("CURBALL") - 1].GetComponent<UnityEngine.UI.Image>().sprite;
    }

    public void HideAllPanels()
    {
        panelAllBall.SetActive(false);
        panelBallDetail.SetActive(false);
        panelChallenges.SetActive(false);
        panelChallengeDetail.SetActive(false);
        panelExit.SetActive(false);
    }

    public void RequestRewardedVideo()
    {
        panelRewarded.SetActive(false);
        previousGems = PlayerPrefs.GetInt("GQTY");
        // Starts polling after one second, every half second, to detect the end of the video; RADT
        // is set to 1 here and polling also stops once it reads 0 again.
        InvokeRepeating("CheckRewardedDone", 1, 0.5f);
        PlayerPrefs.SetInt("RADT", 1);
        Assets.options.ShowRewarded();
    }

    /// <summary>
    /// A rise in gems counts as a watched video and uses up one of the day's allowance; a reset of
    /// RADT without a gem rise ends polling without using one. Both paths refresh the offer panel.
    /// </summary>
    void CheckRewardedDone()
    {
        if (previousGems < PlayerPrefs.GetInt("GQTY"))
        {
            CancelInvoke("CheckRewardedDone");
            PlayerPrefs.SetInt("RWAV", PlayerPrefs.GetInt("RWAV") - 1);
            CheckRewardedVideoAvailability();
        }
        else if (PlayerPrefs.GetInt("RADT") == 0)
        {
            CancelInvoke("CheckRewardedDone");
            CheckRewardedVideoAvailability();
        }
    }

    public void ClearPlayerPrefs()
    {
        // Also clears the sound keys and the daily video data. Awake and the two lines below write
        // back at once the defaults that the menu and the game read; the video data waits for the
        // next availability check.
        PlayerPrefs.DeleteAll();
        Awake();
        PlayerPrefs.SetInt("B1", 1);
        PlayerPrefs.SetInt("CURBALL", 1);
    }

    public void LoadChallenge(int number)
    {
        PlayerPrefs.SetInt("CHALLENGE", number);
        // As with balls, First throws when no challenge has this id, and the text is picked by the
        // LANG key.
        panelChallengeDetail.transform.Find("challengeDescription").GetComponent<Text>().text = objects.challengeList.Where(x => x.id == number).First().requirement[PlayerPrefs.GetString("LANG")];
        panelChallengeDetail.SetActive(true);
        StartCoroutine(panelChallengeDetail.GetComponent<effectsUI>().FadeIn());
    }

    public void StartChallenge()
    {
        StartCoroutine(LoadScene());
    }

    public void cancelChallengeDetail()
    {
        panelChallengeDetail.SetActive(false);
    }

    /// <summary>
    /// The type string is both the PlayerPrefs key and the tag of the GameObject whose AudioSource
    /// is muted, so it must be "Sound_SFX" or "Sound_Music" for the icons to update. A stored 1
    /// becomes 0; any other value becomes 1.
    /// </summary>
    public void VolumeControl(string type)
    {
        PlayerPrefs.SetInt(type, (PlayerPrefs.GetInt(type) == 1 ? 0 : 1));
        GameObject.FindGameObjectWithTag(type).GetComponent<AudioSource>().mute = PlayerPrefs.GetInt(type) == 0;
        if (type == "Sound_SFX")
        {
            sfxOff.SetActive(PlayerPrefs.GetInt(type) == 0);
        }

        if (type == "Sound_Music")
        {
            musicOff.SetActive(PlayerPrefs.GetInt(type) == 0);
        }
    }

    public void ClickAudio()
    {
        Assets.options.PlayClip(SoundClick);
    }

    public void ExitGame()
    {
        UnityEngine.Application.Quit();
    }
}
