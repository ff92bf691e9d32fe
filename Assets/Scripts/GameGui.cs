/*
 * Drives the in-game HUD: each frame it copies power-up timers, the power gauge, distance and
 * pickup counts from the GameState singleton into NGUI sliders and labels. Notifications
 * registered in Start (pause, unpause, restart, end, main menu, resume) are delivered to the
 * same-named methods. Start must run before Update, because it looks up every widget by name.
 * Pausing saves Time.timeScale and sets it to 0, and GameUnpause restores the saved value. When
 * GameState reaches DeathCooldown, updatePickUps switches to END once and runs endPanelFunc, a
 * timed sequence that shows results, saves pickups and reveals the restart panel.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/GUI Scripts/Game GUI")]
public class GameGui : MonoBehaviour {
  public GameObject fadeOut;
  public GameObject pausePanel;
  public GameObject endPanel;
  public GameObject restartPanel;
  GameObject currentPanel;
 
  /// <summary>
  /// State codes are stored in state; SetState switches on them, and GamePause only acts while
  /// state is PLAYING.
  /// </summary>
  const int INTRO = 0;
  const int PLAYING = 1;
  const int PAUSE = 2;
  const int END = 3;
  public int state;

  GameObject anchor;
  GameObject pauseBtn;
  /// <summary>
  /// Mirrors the last value passed to SetActiveChildren, so hiding the pause button's children also
  /// blocks GamePause.
  /// </summary>
  bool pauseEnabled;

  public BlurEffect cameraBlur;
 
  public void Start() {
    NotificationCenter.DefaultCenter().AddObserver(this, "GamePause");
    NotificationCenter.DefaultCenter().AddObserver(this, "GameUnpause");
    NotificationCenter.DefaultCenter().AddObserver(this, "GameRestart");
    NotificationCenter.DefaultCenter().AddObserver(this, "GameEnd");
    NotificationCenter.DefaultCenter().AddObserver(this, "gotoMainMenu");
    NotificationCenter.DefaultCenter().AddObserver(this, "GameResume");
    NotificationCenter.DefaultCenter().AddObserver(this, "ResumeTutorial");
    // Captured here and again on every pause; GameUnpause restores this value.
    tempTimeScale = Time.timeScale;
    anchor = GameObject.FindGameObjectWithTag("GUI_Anchor");
    pauseBtn = GameObject.FindGameObjectWithTag("pauseBtn");
    // The widgets are found by object name and used in Update every frame, so each named object
    // must exist with the expected component.
    meterTxt = GameObject.Find("meterValue").GetComponent(typeof(UILabel)) as UILabel;
    magnetSlider = GameObject.Find("powerup1").GetComponent(typeof(UISlider)) as UISlider;
    TwoX_Slider = GameObject.Find("powerup2").GetComponent(typeof(UISlider)) as UISlider;
    Hide_Slider = GameObject.Find("powerup3").GetComponent(typeof(UISlider)) as UISlider;
    Guage_Slider = GameObject.Find("guage").GetComponent(typeof(UISlider)) as UISlider;
    pickupsWhite_Slider = GameObject.Find("pickups1").GetComponent(typeof(UISlider)) as UISlider;
    pickupsBrown_Slider = GameObject.Find("pickups2").GetComponent(typeof(UISlider)) as UISlider;
    WhiteTxt = GameObject.Find("NumWhite").GetComponent(typeof(UILabel)) as UILabel;
    BrownTxt = GameObject.Find("NumBrown").GetComponent(typeof(UILabel)) as UILabel;
    

    // Starting in PLAYING shows the pause button and allows pausing.
    SetState(PLAYING);
  }
 
  bool resumeCond;
  float tempTimeScale;
  UISlider magnetSlider;
  UISlider TwoX_Slider;
  UISlider Hide_Slider;
  UISlider Guage_Slider;
  UISlider pickupsWhite_Slider;
  UISlider pickupsBrown_Slider;
  UILabel meterTxt;
  UILabel WhiteTxt;
  UILabel BrownTxt;
  /// <summary>
  /// These are the thresholds compared in updatePickUps, fixed at 10 here and separate from
  /// GameState's BasePickUp fields.
  /// </summary>
  float BasePickUpWhite = 10;
  float BasePickUpBrown = 10;
	public void Update(){
		if(Input.GetKeyDown(KeyCode.Escape))
      GamePause();

    // Each slider shows remaining over total time: 3 s left of a 10 s magnet gives 0.3.
    magnetSlider.sliderValue = GameState.GetInstance().CurrentMagnetTime / (GameState.GetInstance().MagnetTime);
    TwoX_Slider.sliderValue = GameState.GetInstance().CurrentTwoXTime / (GameState.GetInstance().TwoXTime);
    Hide_Slider.sliderValue = GameState.GetInstance().CurrentHideTime / (GameState.GetInstance().HideTime);
    Guage_Slider.sliderValue = GameState.GetInstance().Power / (GameState.GetInstance().maxPower);
    meterTxt.text = GameState.GetInstance().Distance + " m";
    // Below a quarter of max power the gauge blinks through GuageFading; at zero or below it is
    // forced visible instead.
    if(Guage_Slider.sliderValue <= 0)
    	Guage_Slider.active = true;
    else if(Guage_Slider.sliderValue < 0.25f)
    	StartCoroutine(GuageFading());

    updatePickUps();
	}
  
  /// <summary>
  /// Blinks once: if the gauge is visible, it hides it after 0.1 s and shows it again 0.1 s later;
  /// if the gauge is already hidden, it does nothing.
  /// </summary>
  public IEnumerator GuageFading() {
  	if(Guage_Slider.active) {
  		yield return new WaitForSeconds (0.1f);
  		Guage_Slider.active = false;
	  	yield return new WaitForSeconds (0.1f);
	  	Guage_Slider.active = true;
  	}
  }

  /// <summary>
  /// Turns raw pickup counts into packages: with PickUpWhite 12 and threshold 10, the slider gets
  /// 1.2, then the counter resets to 0, one white package is added and its label is updated.
  /// </summary>
  public void updatePickUps() {
    pickupsWhite_Slider.sliderValue = GameState.GetInstance().PickUpWhite / (BasePickUpWhite);
    pickupsBrown_Slider.sliderValue = GameState.GetInstance().PickUpBrown / (BasePickUpBrown);
    
    if(GameState.GetInstance().PickUpWhite >= BasePickUpWhite) {
      GameState.GetInstance().PickUpWhite = 0;
      // GameState's BasePickUp counters rise alongside the local package counts, but the threshold
      // compared above stays the local field.
      GameState.GetInstance().BasePickUpWhite++;
      packagePickUpWhite++;
      WhiteTxt.text = packagePickUpWhite+"";
    }
    if(GameState.GetInstance().PickUpBrown >= BasePickUpBrown) {
      GameState.GetInstance().PickUpBrown = 0;
      GameState.GetInstance().BasePickUpBrown++;
      packagePickUpBrown++;
      BrownTxt.text = packagePickUpBrown+"";
    }

    // DeathCooldown lasts across many frames, so EndOnce ensures that END and the end sequence
    // start only once.
    if(GameState.GetInstance().state == GameState.State.DeathCooldown && EndOnce) {
      EndOnce = false;
      SetState(END);
      StartCoroutine(endPanelFunc());
    }

    // While GameEndCond is set, holding space, clicking, or any touch not in the Ended or Canceled
    // phase reloads "scene".
    if(GameEndCond) {
      if(Input.GetKey(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
        Application.LoadLevel("scene");
      } 
      else {
        foreach (Touch touch in Input.touches) {
          if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
            Application.LoadLevel("scene");
          }
        }
      }
      
    }
  }

  public GameObject DistanceEndPanel;
  public GameObject PickUpsEndPanel;
  public GameObject BKEnd;
  public GameObject Darklayer;

  public UILabel WhiteEndValue;
  public UILabel BrownEndValue;
  public UISlider DistanceSlider;
  public UILabel minMeter;
  public UILabel maxMeter;

  bool EndOnce = true;
  /*游戏是否停止，等像开启*/
  bool GameEndCond;
  int packagePickUpWhite;
  int packagePickUpBrown;

  /// <summary>
  /// Distance band shown on the end screen, 10000 m wide and starting at 0–10000.
  /// </summary>
  float minValue;
  float maxValue = 10000;
  /// <summary>
  /// If the distance passed maxValue, the band moves to the containing multiple of 10000 and 5
  /// packages of each colour are awarded. With a distance of 23500, i is 2, so the band becomes
  /// 20000–30000 and both package counts gain 5. At 10000 or less, nothing changes.
  /// </summary>
  public void checkDistance() {
    if(GameState.GetInstance().Distance > maxValue) {
      int i;
      i = (int)(GameState.GetInstance().Distance/10000);
      minValue = i*10000;
      maxValue = minValue + 10000;
      packagePickUpWhite += 5;
      packagePickUpBrown += 5;
      GameState.GetInstance().BasePickUpWhite += 5;
      GameState.GetInstance().BasePickUpBrown += 5;
    }

  }


  /*游戏结束时显示的状态，永久存储*/
  public IEnumerator endPanelFunc() {
    // Waits 1.4 s after death before showing results.
    yield return new WaitForSeconds(1.4f);

    checkDistance();

    WhiteEndValue.text = packagePickUpWhite+"";
    BrownEndValue.text = packagePickUpBrown+"";
    minMeter.text = minValue+"m";
    maxMeter.text = maxValue+"m";
    Darklayer.active = true;
    BKEnd.active = true;
    DistanceEndPanel.active = false;
    PickUpsEndPanel.active = true;

    yield return new WaitForSeconds(2);
    // Shows the position inside the band: 23500 in 20000–30000 gives 0.35.
    DistanceSlider.sliderValue = (GameState.GetInstance().Distance - minValue)/(maxValue - minValue);
      
    DistanceEndPanel.active = true;
    PickUpsEndPanel.active = false;
    yield return new WaitForSeconds(2);

    // The second pickups view shows GameState's BasePickUp totals rather than this run's packages,
    // and those totals are then saved.
    WhiteEndValue.text = GameState.GetInstance().BasePickUpWhite+"";
    BrownEndValue.text = GameState.GetInstance().BasePickUpBrown+"";
    DistanceEndPanel.active = false;
    PickUpsEndPanel.active = true;

    GameState.GetInstance().savePickUps();

    yield return new WaitForSeconds(2);
    DistanceEndPanel.active = false;
    PickUpsEndPanel.active = false;

    restartPanel.active = true;
  } 
 

  
  /// <summary>
  /// Destroys the panel created for the previous state before applying the new one. PAUSE dims the
  /// screen, adds the pause panel under the anchor, freezes time and flags GameState as paused; END
  /// adds the end panel.
  /// </summary>
  public void SetState(int newState) {
    if(currentPanel)
      DestroyObject(currentPanel);

    switch(newState) {
      case INTRO:
        SetActiveChildren(pauseBtn, false);
        break;
      
      case PLAYING:
        SetActiveChildren(pauseBtn, true);
        (pauseBtn.GetComponent(typeof(UIButtonOffset )) as UIButtonOffset ).gotoUp();
        break;
      
      case PAUSE:
        SetActiveChildren(pauseBtn, false);
        Darklayer.active = true;
        currentPanel = NGUITools.AddChild(anchor, pausePanel); 

        // The scale must be read before it is set to 0; otherwise GameUnpause would restore 0 and
        // the game would stay frozen.
        tempTimeScale = Time.timeScale;
        Time.timeScale = 0;

        GameState.GetInstance().isPaused = true;
        GameState.GetInstance().state = GameState.State.PAUSE;
        break;
 
      case END:
        currentPanel = NGUITools.AddChild(anchor, endPanel); 
        break;
      
      default:
        break;
    }
    state = newState;
  }

  /// <summary>
  /// Besides toggling the children, records whether pausing is allowed.
  /// </summary>
  public void SetActiveChildren(GameObject obj, bool state) {
    pauseEnabled = state;
    NGUITools.SetActiveChildren(obj, state);
  }

  /// <summary>
  /// Acts only while playing with the pause button shown, so extra Escape presses while paused are
  /// ignored; it mutes the music before switching to PAUSE.
  /// </summary>
  public void GamePause() { //start from pause button signal
    if(state == PLAYING && pauseEnabled) {
      NotificationCenter.DefaultCenter().PostNotification(this, "muteGameMusic");
      GameState.GetInstance().pauseGame = true;

      SetState(PAUSE);
    }
  }

  public GameObject tutorialLayer;
  /// <summary>
  /// Sets the time scale to 1 rather than the saved value, and hides the tutorial layer.
  /// </summary>
  public void GameResume() { //Resume from continue button signal
    Time.timeScale = 1;
    tutorialLayer.active = false;
  }

  public GameObject PauseTutorial;
  /*show tutorial video*/
  public void pauseTutorial() {
    PauseTutorial.active = true;
  }

  public void ResumeTutorial() {
    Time.timeScale = 1;
    PauseTutorial.active = false;
  }

  public void GameEnd() {
    SetState(END);
  }

  //destory fade out object
  public IEnumerator FadeOutFinish() {
    yield return null;
    Destroy(fadeOut);
  }

  /// <summary>
  /// Resets the time scale to 1 so that the main menu does not load frozen after a pause.
  /// </summary>
  public void gotoMainMenu() {
    GameState.GetInstance().state = GameState.State.MAINMENU;
    Time.timeScale = 1;
    Application.LoadLevel("MainMenu");
  }

  /*Resume of pausing*/
  public void GameUnpause() { 
    GameState.GetInstance().isPaused = false;
    Debug.Log("game un pause");
    Darklayer.active = false;

    GameState.GetInstance().pauseGame = false;
    Time.timeScale = tempTimeScale;
    Destroy(currentPanel);
    NotificationCenter.DefaultCenter().PostNotification(this, "unMuteGameMusic");
    SetState(PLAYING);
    GameState.GetInstance().state = GameState.State.Startgame;
  }

  /// <summary>
  /// Resets the time scale before reloading so that a paused game does not restart frozen.
  /// </summary>
  public void GameRestart() {
    Time.timeScale = 1;
    Application.LoadLevel("scene");
  }
}
