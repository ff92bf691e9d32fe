/*
 * Walks the menu scenes through Play's scripted clicks, keys, swipes, typing and waits, and checks
 * which panels exist, what State and PlayerPrefs hold and what the log records. Some tests call
 * Begin a second time with keepPrefs true to check that a choice made in the first start is read
 * back in the next.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
	[Fact]
	public void SplashFadesInShowsTheLogoAndLoadsTheMainMenu()
	{
		Begin();
		// After 1.2 seconds the Splash level shows its logo; by 6.2 seconds in all, MainMenu is
		// loaded.
		Do("wait 1.2");
		Assert.Equal("Splash", Application.loadedLevelName);
		Assert.True(Obj("logo"));
		Do("wait 5");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void PanelsOpenFromTheMenuAndEscapeGoesBackOrOpensExit()
	{
		Begin("MainMenu");
		// Opening Option hides Play; Escape then closes the panel and brings Play back.
		Do("click Option", "wait 0.5");
		Assert.True(Obj("OptionPanel(Clone)"));
		Assert.Null(Obj("Play"));
		Do("key Escape", "wait 0.1");
		Assert.Null(Obj("OptionPanel(Clone)"));
		Assert.True(Obj("Play"));
		// Back on the main menu with no panel open, Escape opens ExitPanel instead, and QuitGame
		// sets Engine.Quitting.
		Do("click About", "wait 0.5", "click MainMenu", "wait 0.1", "key Escape", "wait 0.1");
		Assert.True(Obj("ExitPanel(Clone)"));
		Do("click QuitGame");
		Assert.True(Engine.Quitting);
	}

	[Fact]
	public void OnePopUpAtATimeInFrontUntilRemoveConfirm()
	{
		Begin("MainMenu");
		Do("click Option", "wait 0.5", "click ResetUpgrades", "wait 0.1");
		GameObject popup = Obj("ResetUpgradesPopup(Clone)");
		// The popup is placed at z -5 so that it sits in front of the panel.
		Assert.Equal(-5, popup.transform.localPosition.z);
		// A second ResetUpgrades click while the popup is open must return the same object, not a
		// second popup.
		Do("click ResetUpgrades", "wait 0.1");
		Assert.Same(popup, Obj("ResetUpgradesPopup(Clone)"));
		Do("click noConfirmResetUpgrades", "wait 0.1");
		// The GameObject is passed where a bool is expected, so its bool conversion must be false
		// once no-confirm has removed it; a later click opens a new popup.
		Assert.False(popup);
		Do("click ResetUpgrades", "wait 0.1");
		Assert.True(Obj("ResetUpgradesPopup(Clone)"));
	}

	[Fact]
	public void ALanguageChoicePressesItsButtonAndIsReadBackAtTheNextStart()
	{
		Begin("MainMenu");
		Do("click Option", "wait 0.5", "click Russian");
		Assert.Equal("Russian", Localization.instance.currentLanguage);
		// The chosen button is pressed down to y -2 and the other stays at 0.
		Assert.Equal(-2, Obj("Russian").transform.localPosition.y);
		Assert.Equal(0, Obj("English").transform.localPosition.y);
		// A second start with kept prefs must read the choice back: currentLanguage 2 and Russian
		// pressed again.
		Begin("MainMenu", keepPrefs: true);
		Assert.Equal(2, State.currentLanguage);
		Do("click Option", "wait 0.5");
		Assert.Equal(-2, Obj("Russian").transform.localPosition.y);
	}

	[Fact]
	public void ResetUpgradesOnlyOnConfirm()
	{
		Begin("MainMenu");
		State.EngineEfficiency = 30;
		State.saveUpgrade();
		// No-confirm leaves EngineEfficiency at 30 and closes the popup without changing anything.
		Do("click Option", "wait 0.5", "click ResetUpgrades", "wait 0.1", "click noConfirmResetUpgrades", "wait 0.1");
		Assert.Equal(30, State.EngineEfficiency);
		Assert.Null(Obj("ResetUpgradesPopup(Clone)"));
		Do("click ResetUpgrades", "wait 0.1", "click confirmResetUpgrades", "wait 0.1");
		Assert.Equal(0, State.EngineEfficiency);
		// The -1 default makes a missing key fail, so the reset must write 0 rather than delete
		// the key.
		Assert.Equal(0, PlayerPrefs.GetInt("EngineEfficiency", -1));
		// After the reset the ResetUpgrades button is gone and the upgrades text reads No
		// upgrades.
		Assert.Null(Obj("ResetUpgrades"));
		Assert.Equal("No upgrades", Text("upgrades"));
		Assert.Null(Obj("ResetUpgradesPopup(Clone)"));
	}

	[Fact]
	public void PlayMenuPanelsBackTutorialAndPhoneNumberOnlyWhenNoneIsSaved()
	{
		Begin("MainMenu");
		// UpgradeMenu replaces baseMenu, and BaseMenu brings it back.
		Do("click Play", "wait 0.1", "click UpgradeMenu", "wait 0.1");
		Assert.True(Obj("upgradeMenu"));
		Assert.Null(Obj("baseMenu"));
		Do("click BaseMenu", "wait 0.1", "click UpdateTutorialBtn");
		Assert.True(Obj("baseMenu"));
		// UpdateTutorialBtn must switch the tutorial off and remove the right object.
		Assert.False(State.condTutorial);
		Assert.Null(Obj("right"));
		// With no phone number saved, ShowAlert opens alertMenu; two BaseMenu clicks then leave
		// the play panel for the main menu.
		Do("click ShowAlert");
		Assert.True(Obj("alertMenu"));
		Do("click BaseMenu", "wait 0.1", "click BaseMenu", "wait 0.1");
		Assert.Null(Obj("PlayPanel(Clone)"));
		Assert.True(Obj("Play"));

		// With a number saved and kept across the restart, ShowAlert goes straight to redeemMenu.
		PlayerPrefs.SetString("phoneNumber", "380631234567");
		Begin("MainMenu", keepPrefs: true);
		Do("click Play", "wait 0.1", "click ShowAlert");
		Assert.True(Obj("redeemMenu"));
	}

	[Fact]
	public void TheAlertKeepsThePlaceholderAndTakesATypedNumber()
	{
		Begin("MainMenu");
		// Without typing, GoToRedeemMenu stays on alertMenu; after typing, it opens redeemMenu and
		// stores the number in State.
		Do("click Play", "wait 0.1", "click ShowAlert", "click GoToRedeemMenu");
		Assert.True(Obj("alertMenu"));
		Assert.Null(Obj("redeemMenu"));
		Do("type 380631234567", "click GoToRedeemMenu");
		Assert.True(Obj("redeemMenu"));
		Assert.Equal("380631234567", State.phoneNumber);
	}

	[Fact]
	public void AnUpgradeIsBoughtWithThePoolChosenAndSaved()
	{
		Begin("MainMenu");
		State.BasePickUpWhite = 5;
		State.BasePickUpBrown = 5;
		Do("click Play", "wait 0.1", "click UpgradeMenu", "wait 0.1");
		// Three increases and one decrease leave EngineEfficiency at 2 and cost 2 white, 5 to 3.
		Do("click increaseEfficiency", "click increaseEfficiency", "click increaseEfficiency", "click decreaseEfficiency");
		// PickUps2 switches the pool, so the chance point costs brown, 5 to 4; the values survive
		// the restart, so leaving the upgrade menu saves them.
		Do("click PickUps2", "wait 0.1", "click increaseChance", "click UpgradeMenu");
		Begin("MainMenu", keepPrefs: true);
		Assert.Equal(2, State.EngineEfficiency);
		Assert.Equal(1, State.chancePowerUps);
		Assert.Equal(3, State.BasePickUpWhite);
		Assert.Equal(4, State.BasePickUpBrown);
	}

	[Fact]
	public void TenSingleStepsStoreTenPoints()
	{
		Begin("MainMenu");
		State.BasePickUpWhite = 10;
		Do("click Play", "wait 0.1", "click UpgradeMenu", "wait 0.1");
		// Ten single clicks from 10 white must store exactly 10 points, none lost between steps.
		for (int i = 0; i < 10; i++) Do("click increaseDuration");
		Do("click UpgradeMenu");
		Assert.Equal(10, State.durationPowerUps);
	}

	[Fact]
	public void AboutShowsTheVersionOpensThePublisherAndTheSecretSwipeClearsTheCredits()
	{
		Begin("MainMenu");
		// The altator click must log a web view opening.
		Do("click About", "wait 0.5", "click altator");
		Assert.Equal("version 1.0", Text("version"));
		Assert.Contains("web view opens http://www.publisher.example/", Log.ToString());
		// Up, right, right, left, right, left, down leaves the credits text as it was; up, right,
		// left, right, left, down empties it.
		Do("swipe up", "swipe right", "swipe right", "swipe left", "swipe right", "swipe left", "swipe down");
		Assert.Equal("Credits", Text("credits"));
		Do("swipe up", "swipe right", "swipe left", "swipe right", "swipe left", "swipe down");
		Assert.Equal("", Text("credits"));
	}

	[Fact]
	public void ANotificationReachesTheOpenPanelAndNotADestroyedOne()
	{
		Begin("MainMenu");
		// About is opened twice with MainMenu in between; only one web view line may follow, so
		// the first, destroyed panel no longer reacts.
		Do("click About", "wait 0.5", "click MainMenu", "wait 0.1", "click About", "wait 0.5", "click altator");
		Assert.Single(Log.ToString().Split('\n'), line => line.StartsWith("web view opens"));
	}

	[Fact]
	public void FadeInStartGoesThroughLoadingToTheGame()
	{
		Begin("MainMenu");
		// FadeInStart shows Loading at 1.2 seconds and the game scene by 2.7, which starts in
		// LogoMenu.
		Do("click Play", "wait 0.1", "click FadeInStart", "wait 1.2");
		Assert.Equal("Loading", Application.loadedLevelName);
		Do("wait 1.5");
		Assert.Equal("scene", Application.loadedLevelName);
		Assert.Equal(GameState.State.LogoMenu, State.state);
	}

	[Fact]
	public void MenuHelpersFadeFromBlackAndTurnThePlanet()
	{
		Begin("MainMenu");
		Do("wait 0.25");
		Camera camera = Get<Camera>("Main Camera");
		// A quarter second in, the camera's alpha must lie between 0.4 and 0.6.
		Assert.InRange(camera.backgroundColor.a, 0.4f, 0.6f);
		float angle = Obj("planet").transform.localRotation.eulerAngles.z;
		Do("wait 0.5");
		// Half a second turns the planet by 50 degrees, that is 100 degrees per second.
		Assert.InRange(Obj("planet").transform.localRotation.eulerAngles.z - angle, 49.9f, 50.1f);
		// The fading component is gone from the camera by then.
		Assert.Null(camera.GetComponent<FadingInOut>());
	}

	[Fact]
	public void AFadeToBlackGrowsDarker()
	{
		Begin("MainMenu");
		Do("wait 0.1");
		// Between 0.2 and 0.45 seconds after the switch to fadeToBlack, red must fall and alpha
		// must rise.
		Get<FadingInOut>("Main Camera").SetState(FadingState.fadeToBlack);
		Do("wait 0.1");
		Color early = Get<Camera>("Main Camera").backgroundColor;
		Do("wait 0.25");
		Color late = Get<Camera>("Main Camera").backgroundColor;
		Assert.True(late.r < early.r && late.a > early.a);
	}
}
