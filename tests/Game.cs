using System;
using System.IO;
using Unity.Notifications.Android;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share the engine's static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a first launch of the start program on an empty prefs file and a phone with no
// reminders, nothing paid.
public class Game
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
	readonly StringWriter output = new StringWriter();

	public Game()
	{
		File.Delete(prefs);
		ZenvirixAndroidInApps.Instance.paid.Clear();
		AndroidNotificationCenter.pending.Clear();
		Console.SetOut(output);
		Program.Launch(prefs);
	}

	protected void Run(params string[] commands)
	{
		foreach (string command in commands)
			Program.Command(command);
	}

	// Quit (the engine saves the prefs) and launch again.
	protected void Relaunch()
	{
		PlayerPrefs.Save();
		Program.Launch(prefs);
	}

	protected string Output { get { return output.ToString(); } }

	protected static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static bool Locked(int character)
	{
		Transform lockImage = Find<LevelSelectManager>("LevelSelectManager").listOfLevels[character].transform.parent.Find("LockImage");
		return lockImage.GetComponent<Image>().enabled || lockImage.Find("Klapa").GetComponent<Image>().enabled;
	}

	protected static float Y(string name)
	{
		return ((RectTransform)GameObject.Find(name).transform).anchoredPosition.y;
	}
}
