using System;
using System.Collections;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// Lasts the whole program and holds what the screens share: the saved values, loaded from PlayerPrefs
/// when it starts, and the values of the current run, which start afresh each time "scene" loads.
/// </summary>
public class GameState : MonoBehaviour
{
	public enum State { LogoMenu, Startgame, WaitInput, Hide, DeathCooldown, PAUSE, MAINMENU }

	private static GameState instance;

	//saved values
	public int currentLanguage;
	public string phoneNumber;
	public bool isNumber;
	public int BasePickUpWhite;
	public int BasePickUpBrown;
	public int EngineEfficiency;
	public int chancePowerUps;
	public int durationPowerUps;

	//run values
	public State state;
	public float Power;
	public float maxPower = 100;
	public float PowerDecrease = 10;
	public float PowerIncrease = 25;
	public int Distance;
	public float DistanceTime;
	public float resetDistanceTime = 0.1f;
	public int PickUpWhite;
	public int PickUpBrown;
	public float MagnetTime = 10;
	public float HideTime = 10;
	public float TwoXTime = 10;
	public float CurrentMagnetTime;
	public float CurrentHideTime;
	public float CurrentTwoXTime;
	public int TwoX;
	public bool isTrawActive;
	public float GameSpeed;
	public float GameSpeedWorld;
	public bool cameraFollow;
	public bool isPaused;
	public bool pauseGame;
	public bool reliveCond;
	public bool condTutorial = true;

	//redeem
	public string productType;
	public string projectVersion = "1.0.0.0";
	public string status;
	public int displayDays;
	public int displayHours;
	public int displayMinutes;
	public int displaySeconds;
	// The operator's server address; the start sets it.
	public string productServer;

	public static GameState GetInstance()
	{
		if (!instance) {
			instance = FindObjectOfType(typeof(GameState)) as GameState;
			if (!instance) {
				GameObject go = new GameObject("GameState");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<GameState>();
			}
		}
		return instance;
	}

	public void Awake()
	{
		currentLanguage = PlayerPrefs.GetInt("language", 1);
		isNumber = PlayerPrefs.HasKey("phoneNumber");
		phoneNumber = PlayerPrefs.GetString("phoneNumber", "");
		BasePickUpWhite = PlayerPrefs.GetInt("BasePickUpWhite", 0);
		BasePickUpBrown = PlayerPrefs.GetInt("BasePickUpBrown", 0);
		EngineEfficiency = PlayerPrefs.GetInt("EngineEfficiency", 0);
		chancePowerUps = PlayerPrefs.GetInt("chancePowerUps", 0);
		durationPowerUps = PlayerPrefs.GetInt("durationPowerUps", 0);
		NewRun();
	}

	public void OnLevelWasLoaded(int level)
	{
		if (Application.loadedLevelName == "scene")
			NewRun();
	}

	/// <summary>
	/// The plane waits for its launch tap with full Power, no distance, no pickups and no power-up running.
	/// </summary>
	private void NewRun()
	{
		state = State.LogoMenu;
		Power = maxPower;
		Distance = 0;
		DistanceTime = resetDistanceTime;
		PickUpWhite = 0;
		PickUpBrown = 0;
		CurrentMagnetTime = 0;
		CurrentHideTime = 0;
		CurrentTwoXTime = 0;
		TwoX = 1;
		isTrawActive = false;
		GameSpeed = 0;
		GameSpeedWorld = 0;
		cameraFollow = true;
		isPaused = false;
		pauseGame = false;
	}

	public void savePhoneNumber()
	{
		PlayerPrefs.SetString("phoneNumber", phoneNumber);
		PlayerPrefs.Save();
	}

	public void savePickUps()
	{
		PlayerPrefs.SetInt("BasePickUpWhite", BasePickUpWhite);
		PlayerPrefs.SetInt("BasePickUpBrown", BasePickUpBrown);
		PlayerPrefs.Save();
	}

	public void saveUpgrade()
	{
		PlayerPrefs.SetInt("EngineEfficiency", EngineEfficiency);
		PlayerPrefs.SetInt("chancePowerUps", chancePowerUps);
		PlayerPrefs.SetInt("durationPowerUps", durationPowerUps);
		// The upgrades are bought with pickups, so the balance is saved with them.
		savePickUps();
	}

	public void resetUpgrades()
	{
		EngineEfficiency = 0;
		chancePowerUps = 0;
		durationPowerUps = 0;
		saveUpgrade();
	}

	/// <summary>
	/// HMAC-SHA1 of the message with the key, as lowercase hex.
	/// </summary>
	public string GenerateHash(string message, string key)
	{
		using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(key)))
			return Convert.ToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes(message))).ToLower();
	}

	/// <summary>
	/// Asks the operator's server for the product. status is the answer's first line; for ERROR03 the
	/// second line is the seconds to wait. No answer, or one that can't be read, is ERROR02.
	/// </summary>
	public IEnumerator getProduct(string phone, string product, string date, string controlCode)
	{
		status = "ERROR02";
		WWW www = new WWW(productServer + "?phone=" + Uri.EscapeDataString(phone) + "&product=" + Uri.EscapeDataString(product)
			+ "&date=" + Uri.EscapeDataString(date) + "&code=" + Uri.EscapeDataString(controlCode));
		yield return www;
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.Log("product request failed : " + www.error);
			yield break;
		}
		string[] lines = www.text.Split('\n');
		string answer = lines[0].Trim();
		if (answer == "ERROR03") {
			int seconds;
			if (lines.Length < 2 || !int.TryParse(lines[1].Trim(), out seconds))
				yield break;
			displayDays = seconds / 86400;
			displayHours = seconds % 86400 / 3600;
			displayMinutes = seconds % 3600 / 60;
			displaySeconds = seconds % 60;
		} else if (answer != "SUCCESS" && answer != "ERROR01" && answer != "ERROR02") {
			yield break;
		}
		status = answer;
	}
}
