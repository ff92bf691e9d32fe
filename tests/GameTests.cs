/*
 * Plays the game scene through Play's scripted steps (waits, key presses, touches, hits on named
 * objects, clicks and slider moves) and checks the shared State, scene objects, the text log and
 * saved prefs. Each test starts with Begin or Fly and then chains steps with Do. Each assertion
 * checks what the steps just before it left behind, so the order of steps inside a test matters.
 */
using UnityEngine;
using Xunit;
using static Play;

public class GameTests
{
	/// <summary>
	/// Fetched anew on every access rather than cached, so each assertion reads the source found
	/// under that name at that moment.
	/// </summary>
	static AudioSource Music { get { return Get<AudioSource>("backgroundMusic"); } }

	[Fact]
	public void ALaunchThenAHeldTouchClimbsWhilePowerFallsAndDistanceGrows()
	{
		Begin("scene");
		// The tutorial is switched off before the launch; the tutorial test below shows that with
		// it on, a Stop hit pauses time.
		State.condTutorial = false;
		PlaneMovement plane = Object.FindObjectOfType(typeof(PlaneMovement)) as PlaneMovement;
		// The effect's local position is taken before the launch and compared after the touch, so
		// hiding the effect must not move it.
		Vector3 effectAt = plane.planeEffect.transform.localPosition;
		// Half a second, Space, then two seconds must reach Startgame with the plane effect
		// showing.
		Do("wait 0.5", "key Space", "wait 2");
		Assert.Equal(GameState.State.Startgame, State.state);
		Assert.True(plane.planeEffect.activeSelf);
		float y = plane.transform.position.y;
		// A one-second touch must raise the plane, hide the effect, leave Power between 88 and 92
		// and add some distance.
		Do("touch 1");
		Assert.True(plane.transform.position.y > y);
		Assert.False(plane.planeEffect.activeSelf);
		Assert.Equal(effectAt, plane.planeEffect.transform.localPosition);
		Assert.InRange(State.Power, 88, 92);
		Assert.True(State.Distance > 0);
		Do("touch 5");
		// After five more seconds of touch the height must sit between 3 and 3.9, so the climb is
		// bounded.
		Assert.InRange(plane.transform.position.y, 3, 3.9f);
	}

	[Fact]
	public void PowerUpTimersRunOut()
	{
		Fly();
		// Magnet sets isTrawActive, 2X makes TwoX 2 and PickUpWhite makes PickUpWhite 2; while
		// they are active, the first Obstacle hit must not end the run.
		Do("hit Magnet", "hit Hide", "hit 2X", "hit PickUpWhite");
		Assert.True(State.isTrawActive);
		Assert.Equal(2, State.TwoX);
		Assert.Equal(2, State.PickUpWhite);
		Do("hit Obstacle");
		Assert.Equal(GameState.State.Startgame, State.state);
		// After 10.5 seconds the magnet is off and TwoX is back to 1, and only then does an
		// Obstacle hit lead to DeathCooldown.
		Do("wait 10.5");
		Assert.False(State.isTrawActive);
		Assert.Equal(1, State.TwoX);
		Do("hit Obstacle");
		Assert.Equal(GameState.State.DeathCooldown, State.state);
	}

	[Fact]
	public void BalloonsPowerAndZonesActOnTheRun()
	{
		PlaneMovement plane = Fly();
		// A WhiteBallon hit followed by 0.2 seconds must leave PickUpWhite at 5.
		Do("hit WhiteBallon", "wait 0.2");
		Assert.Equal(5, State.PickUpWhite);
		// Power is set below full first so that the Power hit has room to raise it: 90 must become
		// 100.
		State.Power = 90;
		Do("hit Power");
		Assert.Equal(100, State.Power);
		// An UpForce zone given 0.5 must leave a vertical velocity between 1 and 1.2, and a
		// Bouncer must push it above 2.
		Do("hit UpForce 0.5");
		Assert.InRange(plane.GetComponent<Rigidbody2D>().velocity.y, 1, 1.2f);
		Do("hit Bouncer");
		Assert.True(plane.GetComponent<Rigidbody2D>().velocity.y > 2);
	}

	[Fact]
	public void TheTutorialPausesOnStopAndRespawnsAfterACrash()
	{
		Begin("scene");
		// With condTutorial left as Begin sets it, a Stop hit shows tutorialLayer and drops
		// timeScale below 0.01.
		Do("wait 0.5", "key Space", "wait 2", "hit Stop");
		Assert.True(Obj("tutorialLayer"));
		Assert.True(Time.timeScale < 0.01f);
		// A second's wait and then a 0.2 touch remove the layer and restore timeScale 1; resuming
		// through GameResume must do the same.
		Do("wait 1", "touch 0.2");
		Assert.Null(Obj("tutorialLayer"));
		Assert.Equal(1, Time.timeScale);
		Do("hit Stop", "click GameResume");
		Assert.Null(Obj("tutorialLayer"));
		Assert.Equal(1, Time.timeScale);
		// A crash plus 2.5 seconds must reach WaitInput, and Space starts the next run.
		Do("hit Obstacle", "wait 2.5");
		Assert.Equal(GameState.State.WaitInput, State.state);
		Do("key Space");
		Assert.Equal(GameState.State.Startgame, State.state);
		// StopWelcome and then a touch must switch the tutorial off for good.
		Do("hit StopWelcome", "wait 1", "touch 0.1");
		Assert.False(State.condTutorial);
	}

	[Fact]
	public void ACrashEndsTheRunOrRespawnsOnceWithRevive()
	{
		Fly();
		// With reliveCond set, the first crash leads to WaitInput and uses up the flag, so the
		// Floor hit in the second run ends in DeathCooldown.
		State.reliveCond = true;
		Do("hit Obstacle", "wait 2.5");
		Assert.Equal(GameState.State.WaitInput, State.state);
		Assert.False(State.reliveCond);
		Do("key Space", "hit Hide", "hit Ballon");
		Assert.Equal(GameState.State.Startgame, State.state);
		Do("hit Floor");
		Assert.Equal(GameState.State.DeathCooldown, State.state);
		// After death a Flower hit is checked only through the line it leaves in the log.
		Do("hit Flower");
		Assert.Contains("the plane meets nothing", Log.ToString());
	}

	[Fact]
	public void TheHudShowsPowerUpsGaugeDistanceAndFillsPackages()
	{
		Fly();
		Do("hit Magnet", "wait 5");
		// Five seconds into the magnet the powerup1 slider must read about 0.5, halfway through
		// its time.
		Assert.InRange(Get<UISlider>("powerup1").sliderValue, 0.45f, 0.55f);
		Assert.Equal(State.Distance + " m", Text("meterValue"));
		// Setting PickUpWhite to 10 must show 1 in NumWhite and make BasePickUpWhite 1: ten
		// pickups fill one package.
		State.PickUpWhite = 10;
		Do("wait 0.1");
		Assert.Equal("1", Text("NumWhite"));
		Assert.Equal(1, State.BasePickUpWhite);
		// At Power 20 the gauge must blink: over 30 engine steps it is both present and absent at
		// least once.
		State.Power = 20;
		bool hidden = false, shown = false;
		for (int i = 0; i < 30; i++)
		{
			Engine.Step();
			if (Obj("guage")) shown = true; else hidden = true;
		}
		Assert.True(hidden && shown);
	}

	[Fact]
	public void PauseMutesAndUnpauseResumesTheFlight()
	{
		PlaneMovement plane = Fly();
		// Pausing zeroes timeScale, mutes the music and opens a cloned PausePanel; unpausing
		// undoes all three.
		Do("click GamePause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Music.mute);
		Assert.True(Obj("PausePanel(Clone)"));
		Do("click Tutorial");
		Assert.True(Obj("PauseTutorial"));
		Do("click ResumeTutorial");
		Assert.Null(Obj("PauseTutorial"));
		Do("click GameUnpause");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Music.mute);
		Assert.Null(Obj("PausePanel(Clone)"));
		// The plane must still climb on touch after the unpause, so the pause leaves no lasting
		// hold on the flight.
		float y = plane.transform.position.y;
		Do("touch 1");
		Assert.True(plane.transform.position.y > y);
		Do("key Escape", "click gotoMainMenu", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ARestartFromPauseLaunchesASecondRunLikeTheFirst()
	{
		Fly();
		Do("touch 2", "click GamePause", "click GameRestart", "wait 0.5");
		// Restart from pause must return to LogoMenu with Power at maxPower and Distance 0, and a
		// second launch then covers distance again.
		Assert.Equal(GameState.State.LogoMenu, State.state);
		Assert.Equal(State.maxPower, State.Power);
		Assert.Equal(0, State.Distance);
		Do("key Space", "wait 2");
		Assert.Equal(GameState.State.Startgame, State.state);
		Assert.True(State.Distance > 0);
	}

	[Fact]
	public void TheEndSummaryShowsPackagesDistanceStepAndTotalsAndSavesTheBalance()
	{
		Fly();
		// Base 10 and 10 pickups at 23500 m: the band is 20000 to 30000 m, so the slider reads
		// (23500 - 20000) / 10000 = 0.35.
		State.BasePickUpWhite = 10;
		State.PickUpWhite = 10;
		State.Distance = 23500;
		Do("hit Obstacle", "wait 1.5");
		// The white end value first shows 6 and later 16, the base of 10 plus 6, and 16 is what
		// gets saved.
		Assert.Equal("6", Text("WhiteEndValue"));
		GameGui gui = Object.FindObjectOfType(typeof(GameGui)) as GameGui;
		Assert.Equal("20000m", gui.minMeter.text);
		Assert.Equal("30000m", gui.maxMeter.text);
		Assert.True(Obj("gameOver"));
		Assert.Null(Obj("waiter"));
		Do("wait 2");
		Assert.InRange(Get<UISlider>("DistanceSlider").sliderValue, 0.34f, 0.36f);
		Do("wait 2");
		Assert.Equal("16", Text("WhiteEndValue"));
		Assert.Equal(16, PlayerPrefs.GetInt("BasePickUpWhite", 0));
		Do("wait 2");
		Assert.True(Obj("restartPanel"));
	}

	[Fact]
	public void MusicPlaysInTheGameOnlyAndSoundsAndSlidersReachTheSoundManager()
	{
		Begin("scene");
		Do("wait 1.5", "key Space", "hit PickUpBrown");
		Assert.True(Music.isPlaying);
		string log = Log.ToString();
		Assert.Contains("soundFX1 plays planeLaunchSoundFX", log);
		Assert.Contains("soundFX1 plays pickupSoundFX", log);
		Do("click GamePause", "click GameRestart", "wait 0.5");
		// The log is emptied after the restart, so the one line counted below must come from the
		// second launch alone.
		Log.GetStringBuilder().Clear();
		Do("key Space");
		Assert.Single(Log.ToString().Split('\n'), line => line.StartsWith("sound launch"));
		Do("click GamePause", "click gotoMainMenu", "wait 1.5");
		Assert.False(Music.isPlaying);
		AudioSource fan = Get<AudioSource>("fanMusic");
		// Start, stop and start again, with waits between, must end with fanMusic playing: a stop
		// does not block a later start.
		NotificationCenter.DefaultCenter().PostNotification(null, "StartFanMusic");
		Do("wait 1.5");
		NotificationCenter.DefaultCenter().PostNotification(null, "StopFanMusic");
		Do("wait 0.5");
		NotificationCenter.DefaultCenter().PostNotification(null, "StartFanMusic");
		Do("wait 1");
		Assert.True(fan.isPlaying);
		// Slider values of 0.3 and 0.4 must reach the soundFX1 volume and the music volume
		// exactly.
		Do("click Option", "wait 0.5", "slide soundSlider 0.3", "slide musicSlider 0.4");
		Assert.Equal(0.3f, Get<AudioSource>("soundFX1").volume);
		Assert.Equal(0.4f, Music.volume);
	}
}
