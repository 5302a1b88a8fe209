/*
 * Tests the main scene's character select, watch-video popup, Menu component and shop purchases.
 * The store answers unpaid unless a test adds the SKU to paid before buying. Relaunch saves the
 * prefs and launches again, so persistence is checked through GlobalVariables read back at launch.
 * Results are read from object states, GlobalVariables, PlayerPrefs and the lines the stubs print.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainSceneTests : Game
{
	[Fact]
	public void ScreenOpensWithLocksOnCharactersTwoToSeven()
	{
		for (int i = 0; i < 8; i++)
			Assert.Equal(i >= 2, Locked(i));
		// Placed puts HomeButton at y 40, and it stays there when remove-ads is not owned.
		Assert.Equal(40, Y("HomeButton"));
	}

	[Fact]
	public void RemoveAdsOwnersGetButtonsMovedWhenScreenAndShopOpen()
	{
		ZenvirixAndroidInApps.Instance.paid.Add("removeads");
		Run("buy removeads");
		// After the relaunch the scene is rebuilt, so the positions below come from the flag read
		// back from the saved prefs, not from the purchase in this run.
		Relaunch();
		Assert.Equal(-100, Y("HomeButton"));
		Assert.Equal(-100, Y("SoundButton"));
		Assert.Equal(-100, Y("ShopSoundButton"));
		Assert.Null(GameObject.Find("ButtonShop"));
	}

	[Fact]
	public void SelectingAnUnlockedCharacterLoadsTheLevel()
	{
		// Reset first, because GlobalVariables is static and keeps values from earlier tests.
		GlobalVariables.playLoadingDepart = false;
		Run("select 1");
		Assert.Equal(1, GlobalVariables.selectedCharacterIndex);
		Assert.False(Find<GraphicRaycaster>("Canvas").enabled);
		Assert.Contains("sound CharacterSelected\nanimation CharacterSelected on Character1\nads: native ad loading cancelled", Output);
		Assert.Null(GameObject.Find("Particles"));
		// At 1.1 seconds the main scene is still loaded; the next 0.1 seconds bring the Level
		// load.
		Run("wait 1.1");
		Assert.Equal("MainScene", Application.loadedLevelName);
		Run("wait 0.1");
		Assert.Equal("Level", Application.loadedLevelName);
		Assert.True(GlobalVariables.playLoadingDepart);
	}

	[Fact]
	public void TappingALockedCharacterAsksForTheVideo()
	{
		GlobalVariables.watchingVideoForCharacter = false;
		Run("select 3");
		Assert.Equal(3, GlobalVariables.videoCharacterIndex);
		Assert.True(GlobalVariables.watchingVideoForCharacter);
		Assert.EndsWith("animation CharacterLocked on Character3\nsound WrongFruitBlenderedSound\n", Output);
		int printed = Output.Length;
		// Index 9 has no character among the eight built; the index is still stored, but nothing
		// is printed.
		Run("select 9");
		Assert.Equal(9, GlobalVariables.selectedCharacterIndex);
		Assert.Equal(printed, Output.Length);
	}

	[Fact]
	public void WatchVideoPopupOpensShowsTheVideoAndCloses()
	{
		Run("select 4");
		Menu popup = Find<Menu>("WatchVideoPopup");
		Assert.True(popup.IsOpen);
		Run("watch");
		Assert.EndsWith("ads: rewarded video 6 would play\n", Output);
		Run("close");
		Assert.False(popup.IsOpen);
		Assert.False(popup.gameObject.activeSelf);
	}

	[Fact]
	public void MenuKeepsItsStateInTheAnimatorAndHidesObjects()
	{
		Menu popup = Find<Menu>("InappBoughtPopUp");
		// Popup builds it with offsetMax (-20, -20); after launch the test expects x to read 0.
		Assert.Equal(0, ((RectTransform)popup.transform).offsetMax.x);
		popup.IsOpen = true;
		Assert.True(popup.GetComponent<Animator>().GetBool("IsOpen"));
		popup.DisableObject("ButtonShop");
		popup.DisableObject("ButtonShop");
		Assert.Null(GameObject.Find("ButtonShop"));
		popup.ResetObject();
		Assert.False(popup.gameObject.activeSelf);
	}

	[Fact]
	public void UnpaidPurchasesGrantNothing()
	{
		// Both the normal and the test purchase path reach the store, each printing one unpaid
		// line.
		Run("buy removeads", "testbuy removeads");
		Assert.Contains("store: removeads unpaid\nstore: removeads unpaid", Output);
		Assert.False(GlobalVariables.removeAdsOwned);
		Assert.NotNull(GameObject.Find("NativeAd"));
	}

	[Fact]
	public void RemoveAdsBoughtHidesAdsAndShowsTheFullGameBoughtWithLevelsAndItems()
	{
		ZenvirixAndroidInApps.Instance.paid.UnionWith(new[] { "alllevels", "allitems", "removeads" });
		// Buying levels, items and remove-ads one by one also marks the full-game price holder
		// bought, as checked below.
		Run("buy alllevels", "testbuy allitems", "buy removeads");
		ShopManager shop = Find<ShopManager>("ShopManager");
		Assert.True(GlobalVariables.removeAdsOwned);
		Assert.True(PlayerPrefs.HasKey("nemareklama"));
		Assert.True(shop.removeAdsPriceHolder.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(shop.removeAdsPriceHolder.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(shop.removeAdsPriceHolder.transform.parent.GetComponent<Button>().enabled);
		Assert.True(shop.fullGamePriceHolder.transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal(-100, Y("ShopXButton"));
		Assert.Equal(-100, Y("ShopSoundButton"));
		Assert.True(shop.inappBoughtPopUp.GetComponent<Menu>().IsOpen);
		Assert.Same(shop.removeAdsInappIcon, shop.inappImageHolder.sprite);
		Assert.Equal("There are no ads in the game now!", shop.inappNameHolder.text);
		Assert.Null(GameObject.Find("NativeAd"));
		Assert.EndsWith("ads: banner hidden\nsound BigParticle\n", Output);
	}

	[Fact]
	public void AllLevelsBoughtUnlocksEveryCharacterOnTheNextOpening()
	{
		ZenvirixAndroidInApps.Instance.paid.Add("alllevels");
		// Reloading the scene rebuilds the lock images, which only then show every character
		// unlocked.
		Run("buy alllevels", "scene MainScene");
		for (int i = 0; i < 8; i++)
			Assert.False(Locked(i));
	}

	[Fact]
	public void AllItemsBoughtFillsAndSavesTheUnlockables()
	{
		ZenvirixAndroidInApps.Instance.paid.Add("allitems");
		Run("buy allitems");
		Assert.True(GlobalVariables.allItemsOwned);
		Assert.All(GlobalVariables.unlockables, Assert.NotNull);
		Assert.Equal(string.Join(",", GlobalVariables.unlockables), PlayerPrefs.GetString("Unlockables"));
	}

	[Fact]
	public void FullGameBoughtGrantsEverything()
	{
		ZenvirixAndroidInApps.Instance.paid.Add("fullgame");
		Run("buy fullgame");
		Assert.Null(GameObject.Find("ButtonShop"));
		Assert.Null(GameObject.Find("NativeAd"));
		Assert.Equal(-100, Y("ShopSoundButton"));
		Assert.EndsWith("ads: banner hidden\nsound BigParticle\n", Output);
		Assert.True(PlayerPrefs.HasKey("Tool2") && PlayerPrefs.HasKey("citavaigra"));
		Assert.True(GlobalVariables.removeAdsOwned && GlobalVariables.allLevelsOwned);
	}

	[Fact]
	public void PurchasesLastToTheNextLaunch()
	{
		ZenvirixAndroidInApps.Instance.paid.Add("alllevels");
		// allitems is not paid, so only the levels purchase reaches the saved prefs.
		Run("buy alllevels", "buy allitems");
		Relaunch();
		Assert.True(GlobalVariables.allLevelsOwned);
		Assert.False(GlobalVariables.allItemsOwned);
	}
}
