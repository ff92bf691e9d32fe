/*
 * Plays the opening splash sequence, then loads the MainMenu scene. SetState records a start time
 * or starts the visual change for each SplashScreenState. Update advances the timed states by
 * dividing elapsed time by each duration: a fade from black, a pause, a wait on the splash, then a
 * short end delay. Leaving splashAppear and the splash fade-out depends on the setSplashState and
 * setEndState callbacks.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class SplashScreenNGUI : MonoBehaviour
{
	private Camera myCamera;
	public GameObject SplashScreen;
	private TweenAlpha SplashAlpha;
	/// <summary>
	/// A value of -1 marks a timestamp not in use; each is reset to -1 when its timed state ends.
	/// </summary>
	private float fadeFromBlack_Time = -1;
	private float white_Time = -1;
	private float splash_Time = -1;
	private float end_Time = -1;
	private float appear_Disclaimer = -1;
	private float wait_Disclaimer = -1;
	private float end_Disclaimer = -1;
	
	
	
	private float FADE_FROM_BLACK_TIME = 0.5f;
	private float WHITE_TIME = 0.5f;
	private float SPLASH_TIME = 2f;
	private float END_TIME = 0.3f;
	
	private Color blueColor = new Color( 0f/255f,57f/255f,135f/255f,1f);
	
	
	public TweenAlpha title;
	public TweenAlpha content;
	
	public SplashScreenState splashState;
	
	public void Start(){
		myCamera = Camera.main;

		SplashAlpha = SplashScreen.GetComponent<TweenAlpha>();
		
		SetState(SplashScreenState.startSplash);
		
		// Keeps the device screen on while the splash plays.
		iPhoneSettings.screenCanDarken = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	public void SetState(SplashScreenState state){
		splashState =state;
		if(state == SplashScreenState.startSplash)
			fadeFromBlack_Time = Time.time;
		else if(state == SplashScreenState.white){
			white_Time = Time.time;
			myCamera.backgroundColor = blueColor;
		}
		else if(state == SplashScreenState.splashAppear)
			SplashScreen.active = true;
		else if(state == SplashScreenState.SplashWait)
			splash_Time = Time.time;
		else if(state == SplashScreenState.SplashDisappear)
		{
			SplashAlpha.from = 1;
			// Fades the splash to alpha 0 over one second. When the fade ends, the tween calls
			// setEndState on this object.
			TweenAlpha.Begin(SplashScreen,1,0);
			SplashAlpha.eventReceiver = this.gameObject;
            SplashAlpha.callWhenFinished = "setEndState";
		}
		else if(state == SplashScreenState.EndSplash)
			end_Time = Time.time;
		else if(state == SplashScreenState.SplashDisclaimer){
			title.gameObject.active =true;
			content.gameObject.active =true;
		}
	}
	
	public void Update () {
	
		float t;
		float ft;
		
		if(splashState == SplashScreenState.startSplash){
			// ft is the fraction of the fade done: 0.25 s into the 0.5 s fade gives 0.5, a colour
			// halfway from black to blueColor.
			t = Time.time-fadeFromBlack_Time;
			ft = t / FADE_FROM_BLACK_TIME;
			
			if (ft < 1){
				myCamera.backgroundColor = Color.Lerp(Color.black,blueColor, ft);
			}else	
			{			
				fadeFromBlack_Time = -1;
				SetState(SplashScreenState.white);
			}
		}else if(splashState == SplashScreenState.white){
			t = Time.time - white_Time;
			ft = t / WHITE_TIME;
            if (ft >= 1) {
                white_Time = -1;
                SetState(SplashScreenState.splashAppear);
            } 
		}else if(splashState == SplashScreenState.SplashWait){
			t = Time.time - splash_Time;		 
			ft = t / SPLASH_TIME;
            if (ft >= 1) {
                splash_Time = -1;
                SetState(SplashScreenState.SplashDisappear);
            }
		}else if(splashState == SplashScreenState.EndSplash){
			t = Time.time - end_Time;		 
			ft = t / END_TIME;
            if (ft >= 1) {
                end_Time = -1;
				Application.LoadLevel("MainMenu");
            }
		}
}
	
	/// <summary>
	/// Separate disclaimer path: after 3 seconds it fades out title and content, and the end of the
	/// title's fade calls gotoMainMenu.
	/// </summary>
	public IEnumerator loadMainMenu(){
		Debug.Log("load main menu");
		yield return new WaitForSeconds(3);
		title.from =1;
		TweenAlpha.Begin(title.gameObject,1,0);
		title.eventReceiver = this.gameObject;
     	title.callWhenFinished = "gotoMainMenu";
		content.from =1;
		TweenAlpha.Begin(content.gameObject,1,0);
	}
	
	
	public void gotoMainMenu(){
		Application.LoadLevel("MainMenu");
	}
	
	public void setSplashState(){
		SetState(SplashScreenState.SplashWait);
	}
	
	public void setEndState(){
		 SetState(SplashScreenState.EndSplash);
	}	
}
