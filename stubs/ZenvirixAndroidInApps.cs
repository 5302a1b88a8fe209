// Stand-in for the app store's billing, which is not on this machine: every purchase answers unpaid
// unless a test's own call has marked its SKU paid; a paid one is delivered to the scene's ShopManager.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZenvirixAndroidInApps
{
	public static ZenvirixAndroidInApps Instance = new ZenvirixAndroidInApps();
	internal HashSet<string> paid = new HashSet<string>();

	public void BuyInApp(string sku)
	{
		InAppBought(sku + "#0");
	}

	// A purchase is "SKU#order".
	public void InAppBought(string purchase)
	{
		string sku = purchase.Split('#')[0];
		if (!paid.Contains(sku))
		{
			Console.WriteLine("store: " + sku + " unpaid");
			return;
		}
		ShopManager shop = GameObject.Find("ShopManager").GetComponent<ShopManager>();
		switch (sku)
		{
			case "removeads": shop.RemoveAdsBought(); break;
			case "alllevels": shop.AllLevelsBought(); break;
			case "allitems": shop.AllItemsBought(); break;
			case "fullgame": shop.FullGameBought(); break;
		}
	}
}
