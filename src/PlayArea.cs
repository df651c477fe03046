/*
 * Runs the in-level interface. Start hides the pause and alert canvases, shows the stored high
 * score and best time for the current stage, picks the control widgets from the "Controller"
 * preference, shows the target time, applies the music setting and shows a banner ad. The button
 * handlers pause and resume through Time.timeScale and the Timer on MainCamera, load scenes,
 * toggle music through preferences, advance or retry the stage, reset the car and switch camera
 * distance. RetryClick relies on a Level component on this same GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayArea : MonoBehaviour {

    /// <summary>
    /// Set by CameraClick from the CarCamera on this GameObject.
    /// </summary>
    private CarCamera jsScript;
    public GameObject[] UserCar;
    public Canvas Pause;
    public RawImage MusicCheck,MusciOn_OFf;
    public Texture[] MusicOnoff;
	public RawImage LevelNoLevelFailed, LevelNoLevelCompleted;
    public Text targetTime;
    public Text BestTime;
	public Text Highscore;
	public Texture[]LevelChangeNo;
    /// <summary>
    /// Target time in seconds, written by Level.Start for the current stage.
    /// </summary>
    public int time;
    public Canvas LevelFailedAlert, LevelCompletedAlert,RateAlert;
    public RawImage Wheel,Left,Right;
    public RawImage Crashed, TimesUp;
    public Text CollectedPoints;
    public Animation CheckPointCollected;
    /// <summary>
    /// Camera distance toggle: 0 means the next click sets 1.1, 1 means it sets 1.5.
    /// </summary>
    private int cc;

    void Start () {
        Pause.enabled = false;
        Crashed.enabled = false;
        TimesUp.enabled = false;
        LevelFailedAlert.enabled = false;
        LevelCompletedAlert.enabled = false;
        RateAlert.enabled = false;

		int pp = PlayerPrefs.GetInt("ParkingPlace");
        // A stage with no stored score reads as 0, so a never-finished stage shows "NA" for both
        // score and best time.
        if(PlayerPrefs.GetInt("HighScore"+pp) == 0)
        {
            Highscore.text ="NA";
            BestTime.text ="NA";
        }
        else
        {
            Highscore.text = PlayerPrefs.GetInt("HighScore" + pp).ToString();

            int bestTimeInSec = PlayerPrefs.GetInt("BestTime"+pp);
            // Whole minutes, then the remaining seconds: 125 gives "02:05".
            int BestTimeMin = bestTimeInSec/60;
            int BestTimeSec = bestTimeInSec%60;
            BestTime.text = BestTimeMin.ToString("00") +":"+ BestTimeSec.ToString("00");
        }
        
		// Stage numbers start at 1, so stage 1 uses LevelChangeNo[0]; the array needs one texture
		// per stage.
		LevelNoLevelFailed.texture = LevelChangeNo[PlayerPrefs.GetInt("ParkingPlace")-1];
		LevelNoLevelCompleted.texture = LevelChangeNo[PlayerPrefs.GetInt("ParkingPlace")-1];

        // 0 shows the wheel, 1 shows the left and right buttons, 2 hides all three; any other
        // value leaves the Inspector's settings.
        int i = PlayerPrefs.GetInt("Controller");
        if (i == 0)
        {
            Wheel.enabled = true;
            Left.enabled = false;
            Right.enabled = false;
        }
        else if (i == 1) {
            Wheel.enabled = false;
            Left.enabled = true;
            Right.enabled = true;
        }
        else if (i == 2)
        {
            Wheel.enabled = false;
            Left.enabled = false;
            Right.enabled = false;
        }
        // The coroutine waits 0.1 s, so the text is built after every first-frame Start has run,
        // including Level.Start, which sets time.
        StartCoroutine("SetTime");
        VolumeONOFF();
        GameObject AdSetUp = GameObject.Find("Add");
        GoogleMobileAdsDemoScript ads = AdSetUp.GetComponent<GoogleMobileAdsDemoScript>();
        ads.showB();
    }
    IEnumerator DisplayAdds()
    {
        // Shows the banner half a second after being started as a coroutine.
        yield return new WaitForSeconds(0.5f);
        GameObject AdSetUp = GameObject.Find("Add");
        GoogleMobileAdsDemoScript ads = AdSetUp.GetComponent<GoogleMobileAdsDemoScript>();

        ads.showB();

    }
    /// <summary>
    /// Formats time as minutes and seconds: 65 gives "01:05".
    /// </summary>
    IEnumerator SetTime()
    {
        yield return new WaitForSeconds(0.1f);
        int minutes = time / 60;
        int seconds = time % 60;
        targetTime.text =   minutes.ToString("00") + ":" + seconds.ToString("00");
    }

    // Update is called once per frame
    void Update () {
       
    }
   

    /// <summary>
    /// Plays the button effect unless "sound1" is 1, the value musicOnOff stores when muting.
    /// </summary>
    void ClickSound()
    {

        int i = PlayerPrefs.GetInt("sound1");
        if (i != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bs = forSound.GetComponent<BGSound>();
            bs.BTEffect();

        }
    }

    
    /// <summary>
    /// Time.timeScale 0 freezes scaled time, and timemilli false stops the Timer as well;
    /// ResumeClick reverses both.
    /// </summary>
    public void PauseClick()
    {
        ClickSound();
        Pause.enabled = true;
        Time.timeScale = 0;

        GameObject cam = GameObject.Find("MainCamera");
        Timer ss = cam.GetComponent<Timer>();
        ss.timemilli = false;

    }

    public void selectlevelclick()
    {
        ClickSound();

        PlayerPrefs.SetInt("ChooseCar",0);
        GameObject go = GameObject.Find("Add");
        GoogleMobileAdsDemoScript jsScript = go.GetComponent<GoogleMobileAdsDemoScript>();
        jsScript.showI();
        // Time.timeScale is global and survives scene loads, so it is reset before leaving a
        // possibly paused game.
        Time.timeScale = 1;
        PlayerPrefs.SetInt("SelectLevel", 1);
        Application.LoadLevel("ChooseLevel");
    }
    public void moregameclick()
    {
        ClickSound();
        GameObject go = GameObject.Find("Add");
        GoogleMobileAdsDemoScript jsScript = go.GetComponent<GoogleMobileAdsDemoScript>();
        jsScript.MoreGamesLink();
    }

    /// <summary>
    /// Applies the stored music state: any "soundImage" value other than 1 restarts the play-area
    /// music and shows the on icon MusicOnoff[1]; 1 stops it and shows MusicOnoff[0].
    /// </summary>
    public void VolumeONOFF()
    {
        int i = PlayerPrefs.GetInt("soundImage");
        if (i != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound ss = forSound.GetComponent<BGSound>();
            ss.bgStop();
            ss.PlayAreaStart();
            ss.playAreaPlay();

            MusicCheck.enabled = true;
            MusciOn_OFf.texture = MusicOnoff[1];
        }
        else
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound ss = forSound.GetComponent<BGSound>();
            ss.bgStop();
            ss.playAreaStop();
            MusicCheck.enabled = false;
            MusciOn_OFf.texture = MusicOnoff[0];
        }
    }


   

    public void RestartClick()
    {
        ClickSound();
        Time.timeScale = 1;
        // The Loading scene goes on to Level1, which rebuilds the stage still stored in
        // "ParkingPlace".
        Application.LoadLevel("Loading");
    }
    public void HomeClick()
    {
        ClickSound();
        Time.timeScale = 1;
        Application.LoadLevel("Splash");
    }
    public void ResumeClick()
    {
        ClickSound();
        Time.timeScale = 1;
        GameObject cam = GameObject.Find("MainCamera");
        Timer ss = cam.GetComponent<Timer>();
        ss.timemilli = true;
        Pause.enabled = false;
    }
    public void NextLevelClick()
    {
        ClickSound();
        // Loading starts whichever stage "ParkingPlace" holds, so this reaches the next stage only
        // if levelUpValueSet has already raised it.
        Application.LoadLevel("Loading");
        Time.timeScale = 1;
    }
    /// <summary>
    /// Moves "ParkingPlace" forward one stage and raises "unlockLevel" by one when the new stage
    /// passes it. With stage 4 and unlockLevel 4, both become 5; with unlockLevel 7 only the stage
    /// changes. At stage 25 nothing is written.
    /// </summary>
    public void levelUpValueSet()
    {
        int k = PlayerPrefs.GetInt("ParkingPlace");

        if(k==25)
        {
            return;
        }
        
        PlayerPrefs.SetInt("ParkingPlace", k + 1);
        int kk = PlayerPrefs.GetInt("unlockLevel");

        if((k+1)>kk)
            PlayerPrefs.SetInt("unlockLevel", kk+1);
    }

    public void RetryClick()
    {
        ClickSound();
        Time.timeScale = 1;
        // The stage this scene set up: levelUpValueSet leaves stage 25 unadvanced.
        int k = GetComponent<Level>().p;
        PlayerPrefs.SetInt("ParkingPlace", k+1);

        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// Toggles on "sound1": 0 stops the music and stores 1 in "sound1" and "soundImage"; otherwise
    /// music plays and both become 0. "allSound" is set to 1 either way.
    /// </summary>
    public void musicOnOff()
    {
        ClickSound();
        int i = PlayerPrefs.GetInt("sound1");
        if (i == 0)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bs = forSound.GetComponent<BGSound>();
            bs.bgStop();
            bs.playAreaStop();

            MusicCheck.enabled = false;
            MusciOn_OFf.texture = MusicOnoff[0];
            PlayerPrefs.SetInt("sound1", 1);
            PlayerPrefs.SetInt("allSound", 1);
            PlayerPrefs.SetInt("soundImage", 1);

        }
        else
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bs = forSound.GetComponent<BGSound>();
            bs.bgStop();
            bs.playAreaPlay();

            MusicCheck.enabled = true;
            MusciOn_OFf.texture = MusicOnoff[1];
            PlayerPrefs.SetInt("sound1", 0);
            PlayerPrefs.SetInt("allSound", 1);
            PlayerPrefs.SetInt("soundImage", 0);
        }
    }

    /// <summary>
    /// The rate prompt replaces the level-failed alert; ratemaybeclick and dontshowagainclick both
    /// swap back and store nothing.
    /// </summary>
    public void rateclick()
    {
        ClickSound();
        RateAlert.enabled = true;
        LevelFailedAlert.enabled = false;
    }
    public void rateusclick()
    {
        ClickSound();
        // "RateUs" is stored as 1 before the rating link opens.
        PlayerPrefs.SetInt("RateUs",1);
        GameObject go = GameObject.Find("Add");
        GoogleMobileAdsDemoScript jsScript = go.GetComponent<GoogleMobileAdsDemoScript>();
        jsScript.RateUsLink();
    }
    public void ratemaybeclick()
    {
        ClickSound();
        RateAlert.enabled = false;
        LevelFailedAlert.enabled = true;
    }
    public void dontshowagainclick()
    {
        ClickSound();
        RateAlert.enabled = false;
        LevelFailedAlert.enabled = true;
    }
    /// <summary>
    /// Uses the same "MyCar" index as Level; the chosen UserCar entry must carry a CarDriver.
    /// </summary>
    public void ResetCar()
    {
        ClickSound();
        int k = PlayerPrefs.GetInt("MyCar");
        CarDriver CD = UserCar[k].GetComponent<CarDriver>();
        CD.ResetCar();
    }
    /// <summary>
    /// Each click flips the CarCamera distance between 1.1 and 1.5; cc starts at 0, so the first
    /// click gives 1.1.
    /// </summary>
    public void CameraClick()
    {
        if (cc == 0)
        {
            jsScript = GetComponent<CarCamera>();
            jsScript.distance = 1.1f;
            cc = 1;
        }
        else if (cc == 1)
        {
            jsScript = GetComponent<CarCamera>();
            jsScript.distance = 1.5f;
            cc = 0;
        }
    }
}
