/*
 * Flies the player plane in a 2D side-scroller: it reads space, mouse and touch input, turns held
 * touches into an engine throttle, and reacts to trigger colliders by their tag. Most shared state
 * lives on the GameState singleton: the state machine (LogoMenu, Startgame, DeathCooldown, Hide,
 * WaitInput), Power, GameSpeed, Distance and the magnet, hide and 2x timers. Update handles input,
 * timers and state changes, while FixedUpdate turns engineAcceleration into Rigidbody2D vertical
 * speed and adds to GameSpeed. Trigger callbacks either change speed and score or call DeadFunc.
 * When reliveCond or condTutorial is set, DeadFunc and the Flower hit start a coroutine that
 * returns the plane to relivePos in WaitInput after 2.2 seconds instead of ending the run.
 */
using UnityEngine;
using System.Collections;

public class PlaneMovement : MonoBehaviour {

	private Vector3 velocity = Vector3.zero;
	public float flapSpeed = 100f;
	public float forwardSpeed = 0.41f;
	/// <summary>
	/// Vertical speed given on a launch or relive tap; it is copied from ForcingUp, which is 3 at
	/// start and becomes 1 once launchTime has run out.
	/// </summary>
	private float ForceUp=3;
	public GameObject gui;
	private bool didFlap;
	private Animator animator;
	/// <summary>
	/// While true, FixedUpdate skips engine physics. Update clears it when launchTime drops below
	/// zero, and a Bouncer hit or a death sets it again.
	/// </summary>
	private bool firstTime=true;
	public bool dead=false;
	private float deathCooldown;
	/// <summary>
	/// ENGINE_POWER caps engineAcceleration at 10, and ENGINE_FRICTION is the rate in units per
	/// second at which it falls after release.
	/// </summary>
	private const float ENGINE_MAX_ACC = 10f;
	private const float ENGINE_POWER = 10f;
	private const float ENGINE_FRICTION = 50f;
	private const float MAX_STIRING_SPEED = 3f;
	/// <summary>
	/// Upward limit for vertical speed; the downward limit is this value divided by REDUCE_GRAVITY.
	/// </summary>
	private const float MAX_VERTICAL_SPEED = 2f;
	private const float MIN_HORIZONTAL_SPEED = 0f;
	/// <summary>
	/// Cap on hspeed, which is added to GameState.GameSpeed on every physics step.
	/// </summary>
	private const float MAX_HORIZONTAL_SPEED = 0.04f;
	private float startTime=0.3f;
	public bool godMode = false;
	private static PlaneMovement instance;
	private Quaternion tempRotation;
	private bool HideCond;
	/// <summary>
	/// Gates all input-driven flight in Update and lets DeadFunc act. A death or a Flower hit
	/// clears it, and the reset coroutines set it again.
	/// </summary>
	private bool PausePlane = true;
	public GameObject[] Helix;
	public GameObject fire;
	private float ForcingUp = 3f;
	public GameObject planeEffect;
	public GameObject whitePickUp;
	public GameObject brownPickUp;
	public Collider2D Collide;
	/// <summary>
	/// Fixed world position where the plane is held during WaitInput and placed after a reset.
	/// </summary>
	private Vector3 relivePos;
	public GameObject Heart;
	public Transform Up;
	public Transform Down;



	//offset position
	private Vector3 TempTarget;
	private Vector3 OffsetTarget;
	/// <summary>
	/// Counts down only while the state is Startgame. Once it is below zero, touches are enabled
	/// and FixedUpdate starts applying the engine, so launch is uncontrolled for the first 1.5
	/// seconds.
	/// </summary>
	private float launchTime=1.5f;
	public Material Blink;
	public Material Normal;
	public GameObject tutorialLayer;
	private bool stopTutorial;
	private bool EnableTouch;
	private float yPos;
	private Rigidbody2D myRigidBody2D;
	private Transform myTransform;
	/// <summary>
	/// Target scale while the throttle is held; newScaleSmall is the target on release, and both
	/// are approached with Lerp each frame.
	/// </summary>
	private Vector3 newScaleBig;
	private Vector3 ScaleBig1;
	private Vector3 ScaleBig2;
	private Vector3 newScaleSmall;
	public Transform Plane;
	public Transform HelixPlane;
	private bool PushPlane;
	public GameObject _magnetEffect;
	public GameObject _hideEffect;
	public GameObject _2xEffect;
	public GameObject _powerEffect;
	private bool fizePlane;

	/// <summary>
	/// Throttle value kept between -0.1 and ENGINE_POWER. It is reset to 0 whenever input switches
	/// between held and released, so climbing or sinking starts without first unwinding the
	/// opposite value.
	/// </summary>
	private float engineAcceleration;
	private float hspeed;
	/// <summary>
	/// Divisor for the downward speed limit, rewritten on every physics step from the plane's
	/// height.
	/// </summary>
	private float REDUCE_GRAVITY=0.1f;
	public Material TransparentMaterial;
	private Material OriginalMaterial;
	public bool FadingElement;

	/// <summary>
	/// Finds the scene's PlaneMovement on first use and caches it. If none exists, it logs an error
	/// and returns null.
	/// </summary>
	public static PlaneMovement GetInstance(){
		if(!instance){
			instance = FindObjectOfType(typeof(PlaneMovement)) as PlaneMovement;
			if (!instance)
				Debug.LogError("There needs to be one active MyClass script on a GameObject in your scene.");
		}	
		return instance;
	}	
	void Start()
	{
		ForcingUp = 3f;
		ForceUp = ForcingUp;
		myRigidBody2D = rigidbody2D;
		myTransform=transform;
		animator = transform.GetComponentInChildren<Animator>();
		TempTarget=new Vector3(5.60f,1.26f,9.78f);
		newScaleBig=new Vector3(1.7f,1.7f,1.7f);
		newScaleSmall=new Vector3(1f,1f,1f);
		ScaleBig1=new Vector3(1.7f,1.7f,1.7f);
		ScaleBig2=new Vector3(1.2f,1.2f,1.2f);
		if(animator == null)
		{
			Debug.LogError("Didn't find animator!");
		}
		relivePos = new Vector3(-0.6554792f, 0.6898073f, 9.760378f);
		// Keeps the starting material so leaving a cloud or a reset can undo the transparent cloud
		// material.
		OriginalMaterial = Plane.renderer.material;

		// A relive flag still set from an earlier run is cleared at start, so the first crash
		// takes the normal death path.
		if(GameState.GetInstance().reliveCond==true){
			GameState.GetInstance().reliveCond=false;
		}
	}

	void FixedUpdate () 
	{
		// The plane's own physics stays idle on the logo menu; launch input in Update starts it.
		if (GameState.GetInstance().state != GameState.State.LogoMenu) {
		
			Vector2 velocity = myRigidBody2D.velocity;
			if (firstTime) {
			} else {
				ForceUp = ForcingUp;
				// Below y = 0 the downward limit becomes 2 / |4y|. At y = -0.5 it is -1, and at y
				// = -1 it is -0.5, so the fall slows the lower the plane gets. At y = -0.1 the
				// divisor is 0.4 and the limit widens to -5.
				if (transform.position.y < 0f) {
					REDUCE_GRAVITY = Mathf.Abs (4f * transform.position.y);
				
				} else {
					REDUCE_GRAVITY = 1f;
				}
				// Full throttle (10) adds 10/10*3 = 3 per step, which the clamp cuts back to 2. At
				// the released floor of -0.1 the change is -0.03 per step.
				velocity.y = Mathf.Clamp (velocity.y +  ((engineAcceleration / ENGINE_POWER) * 3), -MAX_VERTICAL_SPEED / REDUCE_GRAVITY, MAX_VERTICAL_SPEED);	
					hspeed = Mathf.Clamp (hspeed + engineAcceleration, 0, MAX_HORIZONTAL_SPEED);
				GameState.GetInstance ().GameSpeed += hspeed;
				}
			myRigidBody2D.velocity = velocity;

			// Climbing raises OffsetTarget.y by 0.2 per step until it reaches 1.9 or more, giving
			// a nose-up tilt of about 20 degrees. Falling lowers it by 0.11 per step down to about
			// -0.8, or about -8 degrees, and the rotation only changes while that value is still
			// dropping.
			if (myRigidBody2D.velocity.y > 0f) {
				if (OffsetTarget.y < 1.9) {
					OffsetTarget.y += 0.2f;
				}
				myTransform.rotation = Quaternion.Euler (0f, 0f, OffsetTarget.y * 10);
			}
			else
			{
				if(OffsetTarget.y > -0.8f)
				{
					OffsetTarget.y -= 0.11f;
					myTransform.rotation=Quaternion.Euler(0f,0f,OffsetTarget.y*10);	
				}
			}
		}
	}
	void Update () {
		TempTarget.y=myRigidBody2D.velocity.y;
		if (GameState.GetInstance().state == GameState.State.Startgame)
		{
			launchTime-=Time.deltaTime;
		}
		// After the countdown ends, this runs every frame, so ForceUp stays at 1 for later relive
		// taps.
		if(launchTime<0f)
		{
			EnableTouch=true;
			firstTime=false;
			ForcingUp=1f;
			ForceUp=ForcingUp;
		}
		if (PausePlane == true) {
				if (GameState.GetInstance().state == GameState.State.LogoMenu) {
						// On the menu, gravity is off so the plane hovers until the first input.
						myRigidBody2D.gravityScale = 0f;
						// Launch: the state moves to Startgame, gravity turns on at 0.3, and the
						// plane gets an upward speed of 3, because firstTime is still true.
						if (Input.GetKey (KeyCode.Space) || Input.GetMouseButtonDown(0)) {
							Debug.Log("input 1");
								didFlap = true;
								flapSpeed = 1000f;
								ForceUp = ForcingUp;
								NotificationCenter.DefaultCenter().PostNotification(this, "PlayerLaunchSound");
								GameState.GetInstance ().state = GameState.State.Startgame;
								myRigidBody2D.gravityScale = 0.3f;				
								planeEffect.SetActive(true);
								ForceUp=ForcingUp;
								Vector2 velocity = myRigidBody2D.velocity;
								if (firstTime) {
										ForceUp = 3f;
								}
	
								velocity.y = ForceUp;
								myRigidBody2D.velocity = velocity;
						} else {
								didFlap = false;
						}
		
						// Any touch that has not ended does the same launch as a click or the
						// space key.
						foreach (Touch touch in Input.touches) {
								if (touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended) {
										planeEffect.SetActive(true);
										ForceUp=ForcingUp;
										didFlap = true;
										GameState.GetInstance().state = GameState.State.Startgame;
										NotificationCenter.DefaultCenter().PostNotification(this, "PlayerLaunchSound");
										myRigidBody2D.gravityScale = 0.3f;
										Vector2 velocity = myRigidBody2D.velocity;
										if (firstTime) {
												ForceUp = 3f;
										}
										velocity.y = ForceUp;
										myRigidBody2D.velocity = velocity;

								} else {
										didFlap = false;
								}
						}
				
				} else if (GameState.GetInstance().state == GameState.State.Startgame) { 				// state=startgame

					myRigidBody2D.gravityScale = 0.3f;
					
					// Keeps the plane below a fixed ceiling of 3.85 in world height.
					if (myTransform.position.y > 3.850f) { 
						Vector3 temp = myTransform.position;
						temp.y = 3.85f;
						myTransform.position = temp;
					}
				
						// The throttle only builds while a finger is down, touch has been enabled
						// by the launch countdown, and Power is above zero.
						if (Input.touches.Length > 0 && EnableTouch == true && GameState.GetInstance().Power>0) {

								foreach (Touch touch in Input.touches) {
										if (touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended && GameState.GetInstance().Power>0 && EnableTouch == true) {
						if(GameState.GetInstance().Power<=0f)
						{
							EnableTouch=false;
							break;
							
						}
												didFlap=true;
												// Power drains at PowerDecrease per second of
												// holding. For example, a rate of 10 empties 100
												// Power in 10 seconds.
												GameState.GetInstance().Power-=GameState.GetInstance().PowerDecrease * Time.deltaTime;
												Plane.localScale=Vector3.Lerp(Plane.localScale,newScaleBig,Time.deltaTime);
												

										// A negative throttle left from release jumps to 0. It
										// then rises 10 per second up to 10, so it reaches full
										// throttle after one second of holding.
										if(engineAcceleration<0f)
										{
											engineAcceleration=0f;
										}
										engineAcceleration += ENGINE_POWER * Time.deltaTime;
										engineAcceleration = Mathf.Min (engineAcceleration, ENGINE_POWER);
										// Once a tutorial stop has finished its real-time pause,
										// the next throttle touch closes the overlay and restores
										// normal time.
										if (stopTutorial==false)
												{
													tutorialLayer.SetActive(false);
													Time.timeScale=1;
													FadingElement=false;

												}
										// One held finger is enough; more fingers do not drain faster.
										break;
						
								
								} else {
										didFlap = false;
								
								}
				}
		}
		
		
						else{

			// On release, a positive throttle is zeroed and then drops at 50 per second to the
			// -0.1 floor. At 60 fps one frame subtracts about 0.83, so it sits at the floor after
			// a single frame.
			if(engineAcceleration>0f)
			{
				engineAcceleration=0f;
			}
			
			engineAcceleration -= ENGINE_FRICTION * Time.deltaTime;
			engineAcceleration = Mathf.Max (engineAcceleration, -0.1f);
			
			Plane.localScale=Vector3.Lerp(Plane.localScale,newScaleSmall,Time.deltaTime);
		}
		// Power-up timers only count down during Startgame.
		checkPowerUp();

		
		// Every resetDistanceTime seconds of play, the run distance grows by 10.
		GameState.GetInstance().DistanceTime-=Time.deltaTime;
		if(GameState.GetInstance().DistanceTime<=0)
		{
			GameState.GetInstance().DistanceTime=GameState.GetInstance().resetDistanceTime;
			GameState.GetInstance().Distance+=10;
		}

				}
		}
		if (GameState.GetInstance().state == GameState.State.DeathCooldown) {
				// In the tutorial, a death skips the game-over flow: the plane's children and
				// collider come back and the plane waits for input.
				if (GameState.GetInstance ().condTutorial == true) {
						GameState.GetInstance ().state = GameState.State.WaitInput;
						transform.GetChild(0).gameObject.SetActive (true);
						transform.GetChild(1).gameObject.SetActive (true);
						transform.GetChild(2).gameObject.SetActive (true);
			Collide.enabled=true;
				}
				
		} else if (GameState.GetInstance ().state == GameState.State.WaitInput) {									//State.waitinput
				// The plane is pinned at relivePos every frame until a tap resumes play with an
				// upward speed of ForceUp.
				transform.position = relivePos;
				if (Input.GetKey (KeyCode.Space) || Input.GetMouseButtonDown(0)) {
					GameState.GetInstance ().state = GameState.State.Startgame;
						animator.SetTrigger ("DoFlap");
						Vector2 velocity = myRigidBody2D.velocity;			
						velocity.y = ForceUp;
						myRigidBody2D.velocity = velocity;
				} else {
						foreach (Touch touch in Input.touches) {
								if (touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended) {
										GameState.GetInstance ().state = GameState.State.Startgame;					//State.startgame
										animator.SetTrigger ("DoFlap");
										
						GameState.GetInstance().state = GameState.State.Startgame;
										Vector2 velocity = myRigidBody2D.velocity;			
										velocity.y = ForceUp;
										myRigidBody2D.velocity = velocity;

								}
						}

				}
		}
		// Runs in every state. While delayFan is set, GameSpeed climbs 1 per second toward 0.64.
		// When a push is pending or the speed is above 0.64, it falls 3 per second, so it settles
		// near 0.64.
		if (delayFan == true && GameState.GetInstance().GameSpeed < 0.64f) {
			
			GameState.GetInstance().GameSpeed += Time.deltaTime;
		} else if (PushPlane == true || GameState.GetInstance().GameSpeed > 0.64f) {
				GameState.GetInstance().GameSpeed -= 3f*Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Hides the first two child objects and turns off the collider after a Flower hit that ends
	/// the run.
	/// </summary>
	void DisablePlane()
	{
		transform.GetChild (0).gameObject.SetActive(false);
		transform.GetChild (1).gameObject.SetActive(false);
		Collide.enabled=false;
	}

	/// <summary>
	/// Cleared while inside a Delay or UpForce zone and set again on exit, which stops GameSpeed
	/// from recovering in Update while the plane is held back.
	/// </summary>
	private bool delayFan=true;


	#region Hide
	
	/// <summary>
	/// Alternates the Hide and DoFlap animator triggers three times at 0.2 second steps and ends on
	/// DoFlap.
	/// </summary>
	IEnumerator  BlinkHide()
	{
			yield return new WaitForSeconds(0.2f);
			animator.SetTrigger ("Hide");	
			yield return new WaitForSeconds(0.2f);
			animator.SetTrigger ("DoFlap");
			
			yield return new WaitForSeconds(0.2f);
			animator.SetTrigger ("Hide");	
			yield return new WaitForSeconds(0.2f);
			animator.SetTrigger ("DoFlap");
			
			yield return new WaitForSeconds(0.2f);
			animator.SetTrigger ("Hide");	
			yield return new WaitForSeconds(0.2f);
			animator.SetTrigger ("DoFlap");
	}
	#endregion
	

	

	void checkPowerUp()
 	{

		//powerup ability timer
		if(GameState.GetInstance().CurrentMagnetTime>0)
		{
			GameState.GetInstance().CurrentMagnetTime-=Time.deltaTime;			
		}
		else{
			// When the magnet time runs out, isTrawActive is cleared on every frame until a new
			// magnet sets the timer again.
			GameState.GetInstance().isTrawActive=false;
		} 

		//blink timer
		if(GameState.GetInstance().CurrentHideTime>0)
		{
			GameState.GetInstance().CurrentHideTime-=Time.deltaTime;
			// With more than 2 seconds left, the plane stays on Hide. In the last 2 seconds,
			// triggers alternate in 0.2 second bands to blink: 1.9 gives DoFlap and 1.7 gives
			// Hide. Values in the gaps, such as 1.5 or 0.9, match no branch, so the last trigger
			// stays in effect.
			if(GameState.GetInstance().CurrentHideTime<2f)
			{
		
				if(GameState.GetInstance().CurrentHideTime>1.8f){
					animator.SetTrigger ("DoFlap");
				}else if (GameState.GetInstance().CurrentHideTime>1.6f){
					animator.SetTrigger ("Hide");
				}else if (GameState.GetInstance().CurrentHideTime<1.4f && GameState.GetInstance().CurrentHideTime>1.2f){
					
					animator.SetTrigger ("DoFlap");
				}else if (GameState.GetInstance().CurrentHideTime<1.2f && GameState.GetInstance().CurrentHideTime>1f){
					
					animator.SetTrigger ("Hide");
				}else if (GameState.GetInstance().CurrentHideTime<0.8f && GameState.GetInstance().CurrentHideTime>0.6f){
					
					animator.SetTrigger ("DoFlap");
				}else if (GameState.GetInstance().CurrentHideTime<0.6f && GameState.GetInstance().CurrentHideTime>0.4f){
					
					animator.SetTrigger ("Hide");
				}else if (GameState.GetInstance().CurrentHideTime<0.4f && GameState.GetInstance().CurrentHideTime>0.2f){
					
					animator.SetTrigger ("DoFlap");
				}else if (GameState.GetInstance().CurrentHideTime<0.2f){
					
					animator.SetTrigger ("Hide");
				}
				
			}else{
				animator.SetTrigger ("Hide");
			}
			
			
		}
		else
		{
			// With no hide time left, obstacles hit the plane again. This branch runs every frame,
			// resetting the animator and the Helix objects 0 and 1.
			HideCond=false;
			if (GameState.GetInstance().state != GameState.State.WaitInput) {
			animator.SetTrigger ("DoFlap");
			}
			else
			{
				animator.SetTrigger("Death");
			}
			Helix[0].SetActive(true);
			Helix[1].SetActive(false);
		}
		

		//2x ability
		if(GameState.GetInstance().CurrentTwoXTime>0)
		{
			GameState.GetInstance().CurrentTwoXTime-=Time.deltaTime;			
		}
		else{
			// TwoX is the multiplier for pickup scores, 2 while active and 1 otherwise.
			GameState.GetInstance().TwoX=1;
		} 

	}

	void MyMagnet()
	{
		GameState.GetInstance().isTrawActive=true;
		GameState.GetInstance().CurrentMagnetTime=GameState.GetInstance().MagnetTime;
	
	}
	/// <summary>
	/// HideCond makes Delay, UpForce, Obstacle, Ballon and Flower triggers, and the Delay, UpForce
	/// and Push exit kicks, pass without effect. Floor hits still kill.
	/// </summary>
	void MyHide()
	{
		HideCond=true;
		Helix[0].SetActive(false);
		Helix[1].SetActive(true);
		animator.SetTrigger ("Hide");
		GameState.GetInstance().CurrentHideTime=GameState.GetInstance().HideTime;
	}

	void MyTwoX()
	{
		
		GameState.GetInstance().TwoX=2;
		GameState.GetInstance().CurrentTwoXTime=GameState.GetInstance().TwoXTime;
	}


	 /// <summary>
	 /// Spawns five white pickups at the balloon's spot, 0.02 seconds apart, each one told at once
	 /// that it was taken. The score for them is added separately in OnTriggerEnter2D.
	 /// </summary>
	 IEnumerator createWhites(Vector3 pos)
	{
		int i=0;
		while (i <5) {
			NotificationCenter.DefaultCenter().PostNotification(this, "PickupSound");
			GameObject newwhite=Instantiate(whitePickUp,pos,Quaternion.identity) as GameObject;
			newwhite.SendMessage("PickUpTakenWhite");
			yield return new WaitForSeconds(0.02f);
			i++;
		}
		
	}
	IEnumerator createBrowns(Vector3 pos)
	{
		int i=0;
		while (i <5) {
			NotificationCenter.DefaultCenter().PostNotification(this, "PickupSound");
			GameObject newBrown=Instantiate(brownPickUp,pos,Quaternion.identity) as GameObject;
			newBrown.SendMessage("PickUpTakenBrown");
			yield return new WaitForSeconds(0.02f);
			i++;
		}
	}

	IEnumerator stopGame()
	{
		tutorialLayer.SetActive(true);
		Time.timeScale=0.0000001f;
		// WaitForSeconds uses scaled time, so 30 times 1e-7 scaled seconds at a time scale of 1e-7
		// lasts about 30 real seconds.
		yield return new WaitForSeconds(30 * Time.timeScale);
		Time.timeScale=1;
	}
	#region stop/resume
	/// <summary>
	/// Slows time almost to a stop, then waits on real time, so the pause lasts resumetime real
	/// seconds whatever the time scale is.
	/// </summary>
	IEnumerator ResumeAfterSeconds (float resumetime) {
	
		Time.timeScale=0.0001f;
		float pauseEndTime = Time.realtimeSinceStartup + resumetime;
		while (Time.realtimeSinceStartup < pauseEndTime)
		{
			yield return null;                  
		}
		// Clearing stopTutorial lets the next throttle touch close the overlay. If Power is
		// already empty, the overlay closes here instead, since no throttle touch could do it.
		stopTutorial=false;
		if(GameState.GetInstance().Power<=0f)
		{
			tutorialLayer.SetActive(false);
			Time.timeScale=1;
			
		}
		
	}
	#endregion

	#region collisions

	void OnTriggerExit2D(Collider2D collider)
	{

		// Leaving an UpForce, Delay or Push zone gives a fixed upward speed of 1.2. Delay exit
		// also takes 0.036 from GameSpeed, and Push exit adds 0.036 and sets PushPlane so Update
		// pulls the speed back down.
		if(collider.tag=="UpForce" && HideCond==false)
		{
			Vector2 velocity = myRigidBody2D.velocity;
			velocity.y = 1.2f;
			myRigidBody2D.velocity = velocity;
			delayFan=true;
		}
		if(collider.tag=="Delay" && HideCond==false)
		{
			Vector2 velocity = myRigidBody2D.velocity;
			
			velocity.y = 1.2f;
			myRigidBody2D.velocity = velocity;
			delayFan=true;
			GameState.GetInstance().GameSpeed -= 0.036f;
		
		}
		if(collider.tag=="Push" && HideCond==false)
		{
			Vector2 velocity = myRigidBody2D.velocity;
			velocity.y = 1.2f;
			myRigidBody2D.velocity = velocity;
			PushPlane=true;
			GameState.GetInstance().GameSpeed += 0.036f;
		}
		if(collider.gameObject.tag=="Cloud")
		{
			Plane.renderer.material=OriginalMaterial;
		}
	}

	/// <summary>
	/// Called on each physics step while overlapping, so the per-call amounts below add up with the
	/// time spent inside a zone.
	/// </summary>
	void OnTriggerStay2D (Collider2D collider)
	{

		if (collider.gameObject.tag != "Untagged") {		
			// Inside a Delay zone, the plane is held at a vertical speed of 0.2 and loses 0.0066
			// GameSpeed per step, and the world speed is set to zero.
			if(collider.gameObject.tag=="Delay" && HideCond==false)
		{
			Vector2 velocity = myRigidBody2D.velocity;
			velocity.y = 0.2f;
			myRigidBody2D.velocity = velocity;
			delayFan=false;				
			GameState.GetInstance().GameSpeed -= 0.0066f;
			GameState.GetInstance().GameSpeedWorld = 0f;
		}
		if(collider.gameObject.tag=="UpForce" && HideCond==false)
		{
			Vector2 velocity = myRigidBody2D.velocity;
			velocity.y = 0.5f;
			myRigidBody2D.velocity = velocity;
			delayFan=false;
			if(GameState.GetInstance ().GameSpeed>0.01){
				GameState.GetInstance().GameSpeed-=0.00642f;
			}
		}
		// Push zones ignore HideCond: while inside, PushPlane stays cleared and GameSpeed gains
		// 0.016 per step.
		if(collider.gameObject.tag=="Push")
		{
			PushPlane=false;
			Vector2 velocity = myRigidBody2D.velocity;
			velocity.y = 0.2f;
			myRigidBody2D.velocity = velocity;
						
			GameState.GetInstance().GameSpeed += 0.016f;
		}
		
		}
		else{
			
		}
	}

	void OnTriggerEnter2D(Collider2D collider) {
		// In god mode every trigger is ignored, including pickups and power-ups.
		if(godMode)
		{
			return;
		}	
		if(collider.gameObject.tag=="Delay" && HideCond==false)
		{
			
			Vector2 velocity = myRigidBody2D.velocity;
			velocity.y = 0.5f;
			myRigidBody2D.velocity = velocity;
			
		}
		if(collider.gameObject.tag=="Cloud")
		{
			Plane.renderer.material=TransparentMaterial;
		}
		

		if(collider.gameObject.tag=="UpForce" && HideCond==false)
		{
			Vector2 velocity = myRigidBody2D.velocity;
			myRigidBody2D.velocity = velocity;
			delayFan=false;
			if(GameState.GetInstance ().GameSpeed>0.1){
				GameState.GetInstance().GameSpeed-=0.021f;
			}
		}
		// Floor kills whatever HideCond is; Obstacle and Ballon only kill when the plane is not
		// hidden. Because these form one else-if chain with Stop, only one of them acts per
		// contact.
		if (collider.gameObject.tag == "Floor") 
		{
				DeadFunc();
		}
		else if(collider.gameObject.tag=="Obstacle" && HideCond==false)
		{
				DeadFunc();			
				}

				else if (collider.gameObject.tag == "Ballon" && HideCond == false) {
						DeadFunc();
						Destroy (collider.transform.parent.gameObject);

				} else if (collider.gameObject.tag == "Stop") {
				FadingElement=true;
						tutorialLayer.SetActive (true);
						// The coroutine runs to its first yield right away, so the time scale of 0
						// set here becomes 0.0001 within this same call.
						Time.timeScale = 0;
						stopTutorial = true;
						StartCoroutine (ResumeAfterSeconds (0.5f));
				}

		if (collider.gameObject.tag == "StopWelcome") {
			FadingElement=true;
			tutorialLayer.SetActive (true);
			Time.timeScale = 0;
			stopTutorial = true;
			StartCoroutine (ResumeAfterSeconds (0.5f));
			// Ends tutorial mode: later deaths only relive if reliveCond is set, Power drains at
			// 10 per second, and Power starts full.
			GameState.GetInstance ().condTutorial = false;
			GameState.GetInstance ().PowerDecrease = 10f;
			GameState.GetInstance ().Power = GameState.GetInstance ().maxPower;
		}

 //pickup
		if(collider.gameObject.tag=="PickUpWhite")
		{
			collider.gameObject.SendMessage("PickUpTakenWhite");
			NotificationCenter.DefaultCenter().PostNotification(this, "PickupSound");			
			// Each pickup adds TwoX, so 1 normally or 2 while 2X is active.
			GameState.GetInstance().PickUpWhite+=1*GameState.GetInstance().TwoX;
		}
		if(collider.gameObject.tag=="PickUpBrown")
		{
			collider.gameObject.SendMessage("PickUpTakenBrown");
			NotificationCenter.DefaultCenter().PostNotification(this, "PickupSound");
			GameState.GetInstance().PickUpBrown+=1*GameState.GetInstance().TwoX;
		}

		if(collider.gameObject.tag=="BrownBallon")
		{
			StartCoroutine(createBrowns(collider.transform.position));
			Destroy(collider.gameObject);
			// A brown balloon adds 5 times TwoX at once, for example 10 under 2X, while
			// createBrowns only plays the spawn effects.
			GameState.GetInstance().PickUpBrown+=5*GameState.GetInstance().TwoX;
		}

		if(collider.gameObject.tag=="WhiteBallon")
		{
			StartCoroutine(createWhites(collider.transform.position));
			Destroy(collider.gameObject);
			GameState.GetInstance().PickUpWhite+=5*GameState.GetInstance().TwoX;
		}
		if(collider.gameObject.tag=="Bouncer")
		{
						// A Bouncer restarts the launch phase: touch is disabled and engine
						// physics pause until launchTime runs out again, and the plane is given a
						// fixed upward speed of 2.4.
						planeEffect.SetActive(false);
						EnableTouch=false;
			firstTime=true;
						launchTime=1.5f;
				planeEffect.SetActive(true);
						myRigidBody2D.AddForce(Vector2.up*forwardSpeed);
						Vector2 velocity = myRigidBody2D.velocity;
						velocity.y = 2.4f;
						myRigidBody2D.velocity = velocity;
			collider.gameObject.SendMessage("Bigger");
		}
		if(collider.gameObject.tag=="Flower" && HideCond==false)
		{

		// A Flower hit stops input handling at once. It then either relives the plane or moves to
		// DeathCooldown with the plane hidden.
		myRigidBody2D.gravityScale=0f;
			PausePlane = false;
			collider.gameObject.SendMessage("attack");
			if(GameState.GetInstance().reliveCond==true || GameState.GetInstance().condTutorial==true)
			{
				StartCoroutine(resetPlane());			
			}
			else
			{
						GameState.GetInstance().state = GameState.State.DeathCooldown;
						DisablePlane();	
			}		
		
		}
		if(collider.gameObject.tag=="Magnet")
		{
			Destroy(collider.gameObject);
			NotificationCenter.DefaultCenter().PostNotification(this, "PickupSound");
			Instantiate(_magnetEffect,myTransform.position,Quaternion.identity);
			MyMagnet();


		}
		if(collider.gameObject.tag=="Hide")
		{
			Destroy(collider.gameObject);
			NotificationCenter.DefaultCenter().PostNotification(this, "PickupSound");
			Instantiate(_hideEffect,myTransform.position,Quaternion.identity);
			MyHide();	
			
		}
		if(collider.gameObject.tag=="2X")
		{
			Destroy(collider.gameObject);
			NotificationCenter.DefaultCenter().PostNotification(this, "PickupSound");
			Instantiate(_2xEffect,myTransform.position,Quaternion.identity);
			MyTwoX();
		}
		if(collider.gameObject.tag=="Power")
		{
			
			Destroy(collider.gameObject);	
			Instantiate(_powerEffect,myTransform.position,Quaternion.identity);
			
			NotificationCenter.DefaultCenter().PostNotification(this, "PickupSound");
			// Power is topped up by PowerIncrease but never beyond maxPower. For example, 90 + 20
			// with a maximum of 100 gives 100.
			GameState.GetInstance().Power+=GameState.GetInstance().PowerIncrease;
			if(GameState.GetInstance().Power>GameState.GetInstance().maxPower)
			{
				GameState.GetInstance().Power=GameState.GetInstance().maxPower;
			}
		}
		
		   
	}
	#endregion
	/// <summary>
	/// Only acts while PausePlane is set, and the full death clears it, so repeated hits during the
	/// same crash do nothing. With a relive or in the tutorial, the plane explodes and resets;
	/// otherwise it enters DeathCooldown and loses its collider, first child and Helix objects.
	/// </summary>
	void DeadFunc()
	{
		if (PausePlane == true) {
		myRigidBody2D.gravityScale=0f;
			if(GameState.GetInstance().reliveCond==true || GameState.GetInstance().condTutorial==true)
			{
				StartCoroutine(resetPlane2());
			}
			else{
				animator.SetTrigger ("Death");	
				Helix[0].SetActive(false);
				Helix[1].SetActive(false);
				Helix[2].SetActive(true);
				dead = true;
				firstTime = true;
				deathCooldown = 0.5f;
				GameState.GetInstance ().state = GameState.State.DeathCooldown;
				NotificationCenter.DefaultCenter().PostNotification(this, "ExplsionSound");
				Instantiate(fire,transform.position,Quaternion.identity);
				PausePlane = false;
				Collide.enabled=false;
				transform.GetChild (0).gameObject.SetActive(false);
				myRigidBody2D.gravityScale=0f;
				Helix[0].SetActive(false);
				Helix[1].SetActive(false);
				Helix[2].SetActive(false);
			}
		}				
	}
	/// <summary>
	/// Relive after a Flower hit: the state becomes Hide and the camera stops following for 2.2
	/// seconds. The plane then returns to relivePos in WaitInput with full Power. Outside the
	/// tutorial, this uses up the relive and fades out the Heart object.
	/// </summary>
	IEnumerator resetPlane()
	{
		GameState.GetInstance().state=GameState.State.Hide;
		myRigidBody2D.gravityScale=0f;
		GameState.GetInstance().cameraFollow = false;
		transform.GetChild (0).gameObject.SetActive(false);
		Collide.enabled=false;
		yield return new WaitForSeconds(2.2f);
		GameState.GetInstance().cameraFollow = true;
		Collide.enabled = true;

		dead = false;
		transform.position=relivePos;
		Plane.renderer.material=OriginalMaterial;
		Helix[0].SetActive(true);
		transform.GetChild (0).gameObject.SetActive(true);
		GameState.GetInstance().state=GameState.State.WaitInput;	
		Collide.enabled=true;
			PausePlane = true;
		transform.GetChild (0).gameObject.SetActive(true);
		transform.GetChild (1).gameObject.SetActive(true);
		myRigidBody2D.gravityScale=0f;
		if(GameState.GetInstance().condTutorial==false)
		{
			GameState.GetInstance().reliveCond=false;
			Heart.SendMessage("FadingOut");
		}
				GameState.GetInstance ().Power = GameState.GetInstance ().maxPower;
		animator.SetTrigger("Death");

	}

	/// <summary>
	/// Same relive sequence as resetPlane, used by DeadFunc. It first plays the explosion sound,
	/// spawns fire and restores the normal material before hiding the plane.
	/// </summary>
	IEnumerator resetPlane2()
	{
		NotificationCenter.DefaultCenter().PostNotification(this, "ExplsionSound");
		Instantiate(fire,transform.position,Quaternion.identity);
		Collide.enabled=false;
		GameState.GetInstance().cameraFollow = false;
		Plane.renderer.material=OriginalMaterial;
		transform.GetChild (0).gameObject.SetActive(false);
				myRigidBody2D.gravityScale=0f;
		GameState.GetInstance().state=GameState.State.Hide;
		
		yield return new WaitForSeconds(2.2f);

		Collide.enabled = true;
		GameState.GetInstance().cameraFollow = true;

		dead = false;
		transform.position=relivePos;
		Helix[0].SetActive(true);
		transform.GetChild (0).gameObject.SetActive(true);
		GameState.GetInstance().state=GameState.State.WaitInput;	
		Collide.enabled=true;
		PausePlane = true;
		transform.GetChild (0).gameObject.SetActive(true);
		transform.GetChild (1).gameObject.SetActive(true);
		myRigidBody2D.gravityScale=0f;
		if(GameState.GetInstance().condTutorial==false)
		{
			GameState.GetInstance().reliveCond=false;
			Heart.SendMessage("FadingOut");
		}
				GameState.GetInstance ().Power = GameState.GetInstance ().maxPower;
		animator.SetTrigger("Death");
	}
}
