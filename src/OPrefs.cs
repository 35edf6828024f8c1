using UnityEngine;

/// <summary>
/// The game's stored preferences, kept in PlayerPrefs.
/// </summary>
public static class OPrefs {

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}
}
