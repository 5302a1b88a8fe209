using UnityEngine;

/// <summary>
/// State shared by the scenes. The purchase flags and unlocks are read back from the PlayerPrefs that
/// ShopManager saves, once at launch through LoadFromPrefs.
/// </summary>
public static class GlobalVariables
{
	public static bool removeAdsOwned, allLevelsOwned, allItemsOwned, fullGameOwned;
	// One marker slot per character (AllLevelsBought writes up to index 9) and one per tool.
	public static string[] characterLocks, unlockables;
	public static int selectedCharacterIndex, videoCharacterIndex;
	public static bool watchingVideoForCharacter, playLoadingDepart;

	public static void LoadFromPrefs()
	{
		removeAdsOwned = PlayerPrefs.GetString("nemareklama") == "tacno";
		allLevelsOwned = PlayerPrefs.GetString("svinivoi") == "jeste";
		allItemsOwned = PlayerPrefs.GetString("svealatke") == "dabome";
		fullGameOwned = PlayerPrefs.GetString("citavaigra") == "braobate";
		characterLocks = PlayerPrefs.HasKey("Karakteri") ? PlayerPrefs.GetString("Karakteri").Split(',') : new string[10];
		unlockables = PlayerPrefs.HasKey("Unlockables") ? PlayerPrefs.GetString("Unlockables").Split(',') : new string[3];
	}
}
