using UnityEngine;

/// <summary>
/// Sits on a mini-game's popup window.
/// </summary>
public class ItemGame : MonoBehaviour
{
	public void GameFinished()
	{
		GameObject.Find("Canvas").GetComponent<MenuManager>().ClosePopUpMenu(gameObject);
	}
}
