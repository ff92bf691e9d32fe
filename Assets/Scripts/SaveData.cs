using UnityEngine;

public class SaveData
{
	private static SaveData instance;

	public static SaveData GetInstance()
	{
		if (instance == null)
			instance = new SaveData();
		return instance;
	}

	/// <summary>
	/// GameState reads this key back when it starts.
	/// </summary>
	public void savelanguage(int language)
	{
		PlayerPrefs.SetInt("language", language);
		PlayerPrefs.Save();
	}
}
