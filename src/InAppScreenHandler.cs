using UnityEngine;

/// <summary>
/// The cash/gems panel: a coins tab and a cash tab, each with a row of pack buttons. A pack button
/// sends OnPackPressed with its index into the open tab's packs.
/// </summary>
public class InAppScreenHandler : MonoBehaviour
{
	public GameObject coinsTab;
	public GameObject cashTab;

	private bool isCashOpen;

	void OnEnable()
	{
		showTab(Constants.CashSelected);
	}

	public void OnBuyCoinClicked()
	{
		Constants.CashSelected = false;
		open(false);
	}

	public void OnBuyCashClicked()
	{
		Constants.CashSelected = true;
		open(true);
	}

	/// <summary>
	/// Opened from another screen, the panel records it, so back returns there.
	/// </summary>
	void open(bool cash)
	{
		if (Constants.Current_Scene != Constants.Android_Scene.CASHCOINPANEL)
		{
			Constants.prevScene = Constants.Current_Scene;
			Constants.Current_Scene = Constants.Android_Scene.CASHCOINPANEL;
		}
		showTab(cash);
	}

	/// <summary>
	/// Buys pack index (0 is the smallest) of the open tab.
	/// </summary>
	public void OnPackPressed(int index)
	{
		string[] ids = isCashOpen ? InAppHandler.CashInAppIDArray : InAppHandler.CoinsInAppIDArray;
		if (index < 0 || index >= ids.Length)
		{
			Debug.LogWarning("No pack " + index);
			return;
		}
		InAppHandler.showCustomInApp(ids[index]);
	}

	void showTab(bool cash)
	{
		isCashOpen = cash;
		coinsTab.SetActive(!cash);
		cashTab.SetActive(cash);
	}
}
