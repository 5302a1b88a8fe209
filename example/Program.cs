// The start program does the engine's part: it builds the objects that each scene file would hold,
// passes the taps and drags typed on standard input to the scripts, and lets game time pass. What the
// engine is asked to show or play is printed by the engine stand-in in stubs/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Printed whenever a line matches no command or fails one of its checks, such as a missing
	/// argument, an unknown scene or a manager that is not active in the current scene.
	/// </summary>
	const string Usage = "commands: select N, watch, close, buy SKU, testbuy SKU, scene NAME, wait SECONDS, show, tooth N, press, over STAR, release, quit";
	/// <summary>
	/// Filled by Level with one popup per tooth, index n matching targetItems[n] of the filling
	/// tool; it keeps the last Level's array after another scene loads, and the tooth command reads
	/// it only after finding an active FillingTool.
	/// </summary>
	public static GameObject[] fillingWindows;

	public static void Main()
	{
		// The PLAYERPREFS environment variable names another prefs file; without it the file is
		// looked for in the working directory.
		Launch(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt");
		string line;
		// The loop ends at end of input or at a line that trims to quit, and only then are the
		// prefs written back, so a run that ends any other way writes nothing to the file.
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Command(line.Trim());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Order matters: the prefs must be loaded before GlobalVariables reads them, and both scene
	/// builders registered before LoadLevel looks MainScene up by name. The tests call this again
	/// to act as a relaunch.
	/// </summary>
	public static void Launch(string prefsFile)
	{
		PlayerPrefs.Load(prefsFile);
		GlobalVariables.LoadFromPrefs();
		Engine.scenes["MainScene"] = MainScene;
		Engine.scenes["Level"] = Level;
		Application.LoadLevel("MainScene");
	}

	public static void Command(string line)
	{
		// An argument exists only when the line has exactly two words, so "select" alone or
		// "select 1 2" leaves arg empty and ends at the usage text.
		string[] words = line.Split(' ');
		string arg = words.Length == 2 ? words[1] : "";
		// All lookups run before the command is known, and GameObject.Find sees only active
		// objects, so a manager of the other scene or a star in a closed window comes back null
		// and the command falls through to the usage text.
		GameObject characters = GameObject.Find("LevelSelectManager"), shop = GameObject.Find("ShopManager"), tool = GameObject.Find("FillingTool"), star = GameObject.Find(arg);
		int n;
		float seconds;
		if (words[0] == "select" && characters != null && int.TryParse(arg, out n))
			characters.GetComponent<LevelSelectManager>().SelectCharacter(n);
		else if (line == "watch" && characters != null)
			characters.GetComponent<LevelSelectManager>().ShowVideoReward();
		else if (line == "close" && characters != null)
			characters.GetComponent<LevelSelectManager>().CloseVideoRewardPopup();
		else if (words[0] == "buy" && shop != null && arg != "")
			shop.GetComponent<ShopManager>().AttemptToBuyInapp(arg);
		else if (words[0] == "testbuy" && shop != null && arg != "")
			shop.GetComponent<ShopManager>().BuyInappTest(arg);
		else if (words[0] == "scene" && Engine.scenes.ContainsKey(arg))
			Application.LoadLevel(arg);
		else if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0)
			Engine.Run(seconds);
		else if (words[0] == "tooth" && tool != null && int.TryParse(arg, out n) && n >= 0 && n < fillingWindows.Length)
		{
			// Pointing the tool at tooth n before opening window n keeps the pairing that Level
			// builds: targetItems and fillingWindows both hold two entries in the same order.
			tool.GetComponent<HoldItemOverItem>().activeGameobject = tool.GetComponent<HoldItemOverItem>().targetItems[n];
			// Opening the popup activates the window, and because the window was built inactive
			// this is when its ToothFillingGame first gets Awake and OnEnable.
			GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(fillingWindows[n]);
		}
		else if (line == "press" || line == "release")
		{
			// press sets down and held and clears up; release clears down and held and sets up.
			// After the one frame the edge flags go back to false while held keeps its value, so a
			// press stays held through later wait and over commands until release.
			Input.buttonDown = Input.button = line == "press";
			Input.buttonUp = !Input.button;
			Engine.Frame();
			Input.buttonDown = Input.buttonUp = false;
		}
		else if (words[0] == "over" && star != null && star.tag == "Star")
		{
			// The finger moves onto the star; the physics reports a touch where the game's object has followed it.
			Input.mousePosition = star.transform.position;
			Engine.Frame();
			// The star's sibling named ToothFillingGame is the object the game moves; every Star
			// is built under a filling window next to one. Since Find skips inactive objects,
			// Star1 resolves to the star in the open window.
			GameObject finger = star.transform.parent.Find("ToothFillingGame").gameObject;
			// Vector3 compares field by field, so the touch is sent only when the frame moved the
			// object exactly onto the star, e.g. (150, 230, 0) for Star2; otherwise nothing is
			// reported.
			if (finger.transform.position.Equals(star.transform.position))
				Engine.SendMessage(finger, "OnTriggerEnter2D", star.GetComponent<Collider2D>());
		}
		else if (line == "show")
			foreach (GameObject go in Engine.objects.Where(go => go.transform.parent == null))
				Show(go.transform, "");
		else
			Console.WriteLine(Usage);
	}

	/// <summary>
	/// Prints one line per object, then its children indented by two more spaces, adding only the
	/// component states that the scripts change.
	/// </summary>
	static void Show(Transform t, string indent)
	{
		string line = indent + t.gameObject.name + (t.gameObject.activeSelf ? "" : " (inactive)");
		foreach (Component c in t.gameObject.components)
		{
			// A position is printed only when it differs from the default 0,0, so a Placed button
			// shows "at 60,40".
			if (c is RectTransform r && (r.anchoredPosition.x != 0 || r.anchoredPosition.y != 0))
				line += " at " + r.anchoredPosition.x + "," + r.anchoredPosition.y;
			if (c is Image image)
				line += " image " + (image.enabled ? "shown" : "hidden");
			if (c is CanvasGroup group)
				line += " alpha " + group.alpha;
			// A Menu keeps its open state in the Animator bool IsOpen, so it is read from there.
			if (c is Menu)
				line += " IsOpen " + c.GetComponent<Animator>().GetBool("IsOpen");
			if (c is Button button)
				line += " button" + (button.enabled ? "" : " disabled") + (button.interactable ? "" : " not interactable");
			if (c is Text text)
				line += " text \"" + text.text + "\"";
			if (c is HoldItemOverItem item)
				line += " items done " + string.Join(",", item.itemsDone);
			if (c is GraphicRaycaster raycaster)
				line += " taps " + (raycaster.enabled ? "on" : "off");
		}
		Console.WriteLine(line);
		foreach (Transform child in t.children)
			Show(child, indent + "  ");
	}

	/// <summary>
	/// Every GameObject starts with a RectTransform, which Placed and Popup cast to; setting parent
	/// also adds the object to the parent's children list, which Show and Transform.Find walk.
	/// </summary>
	static GameObject Make(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Placed(string name, GameObject parent)
	{
		GameObject go = Make(name, parent);
		((RectTransform)go.transform).anchoredPosition = new Vector2(60, 40);
		return go;
	}

	static GameObject Popup(string name, GameObject parent)
	{
		GameObject popup = Make(name, parent);
		((RectTransform)popup.transform).offsetMax = new Vector2(-20, -20);
		// Menu stores IsOpen in this Animator, so each popup gets one along with its Menu.
		popup.AddComponent<Animator>();
		popup.AddComponent<Menu>();
		return popup;
	}

	/// <summary>
	/// LoadLevel clears every object, so each scene builds its own SoundManager; PlaySound finds a
	/// sound by child name, so each name here is a sound the scripts can play.
	/// </summary>
	static void Sounds()
	{
		GameObject soundManager = new GameObject("SoundManager");
		soundManager.AddComponent<SoundManager>();
		foreach (string sound in new[] { "CharacterSelected", "WrongFruitBlenderedSound", "BigParticle", "FruitInBlenderSound", "WrongFruitInBlenderSound" })
			Make(sound, soundManager).AddComponent<AudioSource>();
	}

	// Each price holder sits under its button and shows its price (child 0) until bought (child 1).
	static GameObject PriceHolder(string name, GameObject shop)
	{
		GameObject button = Make(name + "Button", shop);
		button.AddComponent<Button>();
		// The holder's parent is the button, which the shop tests reach through transform.parent
		// to see its Button disabled once bought.
		GameObject holder = Make(name + "Price", button);
		Make("Price", holder);
		Make("Bought", holder).SetActive(false);
		return holder;
	}

	static void MainScene()
	{
		GameObject canvas = new GameObject("Canvas");
		// The GraphicRaycaster stands for taps on the screen; MainSceneTests expects it switched
		// off after a character is selected.
		canvas.AddComponent<GraphicRaycaster>();
		MenuManager menuManager = canvas.AddComponent<MenuManager>();
		GameObject nativeAd = Make("NativeAd", canvas);
		nativeAd.tag = "NativeAd";
		menuManager.mainSceneNativeAd = nativeAd.AddComponent<FacebookNativeAd>();
		Sounds();
		new GameObject("NotificationsManager").AddComponent<NotificationsManager>();

		// Each character holds a LockImage with a Klapa image and a Level child; only Level goes
		// into listOfLevels, and the tests reach the lock through its parent.
		LevelSelectManager characters = Make("LevelSelectManager", canvas).AddComponent<LevelSelectManager>();
		characters.listOfLevels = new List<GameObject>();
		for (int i = 0; i < 8; i++)
		{
			GameObject character = Make("Character" + i, canvas);
			character.AddComponent<Animator>();
			GameObject lockImage = Make("LockImage", character);
			lockImage.AddComponent<Image>();
			Make("Klapa", lockImage).AddComponent<Image>();
			characters.listOfLevels.Add(Make("Level" + i, character));
		}
		characters.homeButton = Placed("HomeButton", canvas);
		characters.soundButton = Placed("SoundButton", canvas);
		characters.particles = new[] { Make("Particles", canvas) };
		characters.watchVideoPopup = Popup("WatchVideoPopup", canvas);
		characters.menuManager = menuManager;

		ShopManager shop = Make("ShopManager", canvas).AddComponent<ShopManager>();
		shop.removeAdsPriceHolder = PriceHolder("RemoveAds", shop.gameObject);
		shop.allLevelsPriceHolder = PriceHolder("AllLevels", shop.gameObject);
		shop.allItemsPriceHolder = PriceHolder("AllItems", shop.gameObject);
		shop.fullGamePriceHolder = PriceHolder("FullGame", shop.gameObject);
		shop.shopXButton = Placed("ShopXButton", shop.gameObject);
		shop.soundButton = Placed("ShopSoundButton", shop.gameObject);
		shop.inappBoughtPopUp = Popup("InappBoughtPopUp", canvas);
		shop.inappImageHolder = Make("Icon", shop.inappBoughtPopUp).AddComponent<Image>();
		shop.inappNameHolder = Make("Name", shop.inappBoughtPopUp).AddComponent<Text>();
		shop.removeAdsInappIcon = new Sprite { name = "RemoveAdsIcon" };
		shop.allLevelsInappIcon = new Sprite { name = "AllLevelsIcon" };
		shop.allItemsInappIcon = new Sprite { name = "AllItemsIcon" };
		shop.fullGameInappIcon = new Sprite { name = "FullGameIcon" };
		Make("ButtonShop", canvas);
	}

	static void Level()
	{
		// The Level canvas has no GraphicRaycaster, unlike MainScene's.
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<MenuManager>();
		Sounds();
		// Camera.main is a static field here, so the scene sets it itself; its ScreenToWorldPoint
		// returns the position unchanged, so screen and world positions are the same numbers.
		Camera.main = new GameObject("Main Camera").AddComponent<Camera>();
		LevelManager levelManager = new GameObject("LevelManager").AddComponent<LevelManager>();
		// One phase that needs one quest: completed starts at 0, and the tests see it reach 1 only
		// after both teeth are filled.
		levelManager.phaseQuestsCompleted = new int[1];
		levelManager.phaseQuestsCount = new[] { 1 };
		levelManager.successParticleHolder = Make("SuccessParticle", levelManager.gameObject);
		levelManager.successParticleHolder.AddComponent<ParticleSystem>();

		HoldItemOverItem tool = Make("FillingTool", canvas).AddComponent<HoldItemOverItem>();
		tool.gameObject.AddComponent<ItemDragScript>();
		// Two teeth, each with its own itemsDone flag, all false at start.
		tool.targetItems = new List<GameObject> { Make("Tooth0", canvas), Make("Tooth1", canvas) };
		tool.itemsDone = new bool[2];
		tool.finishedUsingItemMarkHolder = Make("DoneMark", tool.gameObject);
		tool.finishedUsingItemMarkHolder.AddComponent<Animator>();
		fillingWindows = new GameObject[2];
		for (int n = 0; n < 2; n++)
		{
			GameObject window = fillingWindows[n] = Popup("FillingWindow" + n, canvas);
			window.AddComponent<ItemGame>();
			ToothFillingGame game = Make("ToothFillingGame", window).AddComponent<ToothFillingGame>();
			game.itemForThisGame = tool;
			game.stars = new GameObject[6];
			for (int i = 0; i < 6; i++)
			{
				GameObject star = game.stars[i] = Make("Star" + (i + 1), window);
				star.tag = "Star";
				star.AddComponent<CanvasGroup>();
				star.AddComponent<Collider2D>();
				// Stars sit 50 apart in x and zig-zag 30 in y: i = 1 gives Star2 at (150, 230, 0),
				// i = 2 gives Star3 at (200, 200, 0).
				star.transform.position = new Vector3(100 + 50 * i, 200 + 30 * (i % 2), 0);
			}
			game.fillingAnimationHolder = Make("FillingAnimation", window).AddComponent<Animator>();
			Make("CariesPS", game.fillingAnimationHolder.gameObject).AddComponent<ParticleSystem>();
			game.holeInToothImageHolder = Make("HoleInTooth", window).AddComponent<Image>();
			game.closeFillingWindowButton = Make("CloseButton", window).AddComponent<Button>();
			game.closeButtonFinishedAnimationHolder = Make("CloseButtonFinished", window);
			game.closeButtonFinishedAnimationHolder.SetActive(false);
			game.tutorialHolder = Make("Tutorial", window);
			Make("Hint", game.tutorialHolder).AddComponent<Animator>();
			game.tutorialHolder.SetActive(false);
			// The window is deactivated last, after its parts are set, so LoadLevel's wake skips
			// it and its scripts wake only when ShowPopUpMenu first activates it.
			window.SetActive(false);
		}
	}
}
