/*
 * Runs one gameplay session. Start sets a countdown from the level number and mode and turns on
 * the chosen vehicle. Each frame, Update drains the countdown, redraws the gauge and clock, and
 * handles Escape to pause or resume. StartPanel runs in Awake and freezes time at timeScale 0
 * until resumeGame restores it; PauseGame and resumeGame toggle time the same way. Static flags
 * such as isBrakesOn, isLevelcomplete and timeend are shared with other scripts. MissionComplete,
 * MissionFail and Buttons end the session by showing result panels, writing PlayerPrefs and
 * loading scenes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameDesign : MonoBehaviour
{
    public GameObject nitrousobject;
    public GameObject pausePanel;
    public GameObject hudPanel;
    public GameObject DistancePanel;
    public GameObject clock_user_can_see;
    public GameObject HealthBox;
    public Image Health_remaing;
    /// <summary>
    /// Set true only by the "next" button, just before a scene load, and reset to false in Start.
    /// Being static, it keeps its value across the load.
    /// </summary>
    public static bool isLevelcomplete;
    public float watch = 60; //The value for counting in seconds. The value can be changed in the Unity inspector.
    public GameObject CompletePanel;
    public GameObject FailPanel;
    public GameObject Startmessagepanel;
    public GameObject Score;
    /// <summary>
    /// Raised by StartPanel, PauseGame and brakePress, and cleared by resumeGame and brakeRelease.
    /// Being static, other scripts can read it without a reference.
    /// </summary>
    public static bool isBrakesOn;
    public Text _clock;
    public Text TargetDetail;
    /// <summary>
    /// Start indexes both lists with MainMenu.Quads, so each list needs an entry at that index or
    /// Start throws.
    /// </summary>
    public List<GameObject> bike;
    public List<GameObject> QuadBackBox;
    /// <summary>
    /// Countdown length captured in Start, before endless mode replaces watch, and used as the
    /// gauge's divisor.
    /// </summary>
    float startWatch;
    /// <summary>
    /// Hidden in Start, then detached from its parent and shown once the countdown reaches zero.
    /// </summary>
    public Collider objt;
    public static bool isreplay;
    public static bool isPlayAds;
    /// <summary>
    /// Reset in Start and set once watch reaches zero; nothing here clears it again during a
    /// session.
    /// </summary>
    public static bool timeend;
    public GameObject RatePopUp;

    /// <summary>
    /// Starting at -1 makes the first Update copy the current count, unless that count is itself
    /// -1.
    /// </summary>
    private int carsDestroyed = -1;
    private int heliesDestroyed = -1;

    /// <summary>
    /// updateAd enables the timed interstitial in Update; last is the wall-clock second of the
    /// latest one, counted from when the component is created.
    /// </summary>
    bool updateAd = false;
    long last = DateUtil.CurrentSecondsI();

    void Awake()
    {
        PlayerPrefs.GetInt("Highwayclosecall");
        PlayerPrefs.GetInt("Highwayendlesstarget");
        PlayerPrefs.GetInt("Snowclosecall");
        PlayerPrefs.GetInt("Snowendlesstarget");
        PlayerPrefs.GetInt("desertclosecall");
        PlayerPrefs.GetInt("desertendlesstarget");
        PlayerPrefs.GetInt("cityclosecall");
        PlayerPrefs.GetInt("cityendlesstarget");
        // Runs before Start, so the scene opens frozen behind the target message.
        StartPanel();
    }


    //The standart method of Unity MonoBehaviour
    void Start()
    {
        timeend = false;
        isPlayAds = false;
        isreplay = false;
        // Overrides the inspector value: 30 seconds below level 5, 60 from level 5 and 120 from
        // level 8. The later check wins, so level 9 gets 120.
        watch = 30;

        if (MainMenu.CurrentLevel >= 5)
        {
            watch = 60;
        }

        if (MainMenu.CurrentLevel >= 8)
        {
            watch = 120;
        }

        // startWatch keeps the starting amount, so watch / startWatch drains from 1 to 0. For
        // example, 60 of 120 left gives a fill of 0.5.
        startWatch = watch;
        // Both values are equal here, so the gauge starts full at 1.
        Health_remaing.fillAmount = startWatch / watch;
        // Turns on only the vehicle and back box chosen in the menu.
        bike[MainMenu.Quads].SetActive(true);
        QuadBackBox[MainMenu.Quads].SetActive(true);
        objt.transform.gameObject.SetActive(false);

        isLevelcomplete = false;
        if (MainMenu.timed)
        {
            clock_user_can_see.gameObject.SetActive(true);
            HealthBox.gameObject.SetActive(false);
        }
        // If both timed and fuel are set, this branch runs last and its display wins.
        if (MainMenu.fuel)
        {
            HealthBox.gameObject.SetActive(true);
            clock_user_can_see.gameObject.SetActive(false);
        }
        if (MainMenu.endless)
        {
            // Endless mode replaces watch with a very large value after startWatch was taken, so
            // the countdown never ends in practice, and both displays are hidden.
            watch = 1000000000;
            clock_user_can_see.gameObject.SetActive(false);
            HealthBox.gameObject.SetActive(false);
        }

        // Turns on the 30-second ad timer once the current-day integer reaches the fixed
        // threshold.
        if (DateUtil.GetCurrDayInt() >= 20190427)
        {
            updateAd = true;
        }

    }


    //This method is called every frame of the game
    void Update()
    {
        // Escape toggles pause only while neither result panel is showing.
        if (!FailPanel.activeInHierarchy && !CompletePanel.activeInHierarchy)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (!pausePanel.activeInHierarchy)
                {
                    PauseGame();
                }
                else if (pausePanel.activeInHierarchy)
                {
                    resumeGame();
                }
            }
        }

        // Recomputed every frame; for example, 45 seconds left of 60 gives 0.75.
        Health_remaing.fillAmount = watch / startWatch;

        // carsDestroyed keeps the count clamped to the target. For example, 12 destroyed against a
        // target of 10 stores 10.
        if (playerBIKEControl.TotalDestryedcars != carsDestroyed)
        {
            carsDestroyed = playerBIKEControl.TotalDestryedcars;
            if (playerBIKEControl.TotalDestryedcars > MainMenu.CurrentcarsToDestroy)
            {
                carsDestroyed = MainMenu.CurrentcarsToDestroy;
            }
        }


        // Helicopters are clamped the same way, against MainMenu.CurrentHeliesToDestroy.
        if (playerBIKEControl.TotalDestryedhelies != heliesDestroyed)
        {
            heliesDestroyed = playerBIKEControl.TotalDestryedhelies;
            if (playerBIKEControl.TotalDestryedhelies > MainMenu.CurrentHeliesToDestroy)
            {
                heliesDestroyed = MainMenu.CurrentHeliesToDestroy;
            }
        }


        // The check is watch >= 0, so the last decrement can take watch slightly below zero.
        // Counting stops once GamePlayController.isGameEnded is true.
        if (watch >= 0 && GamePlayController.isGameEnded == false)
        {
            watch -= Time.deltaTime;
        }

        // Runs on every frame while watch is at or below zero, so these assignments repeat each
        // frame.
        if (watch <= 0)
        {
            timeend = true;
            StopTyreSript.TryeAnimation = false;
            objt.transform.parent = null;
            objt.transform.gameObject.SetActive(true);
        }

        Tell_time();



        // Measured with DateUtil wall-clock seconds, not Time, so it keeps firing while timeScale
        // is 0. For example, last at 100 and now at 131 shows an ad and moves last to 131.
        if (updateAd)
        {
            long now = DateUtil.CurrentSecondsI();
            if (now - last >= 30)
            {
                last = now;
                if (last % 2 == 0)
                {
                    NativeBridge.Instance.showInterstial2();
                }
                else
                {
                    NativeBridge.Instance.showInterstial2();
                }

            }
        }
    }


    /// <summary>
    /// Formats watch as whole minutes and zero-padded seconds. For example, 125.7 gives "2 : 05".
    /// The guard keeps minutes at 0 when watch is negative.
    /// </summary>
    void Tell_time()
    {

        float minutes = 0;
        float seconds = 0;

        if (watch / 60 >= 0)
        {
            minutes = Mathf.Floor(watch / 60);
        }


        seconds = Mathf.Floor(watch % 60);

        _clock.text = minutes.ToString("0") + " : " + seconds.ToString("00");
    }

    public void PauseGame()
    {
        isPlayAds = true;
        hudPanel.SetActive(false);
        DistancePanel.SetActive(false);
        isBrakesOn = true;
        // fixedDeltaTime is taken from timeScale while it is still 1, giving 0.002. Computing it
        // after the freeze would give 0.
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.002f * Time.timeScale;
        pausePanel.SetActive(true);

        if (MainMenu.isMusic == true)
        {
            AudioListener.pause = true;
        }
        else
            AudioListener.pause = true;

        Time.timeScale = 0;

        // An interstitial is requested on every pause.
        NativeBridge.Instance.showInterstial1();
    }

    /// <summary>
    /// Endless mode builds its target from saved per-environment values plus fixed increments: 100
    /// coins and 5 close calls. For example, saved values of 250 and 3 give 350 and 8. Unset keys
    /// read as 0, so a first run asks for 100 and 5. Environments 0 to 3 each use their own keys.
    /// Any other case shows only GamePlayController.target.
    /// </summary>
    public void StartPanel()
    {
        isBrakesOn = true;
        hudPanel.SetActive(false);
        DistancePanel.SetActive(false);
        if (MainMenu.isMusic == true)
        {
            AudioListener.pause = true;
        }
        else
            AudioListener.pause = true;

        if (MainMenu.endless == true && MainMenu.Environment == 0)
        {

            int coinTarget = PlayerPrefs.GetInt("Highwayendlesstarget") + 100;
            int closecall = PlayerPrefs.GetInt("Highwayclosecall") + 5;

            TargetDetail.text = "完成任务需要收集 " + coinTarget.ToString() + " 金币并且 " 
                + closecall.ToString()  + " 次脱险";

        } else if (MainMenu.endless == true && MainMenu.Environment == 1)
        {

            int coinTarget = PlayerPrefs.GetInt("Snowendlesstarget")+100;
            int closecall = PlayerPrefs.GetInt("Snowclosecall")+5;

            TargetDetail.text = "完成任务需要收集 " + coinTarget.ToString() + " 金币并且 "
                + closecall.ToString() + " 次脱险";

        }
        else if (MainMenu.endless == true && MainMenu.Environment == 2)
        {

            int coinTarget = PlayerPrefs.GetInt("desertendlesstarget")+100;
            int closecall = PlayerPrefs.GetInt("desertclosecall") + 5;

            TargetDetail.text = "完成任务需要收集 " + coinTarget.ToString() + " 金币并且 "
                + closecall.ToString() + " 次脱险";

        }

        else if (MainMenu.endless == true && MainMenu.Environment == 3)
        {
            int coinTarget = PlayerPrefs.GetInt("cityendlesstarget") + 100;
            int closecall = PlayerPrefs.GetInt("cityclosecall") + 5;

            TargetDetail.text = "完成任务需要收集 " + coinTarget.ToString() + " 金币并且 "
                + closecall.ToString() + " 次脱险";

        }
        else
        {
            TargetDetail.text = "完成任务需要收集 " + GamePlayController.target.ToString() + " 金币";
        }
        Startmessagepanel.SetActive(true);
        // Time stays frozen until resumeGame.
        Time.timeScale = 0;
    }


    /// <summary>
    /// Also hides the start message, so it serves as the start button after StartPanel. Audio
    /// resumes only when music is on. fixedDeltaTime is recomputed after timeScale is back to 1,
    /// giving 0.002.
    /// </summary>
    public void resumeGame()
    {
        isPlayAds = false;
        Time.timeScale = 1;
        hudPanel.SetActive(true);
        DistancePanel.SetActive(true);

        if (MainMenu.isMusic == true)
        {
            AudioListener.pause = false;
        }
        else
            AudioListener.pause = true;


        isBrakesOn = false;
        pausePanel.SetActive(false);
        Startmessagepanel.SetActive(false);
        isBrakesOn = false;
        Time.fixedDeltaTime = 0.002f * Time.timeScale;
    }

    /// <summary>
    /// Closes the rating popup and sets up the same end state as MissionComplete. It needs an
    /// object tagged Player that has both playerBIKEControl and BoxCollider.
    /// </summary>
    public void ClosePopUpMenu()
    {
        RatePopUp.SetActive(false);
        CompletePanel.SetActive(true);
        GameObject.FindGameObjectWithTag("Player").GetComponent<playerBIKEControl>().carSpeed = 0.0f;
        GameObject.FindGameObjectWithTag("Player").GetComponent<BoxCollider>().enabled = false;
        Score.SetActive(true);
        hudPanel.SetActive(false);
        nitrousobject.SetActive(false);
        DistancePanel.SetActive(false);
        CompletePanel.SetActive(true);
    }

    /// <summary>
    /// Records RatedApp = 1, which MissionComplete reads.
    /// </summary>
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en");
        PlayerPrefs.SetInt("RatedApp", 1);
    }

    public void MissionComplete()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<playerBIKEControl>().carSpeed = 0.0f;
        GameObject.FindGameObjectWithTag("Player").GetComponent<BoxCollider>().enabled = false;
        Score.SetActive(true);
        hudPanel.SetActive(false);
        nitrousobject.SetActive(false);
        DistancePanel.SetActive(false);
        CompletePanel.SetActive(true);

        if (PlayerPrefs.GetInt("RatedApp") == 1)
        {
            CompletePanel.SetActive(true);
        }
        isPlayAds = true;
        // Saves the level won for this environment and mode, which unlocks the next one.
        if (MainMenu.CurrentLevel > PlayerPrefs.GetInt(MainMenu.Prefernces))
        {
            PlayerPrefs.SetInt(MainMenu.Prefernces, MainMenu.CurrentLevel);
        }

        // Invoke counts scaled time, so this two-second delay does not pass while timeScale is 0.
        Invoke("MissionCompleteAds", 2);
    }

    /// <summary>
    /// Unlike MissionComplete, this leaves the player's speed and collider as they are and saves no
    /// progress.
    /// </summary>
    public void MissionFail()
    {
        isPlayAds = true;

        nitrousobject.SetActive(false);
        Score.SetActive(true);
        hudPanel.SetActive(false);
        DistancePanel.SetActive(false);
        FailPanel.SetActive(true);
        Invoke("MissionCompleteAds", 2);
    }


    /// <summary>
    /// Runs a UI action chosen by name; any other name does nothing. Time.timeScale is global, so
    /// each branch that leaves the scene first sets it back to 1.
    /// </summary>
    public void Buttons(string BtnName)
    {
        if (BtnName == "camera")
        {
            BIKECamera.Static.ChangeCamera();
        }
        if (BtnName == "home")
        {
            Time.timeScale = 1;
            if (MainMenu.isMusic == true)
            {
                AudioListener.pause = false;
            }
            else
            {
                AudioListener.pause = true;
                MainMenu.isMusic = false;
            }
            PlayerPrefs.SetInt("distance", 0);
            PlayerPrefs.SetInt("target", 0);
            Application.LoadLevel(1);
        }
        if (BtnName == "retry")
        {
            Time.timeScale = 1;
            PlayerPrefs.SetInt("target", 0);
            PlayerPrefs.SetInt("distance", 0);
            // Reloads the current scene. Static flags keep their values, and Start resets most of
            // them.
            Application.LoadLevel(Application.loadedLevel);
        }
        if (BtnName == "award")
        {
            Time.timeScale = 1;
            // Saves the distance travelled and flags a replay. This branch loads no scene.
            PlayerPrefs.SetInt("distance", GamePlayController.distanceTravelled);
            isreplay = true;
        }
        if (BtnName == "next")
        {
            Time.timeScale = 1;
            PlayerPrefs.SetInt("distance", 0);
            PlayerPrefs.SetInt("target", 0);
            isLevelcomplete = true;
            Application.LoadLevel(1);
        }
    }
    public void brakePress()
    {
        isBrakesOn = true;

    }
    public void brakeRelease()
    {
        isBrakesOn = false;

    }
    public void NOSPress()
    {
        NitrousIndicator.Static.isNitrousOn = true;
    }
    public void NOSRelease()
    {
        NitrousIndicator.Static.isNitrousOn = false;
        // Releasing nitrous also sets playerBIKEControl.isDoubleSpeed back to 1.
        playerBIKEControl.isDoubleSpeed = 1;

    }
    private void MissionFailAds()
    {
        NativeBridge.Instance.showInterstial1();
    }

    /// <summary>
    /// Invoked by its name as a string, so renaming it breaks those Invoke calls without a compile
    /// error.
    /// </summary>
    private void MissionCompleteAds()
    {
        NativeBridge.Instance.showInterstial1();
    }
}
