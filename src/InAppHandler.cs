using UnityEngine;
using System;
using SyvoFen;

/// <summary>
/// In-app purchases of gem (coin) and cash packs through Google billing. Quantities and product
/// ids are index-aligned. A paid purchase credits the pack, is consumed so it can be bought again,
/// and turns the ads off.
/// </summary>
public static class InAppHandler
{
	public static readonly int[] CoinsQuantityArray = new int[] { 15, 30, 75, 160, 275, 600, 1300 };
	public static readonly int[] CashQuantityArray = new int[] { 24000, 50000, 150000, 300000, 550000, 850000, 1500000 };

	public static readonly string[] CoinsInAppIDArray = new string[] { "gems_15", "gems_30", "gems_75", "gems_160", "gems_275", "gems_600", "gems_1300" };
	public static readonly string[] CashInAppIDArray = new string[] { "cash_24000", "cash_50000", "cash_150000", "cash_300000", "cash_550000", "cash_850000", "cash_1500000" };

	/// <summary>
	/// The amount of gems or cash just credited.
	/// </summary>
	public static event Action<int> CashPurchased;
	/// <summary>
	/// True when ads are to be turned off.
	/// </summary>
	public static event Action<bool> AdStatusRecieved;
	/// <summary>
	/// Answers the pending purchase only: its handlers are dropped once billing answers.
	/// </summary>
	public static event Action InAppCanceled;

	#region packs
	public static void Purchase_Coin0() { showCustomInApp(CoinsInAppIDArray[0]); }
	public static void Purchase_Coins1() { showCustomInApp(CoinsInAppIDArray[1]); }
	public static void Purchase_Coins2() { showCustomInApp(CoinsInAppIDArray[2]); }
	public static void Purchase_Coins3() { showCustomInApp(CoinsInAppIDArray[3]); }
	public static void Purchase_Coins4() { showCustomInApp(CoinsInAppIDArray[4]); }
	public static void Purchase_Coins5() { showCustomInApp(CoinsInAppIDArray[5]); }
	public static void Purchase_Coin6() { showCustomInApp(CoinsInAppIDArray[6]); }

	public static void Purchase_Cash1() { showCustomInApp(CashInAppIDArray[0]); }
	public static void Purchase_Cash2() { showCustomInApp(CashInAppIDArray[1]); }
	public static void Purchase_Cash3() { showCustomInApp(CashInAppIDArray[2]); }
	public static void Purchase_Cash4() { showCustomInApp(CashInAppIDArray[3]); }
	public static void Purchase_Cash5() { showCustomInApp(CashInAppIDArray[4]); }
	public static void Purchase_Cash6() { showCustomInApp(CashInAppIDArray[5]); }
	public static void Purchase_Cash7() { showCustomInApp(CashInAppIDArray[6]); }
	#endregion

	/// <summary>
	/// Asks billing for the product; the answer comes later through the billing events.
	/// </summary>
	public static void showCustomInApp(string id)
	{
		listen();
		Debug.Log("Purchasing " + id);
		GoogleIAB.purchaseProduct(id);
	}

	/// <summary>
	/// Removing before adding keeps exactly one subscription however often this runs.
	/// </summary>
	private static void listen()
	{
		GoogleIABManager.purchaseSucceededEvent -= onPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= onPurchaseFailed;
		GoogleIABManager.purchaseSucceededEvent += onPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += onPurchaseFailed;
	}

	private static void onPurchaseSucceeded(string sku)
	{
		InAppCanceled = null;
		int amount;
		string currency;
		int index = Array.IndexOf(CoinsInAppIDArray, sku);
		if (index >= 0)
		{
			amount = CoinsQuantityArray[index];
			currency = "Gems";
			PreferenceManager.incrementPlayerCoins(amount);
		}
		else
		{
			index = Array.IndexOf(CashInAppIDArray, sku);
			if (index < 0)
			{
				Debug.LogWarning("Unknown product purchased: " + sku);
				return;
			}
			amount = CashQuantityArray[index];
			currency = "Cash";
			PreferenceManager.incrementPlayerCash(amount);
		}

		SingeltonBase<GAManager>.Instance.LogBusinessEvent("IAP:" + sku, currency, amount);
		GoogleIAB.consumeProduct(sku);

		if (CashPurchased != null)
		{
			CashPurchased(amount);
		}
		if (AdStatusRecieved != null)
		{
			AdStatusRecieved(true);
		}
	}

	private static void onPurchaseFailed(string error)
	{
		Debug.Log("Purchase failed: " + error);
		Action canceled = InAppCanceled;
		InAppCanceled = null;
		if (canceled != null)
		{
			canceled();
		}
	}
}
