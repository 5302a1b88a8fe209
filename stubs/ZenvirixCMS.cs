// Stand-in for the ad service, which is not on this machine: a rewarded video is always ready, and
// showing one or hiding the banner only prints what the service would do. It grants no reward.
using System;
using UnityEngine;

public class ZenvirixCMS
{
	public static ZenvirixCMS Instance = new ZenvirixCMS();

	// A ready video is offered through the character screen's watch-video popup.
	public void IsVideoRewardAvailable(int id)
	{
		LevelSelectManager.lsm.ShowVideoRewardPopup();
	}

	public void ShowVideoReward(int id)
	{
		Console.WriteLine("ads: rewarded video " + id + " would play");
	}

	public void HideBanner()
	{
		Console.WriteLine("ads: banner hidden");
	}
}

// Stand-in for the ad service's native ad component.
public class FacebookNativeAd : MonoBehaviour
{
	public void CancelLoading()
	{
		Console.WriteLine("ads: native ad loading cancelled");
	}

	public void RemoveAdCompletly()
	{
		gameObject.SetActive(false);
	}
}
