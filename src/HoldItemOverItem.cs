using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tool that is held over its target items; activeGameobject is the item it is held over, and
/// itemsDone marks each target item that the tool has finished.
/// </summary>
public class HoldItemOverItem : MonoBehaviour
{
	public List<GameObject> targetItems;
	public GameObject activeGameobject;
	public bool[] itemsDone;
	public GameObject finishedUsingItemMarkHolder;

	public bool CheckIfAllItemsAreFinished()
	{
		for (int i = 0; i < itemsDone.Length; i++)
		{
			if (!itemsDone[i])
				return false;
		}
		return true;
	}
}
