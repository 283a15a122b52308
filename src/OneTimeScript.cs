/*
 * Shows a one-time offer on the third gun (index 2 in the stat arrays, unlocked as gun 3), with
 * its damage, full price and quarter price, and pulsing price texts. Buying with enough coins
 * unlocks and selects the gun, takes the coins and refreshes the top bar and store. With too few
 * coins it opens the coin panel and asks for the closest offer covering the shortfall. While open
 * it sets Constants.Current_Scene to the offer screen and restores the earlier scene on leaving.
 */
using UnityEngine;

public class OneTimeScript : MonoBehaviour
{

    #region const

    /// <summary>
    /// Used only in the label text; the price comes from the 0.25 factor in setDetails, so changing
    /// this alone changes the text but not the price.
    /// </summary>
    private const int DISCOUNT_PERCENTAGE = 75;
    private const float tweenScale = 1.2f;
    private const float tweenTime = 0.25f;

    #endregion

    #region serializedFields
    [SerializeField]
    private GameObject[] Guns;

    #region text

    [SerializeField]
    private TextMesh txtDamage;

    [SerializeField]
    private TextMesh txtDiscountPercent;
    [SerializeField]
    private TextMesh txtOriginalPrice;
    [SerializeField]
    private TextMesh txtDiscountedPrice;

    #endregion

    [SerializeField]
    private GameObject boughtDialog;

    [SerializeField]
    private GameObject warningDialog;

    [SerializeField]
    private GameObject CoinBuyPanel;

    #endregion

    private int discountPrice;
    private Constants.Android_Scene Prev_Scene;

    public TopBarScript topBar;


    void OnEnable()
    {
        Prev_Scene = Constants.Current_Scene;
        Constants.Current_Scene = Constants.Android_Scene.ONETIMEOFFER;
    }



    void Start()
    {
        setDetails();
    }

    private void setDetails()
    {
        for (int i = 0; i < Guns.Length; i++)
        {
            Guns[i].SetActive(false);
        }

        Guns[2].SetActive(true);

        // Example: a price of 1000 gives 250, and 999 gives FloorToInt(249.75) = 249.
        discountPrice = Mathf.FloorToInt(STATCONSTANTS.gunCoinPrice[2] * 0.25f);
        txtDamage.text = "DAMAGE : " + STATCONSTANTS.gunAttack[2];
        txtDiscountPercent.text = DISCOUNT_PERCENTAGE + "% OFF";
        txtOriginalPrice.text = STATCONSTANTS.gunCoinPrice[2].ToString();
        txtDiscountedPrice.text = discountPrice.ToString();

        applyTweens();

    }

    private void OnBuy()
    {
        if (PreferenceManager.getPlayerCoins() >= discountPrice)
        {
            GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Buy:" + "Gun" + 3);
            PreferenceManager.setIsGunUnLocked(3, true);
            PreferenceManager.setSelectedGun(3);
            PreferenceManager.decrementPlayerCoins(discountPrice);
            PlayServicesManager.AllGunsUnlockedAchievementCheck();
            boughtDialog.SetActive(true);
            topBar.updateCashAndGems();
            topBar.storeScript.selectedGun(3);
            topBar.storeScript.Locks[2].SetActive(false);
        }
        else
        {
            Constants.CashSelected = false;
            Constants.isoneTimeOffer = true;
            CoinBuyPanel.SetActive(true);
            // This shortfall is positive because the balance is below the price here.
            int amt = discountPrice - PreferenceManager.getPlayerCoins();
            AdManager.showClosestOffer(true, amt);
        }
    }

    void OnClose()
    {
        // While the coin panel is open, a close only hides that panel; the next close asks for
        // confirmation.
        if (CoinBuyPanel.activeSelf)
        {
            CoinBuyPanel.SetActive(false);
            return;
        }

        warningDialog.SetActive(true);


    }

    void OnCloseYes()
    {
        warningDialog.SetActive(false);
    }

    /// <summary>
    /// OnCloseNo and OnContinue both hide the offer and restore the scene saved in OnEnable, while
    /// OnCloseYes only dismisses the warning and leaves the offer open.
    /// </summary>
    void OnCloseNo()
    {
        warningDialog.SetActive(false);
        gameObject.SetActive(false);
        Constants.Current_Scene = Prev_Scene;


    }

    void OnContinue()
    {
        warningDialog.SetActive(false);
        gameObject.SetActive(false);
        Constants.Current_Scene = Prev_Scene;


    }


	private void applyTweens()
	{
	    upDownTween(txtDiscountedPrice.gameObject);
        upDownTween(txtDiscountPercent.gameObject);
	}

    private void upDownTween(GameObject go)
    {
        LeanTween.scale(go, new Vector3(tweenScale, tweenScale, tweenScale), tweenTime).setLoopPingPong();
    }






}
