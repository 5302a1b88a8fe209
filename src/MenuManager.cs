using UnityEngine;

/// <summary>
/// Sits on the "Canvas": opens and closes the popup menus and loads scenes.
/// </summary>
public class MenuManager : MonoBehaviour
{
	public FacebookNativeAd mainSceneNativeAd;

	public void ShowPopUpMenu(GameObject menu)
	{
		menu.SetActive(true);
		menu.GetComponent<Menu>().IsOpen = true;
	}

	public void ClosePopUpMenu(GameObject menu)
	{
		menu.GetComponent<Menu>().IsOpen = false;
		// The closing animation ends by hiding the menu.
		menu.GetComponent<Menu>().ResetObject();
	}

	public void LoadSceneWithLoading(string levelName)
	{
		Application.LoadLevel(levelName);
	}
}
