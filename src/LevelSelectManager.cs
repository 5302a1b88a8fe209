/*
 * Runs a character-select screen in which each entry in listOfLevels is a character button. On
 * Awake it hides the lock overlays of unlocked characters. On click it either starts the level or,
 * for a locked character, records which one was clicked and asks whether a rewarded video is
 * available. Unlock state comes from GlobalVariables and a stored PlayerPrefs string, and the same
 * test is repeated in CheckLevels and SelectCharacter. An accepted choice disables Canvas input
 * and plays the character's animation, and after a delay SelectCharacterCoroutine loads the
 * "Level" scene through the MenuManager on the Canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectManager : MonoBehaviour {

	/// <summary>
	/// Indexed by character: entry i is the button for character i, and its parent holds the
	/// Animator and the LockImage/Klapa overlays. CheckLevels and SelectCharacter index up to 7, so
	/// at least eight entries are needed.
	/// </summary>
	public List<GameObject> listOfLevels;
    public GameObject scrollRectHolder;
	public Vector3[] characterPositions;
	public GameObject homeButton, soundButton;
	public GameObject currentLevelParticle;
	/// <summary>
	/// SelectCharacterCoroutine deactivates all of these before the scene switch.
	/// </summary>
	public GameObject[] particles;
	public MenuManager menuManager;
	/// <summary>
	/// Static handle to this instance, assigned at the end of Awake, so it is null until then.
	/// </summary>
	public static LevelSelectManager lsm;

    public GameObject watchVideoPopup;
    // Use this for initialization
    void Awake ()
	{
		// Runs before lsm is assigned, so nothing reached from here can use LevelSelectManager.lsm
		// yet.
		CheckLevels ();

		if (GlobalVariables.removeAdsOwned)
		{
			// With ads removed, both buttons move to y = -100 and keep their own x, because the
			// old anchoredPosition is read before it is replaced.
			homeButton.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (homeButton.GetComponent<RectTransform> ().anchoredPosition.x , -100);
			soundButton.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (soundButton.GetComponent<RectTransform> ().anchoredPosition.x, -100);
		}
		lsm = this;
	}
	/// <summary>
	/// Only ever hides lock overlays and never shows them. Entries 0 and 1 are unlocked
	/// unconditionally. Entries 2 to 7 are unlocked if their characterLocks slot holds that
	/// character's own key string, or allLevelsOwned is set, or PlayerPrefs "svinivoi" equals
	/// "jeste". A missing PlayerPrefs key returns an empty string, so that test fails.
	/// </summary>
	void CheckLevels()
	{
		// kl (0)/ kl 2(1) su otkljucani
		listOfLevels[0].transform.parent.Find ("LockImage").GetComponent<Image> ().enabled = false;
		listOfLevels[1].transform.parent.Find ("LockImage").GetComponent<Image> ().enabled = false;
		// Both the LockImage and its Klapa child must be turned off, because disabling the parent
		// Image leaves the child's Image still drawn.
		listOfLevels[0].transform.parent.Find ("LockImage/Klapa").GetComponent<Image> ().enabled = false;
		listOfLevels[1].transform.parent.Find ("LockImage/Klapa").GetComponent<Image> ().enabled = false;

		// Same three-way test as case 2 in SelectCharacter. Keep the two in step, or the overlay
		// shown and the result of a click will disagree.
		if (GlobalVariables.characterLocks [2] == "sugi" || GlobalVariables.allLevelsOwned || PlayerPrefs.GetString("svinivoi") == "jeste") // provera da li je pusi unlocked logikom, video ili svi unlockovani
		{
			listOfLevels [2].transform.parent.Find ("LockImage").GetComponent<Image> ().enabled = false;
			listOfLevels [2].transform.parent.Find ("LockImage/Klapa").GetComponent<Image> ().enabled = false;
		}

		if (GlobalVariables.characterLocks [3] == "bugi" || GlobalVariables.allLevelsOwned || PlayerPrefs.GetString("svinivoi") == "jeste") // provera da li je mita unlocked logikom, video ili svi unlockovani
		{
			listOfLevels [3].transform.parent.Find ("LockImage").GetComponent<Image> ().enabled = false;
			listOfLevels [3].transform.parent.Find ("LockImage/Klapa").GetComponent<Image> ().enabled = false;
		}

		if (GlobalVariables.characterLocks [4] == "botko" || GlobalVariables.allLevelsOwned || PlayerPrefs.GetString("svinivoi") == "jeste") // provera da li je botko unlocked logikom, video ili svi unlockovani
		{
			listOfLevels [4].transform.parent.Find ("LockImage").GetComponent<Image> ().enabled = false;
			listOfLevels [4].transform.parent.Find ("LockImage/Klapa").GetComponent<Image> ().enabled = false;
		}

		if (GlobalVariables.characterLocks [5] == "smotko" || GlobalVariables.allLevelsOwned || PlayerPrefs.GetString("svinivoi") == "jeste") // provera da li je smotko unlocked logikom, video ili svi unlockovani
		{
			listOfLevels [5].transform.parent.Find ("LockImage").GetComponent<Image> ().enabled = false;
			listOfLevels [5].transform.parent.Find ("LockImage/Klapa").GetComponent<Image> ().enabled = false;
		}

		if (GlobalVariables.characterLocks [6] == "tatko" || GlobalVariables.allLevelsOwned || PlayerPrefs.GetString("svinivoi") == "jeste") // provera da li je tatko unlocked logikom, video ili svi unlockovani
		{
			listOfLevels [6].transform.parent.Find ("LockImage").GetComponent<Image> ().enabled = false;
			listOfLevels [6].transform.parent.Find ("LockImage/Klapa").GetComponent<Image> ().enabled = false;
		}

		if (GlobalVariables.characterLocks [7] == "ratko" || GlobalVariables.allLevelsOwned || PlayerPrefs.GetString("svinivoi") == "jeste")
		{
			listOfLevels [7].transform.parent.Find ("LockImage").GetComponent<Image> ().enabled = false;
			listOfLevels [7].transform.parent.Find ("LockImage/Klapa").GetComponent<Image> ().enabled = false;
		}
	}
	#region Clicks
    /// <summary>
    /// Button handler. The index is stored in selectedCharacterIndex before any check, so a click
    /// on a locked character also overwrites it, and an index outside 0 to 7 changes only that
    /// value. Cases 0 and 1 start the level without a lock check.
    /// </summary>
    public void SelectCharacter(int index)
    {
		GlobalVariables.selectedCharacterIndex = index;
		switch (index)
		{
        case 0:
				SoundManager.PlaySound ("CharacterSelected");
				// Turning off the Canvas raycaster blocks further clicks, so a second selection
				// cannot start another coroutine. Nothing in this class turns it back on.
				GameObject.Find ("Canvas").GetComponent<GraphicRaycaster> ().enabled = false;
				// Layer 0 with normalized time 0 restarts the animation from its first frame, even
				// if it is already playing.
				listOfLevels [GlobalVariables.selectedCharacterIndex].transform.parent.GetComponent<Animator> ().Play ("CharacterSelected", 0, 0);
				StartCoroutine (SelectCharacterCoroutine ());
				break;
		case 1:
				SoundManager.PlaySound ("CharacterSelected");
				GameObject.Find ("Canvas").GetComponent<GraphicRaycaster> ().enabled = false;
				listOfLevels [GlobalVariables.selectedCharacterIndex].transform.parent.GetComponent<Animator> ().Play ("CharacterSelected", 0, 0);
				StartCoroutine (SelectCharacterCoroutine ());
				break;
		case 2:
				if (GlobalVariables.characterLocks [2] == "sugi" || GlobalVariables.allLevelsOwned || PlayerPrefs.GetString("svinivoi") == "jeste") {
					SoundManager.PlaySound ("CharacterSelected");
					GameObject.Find ("Canvas").GetComponent<GraphicRaycaster> ().enabled = false;
					listOfLevels [GlobalVariables.selectedCharacterIndex].transform.parent.GetComponent<Animator> ().Play ("CharacterSelected", 0, 0);
					StartCoroutine (SelectCharacterCoroutine ());
				} else {
                    // Locked path: videoCharacterIndex and watchingVideoForCharacter record which
                    // character was clicked while locked. The call with 6 asks whether a video is
                    // available, and ShowVideoReward passes the same 6.
                    GlobalVariables.videoCharacterIndex = 2;
                    GlobalVariables.watchingVideoForCharacter = true;
                    ZenvirixCMS.Instance.IsVideoRewardAvailable(6);
					// The animation targets listOfLevels[2] through selectedCharacterIndex, which
					// was set at the top of the method.
					listOfLevels [GlobalVariables.selectedCharacterIndex].transform.parent.GetComponent<Animator> ().Play ("CharacterLocked", 0, 0);
				SoundManager.PlaySound ("WrongFruitBlenderedSound");
				}
				break;
		case 3:
				// Same unlock test as index 3 in CheckLevels; the pattern repeats for cases 4 to 7
				// with their own key strings.
				if (GlobalVariables.characterLocks [3] == "bugi" || GlobalVariables.allLevelsOwned || PlayerPrefs.GetString("svinivoi") == "jeste") {
					SoundManager.PlaySound ("CharacterSelected");
					GameObject.Find ("Canvas").GetComponent<GraphicRaycaster> ().enabled = false;
					listOfLevels [GlobalVariables.selectedCharacterIndex].transform.parent.GetComponent<Animator> ().Play ("CharacterSelected", 0, 0);
					StartCoroutine (SelectCharacterCoroutine ());
				} else {
                    GlobalVariables.videoCharacterIndex = 3;
                    GlobalVariables.watchingVideoForCharacter = true;
                    ZenvirixCMS.Instance.IsVideoRewardAvailable(6);
					listOfLevels [GlobalVariables.selectedCharacterIndex].transform.parent.GetComponent<Animator> ().Play ("CharacterLocked", 0, 0);
				SoundManager.PlaySound ("WrongFruitBlenderedSound");
				}
				break;
		case 4:
				if (GlobalVariables.characterLocks [4] == "botko" || GlobalVariables.allLevelsOwned || PlayerPrefs.GetString("svinivoi") == "jeste") {
					SoundManager.PlaySound ("CharacterSelected");
					GameObject.Find ("Canvas").GetComponent<GraphicRaycaster> ().enabled = false;
					listOfLevels [GlobalVariables.selectedCharacterIndex].transform.parent.GetComponent<Animator> ().Play ("CharacterSelected", 0, 0);
					StartCoroutine (SelectCharacterCoroutine ());
				} else {
                    GlobalVariables.videoCharacterIndex = 4;
                    GlobalVariables.watchingVideoForCharacter = true;
                    ZenvirixCMS.Instance.IsVideoRewardAvailable(6);
					listOfLevels [GlobalVariables.selectedCharacterIndex].transform.parent.GetComponent<Animator> ().Play ("CharacterLocked", 0, 0);
				SoundManager.PlaySound ("WrongFruitBlenderedSound");
				}
				break;
		case 5:
				if (GlobalVariables.characterLocks [5] == "smotko" || GlobalVariables.allLevelsOwned || PlayerPrefs.GetString("svinivoi") == "jeste") {
					SoundManager.PlaySound ("CharacterSelected");
					GameObject.Find ("Canvas").GetComponent<GraphicRaycaster> ().enabled = false;
					listOfLevels [GlobalVariables.selectedCharacterIndex].transform.parent.GetComponent<Animator> ().Play ("CharacterSelected", 0, 0);
					StartCoroutine (SelectCharacterCoroutine ());
				} else {
                    GlobalVariables.videoCharacterIndex = 5;
                    GlobalVariables.watchingVideoForCharacter = true;
                    ZenvirixCMS.Instance.IsVideoRewardAvailable(6);
					listOfLevels [GlobalVariables.selectedCharacterIndex].transform.parent.GetComponent<Animator> ().Play ("CharacterLocked", 0, 0);
				SoundManager.PlaySound ("WrongFruitBlenderedSound");
				}
				break;
		case 6:
				if (GlobalVariables.characterLocks [6] == "tatko" || GlobalVariables.allLevelsOwned || PlayerPrefs.GetString("svinivoi") == "jeste") {
					SoundManager.PlaySound ("CharacterSelected");
					GameObject.Find ("Canvas").GetComponent<GraphicRaycaster> ().enabled = false;
					listOfLevels [GlobalVariables.selectedCharacterIndex].transform.parent.GetComponent<Animator> ().Play ("CharacterSelected", 0, 0);
					StartCoroutine (SelectCharacterCoroutine ());
				} else {
                    GlobalVariables.videoCharacterIndex = 6;
                    GlobalVariables.watchingVideoForCharacter = true;
                    ZenvirixCMS.Instance.IsVideoRewardAvailable(6);
					listOfLevels [GlobalVariables.selectedCharacterIndex].transform.parent.GetComponent<Animator> ().Play ("CharacterLocked", 0, 0);
				SoundManager.PlaySound ("WrongFruitBlenderedSound");
				}
				break;
			case 7:
				if (GlobalVariables.characterLocks [7] == "ratko" || GlobalVariables.allLevelsOwned || PlayerPrefs.GetString("svinivoi") == "jeste") {
					SoundManager.PlaySound ("CharacterSelected");
					GameObject.Find ("Canvas").GetComponent<GraphicRaycaster> ().enabled = false;
					listOfLevels [GlobalVariables.selectedCharacterIndex].transform.parent.GetComponent<Animator> ().Play ("CharacterSelected", 0, 0);
					StartCoroutine (SelectCharacterCoroutine ());
				} else {
                    GlobalVariables.videoCharacterIndex = 7;
                    GlobalVariables.watchingVideoForCharacter = true;
                    ZenvirixCMS.Instance.IsVideoRewardAvailable(6);
					listOfLevels [GlobalVariables.selectedCharacterIndex].transform.parent.GetComponent<Animator> ().Play ("CharacterLocked", 0, 0);
				SoundManager.PlaySound ("WrongFruitBlenderedSound");
				}
				break;
		}
    }

	IEnumerator SelectCharacterCoroutine()
	{
		// Finds MenuManager on the object named Canvas rather than using the menuManager field,
		// and cancels native ad loading only when an ad is set.
		if (GameObject.Find ("Canvas").GetComponent<MenuManager> ().mainSceneNativeAd != null) {
			GameObject.Find ("Canvas").GetComponent<MenuManager> ().mainSceneNativeAd.CancelLoading ();
		}
		
		// Deactivates every particle object before the wait, so they are gone while the selection
		// animation plays.
		for (int i = 0; i < particles.Length; i++)
		{
			particles [i].SetActive (false);
		}
	
		// WaitForSeconds counts scaled time, so with Time.timeScale at 0 this wait never ends.
		yield return new WaitForSeconds (1.2f);
		// Set before LoadSceneWithLoading is called, so the flag is already true when that call
		// runs.
		GlobalVariables.playLoadingDepart = true;
		GameObject.Find ("Canvas").GetComponent<MenuManager> ().LoadSceneWithLoading ("Level");
	}

    #endregion

    #region PopUps
    /// <summary>
    /// Uses the inspector-assigned menuManager, whereas the coroutine finds MenuManager on the
    /// Canvas object.
    /// </summary>
    public void ShowVideoRewardPopup()
    {
        menuManager.ShowPopUpMenu(watchVideoPopup);
    }
    public void CloseVideoRewardPopup()
    {
        menuManager.ClosePopUpMenu(watchVideoPopup);
    }
    #endregion

    #region WatchVideoForCharacter
    /// <summary>
    /// Passes the same 6 used by the availability check in SelectCharacter. The character clicked
    /// was stored in GlobalVariables.videoCharacterIndex when its locked button was pressed.
    /// </summary>
    public void ShowVideoReward()
    {
        ZenvirixCMS.Instance.ShowVideoReward(6);
    }
    #endregion
}
