/*
 * Drives the top HUD bar. It shows cash, gems and XP level, and scales the energy and XP bars from
 * stored values. It also opens the cash/coin purchase panel, buys in-app packs sized to a
 * shortfall, and handles back navigation. Screen flow is shared through Constants statics:
 * Current_Scene, prevScene, CashSelected, EventStringStore and isEnergyBarTweening. tweenPlay
 * consumes energy, pulses the energy bar, shrinks it to the new level, and only then calls
 * storeScript.startLevelCode.
 */
using UnityEngine;
using System;

public class TopBarScript : MonoBehaviour {

    public GameObject btnBack;
    public static event Action onBackPressed;
    public GameObject energyBar;
    public GameObject xpBar;
    public TextMesh txtCashCount;
    public TextMesh txtGemCount;
    public TextMesh txtLevelCount;
    public GameObject MainMenu;
    public GameObject Store;
    public GameObject LevelSelect;
    public GameObject CashCoinsPanel;
    public GameObject levelComplete;
    public GameObject StoreMain;
    public GameObject StoreGunUpgrade;
    public GameObject StoreShipUpgrade;
    public GameObject StoreSpecialUpgrade;
    private bool isCash = false;
    private bool isGem = false;
    public InAppScreenHandler inAppScreen;
    /// <summary>
    /// When true, Update rescales the energy bar every frame; set through energyBarUpdate.
    /// </summary>
    bool isEnergyBarUpdating = false;
    public StoreScript storeScript;
    public GameObject UICamera;

    void Awake()
    {

    }
    void OnEnable()
    {
        if (UICamera != null)
            UICamera.SetActive(true);
        //EnergyBar Update
        updateBars();
        // Snaps the bar to entry 0 of its position array with zero duration.
        gameObject.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0,false,0.0f);

        // These subscriptions are removed again in OnDisable, so a disabled bar stops reacting to
        // purchases and ad status.
        InAppHandler.CashPurchased += OnCashGemsBought;
        InAppHandler.AdStatusRecieved += AdStatus;
        updateCashAndGems();
        updateXp();
        int xpLevel = PreferenceManager.getXpLevel();
        // Animates the level number from 0 up to the stored level in real time, then also writes
        // the final value directly.
        Methods.AnimateTextRealTime(this,txtLevelCount,0,xpLevel,0.2f);
        txtLevelCount.text = xpLevel.ToString();
    }
    void Update()
    {
        if (isEnergyBarUpdating)
            UpdateEnergy();
    }
    void OnDisable()
    {
        InAppHandler.CashPurchased -= OnCashGemsBought;
        InAppHandler.AdStatusRecieved -= AdStatus;
    }
    void OnCashGemsBought(int amount)
    {
        print("Coins bought" + amount);
        updateCashAndGems();
    }
    void AdStatus(bool status)
    {
        print("Ad Status = " + status);
        // Only a true status changes anything; false leaves the stored ad state and the banner
        // untouched.
        if (status)
        {
            PreferenceManager.AdsRemoved = true;
            AdManager.HideAdmobBanner();
        }
    }
    public void OnBuyCoinsCashClicked()
    {
        // Taps are ignored while the energy tween runs, so scene state cannot change while a level
        // is being started.
        if (Constants.isEnergyBarTweening)
            return;
        // If the panel is already open, returning early keeps prevScene from being overwritten
        // with CASHCOINPANEL, which would leave back with nowhere to go.
        if (CashCoinsPanel.activeSelf)
            return;
        btnBack.gameObject.SetActive(true);
        Constants.prevScene = Constants.Current_Scene;
        Constants.Current_Scene = Constants.Android_Scene.CASHCOINPANEL;
        SingeltonBase <GAManager>.Instance.LogDesignEvent("IAPStore");
        Debug.Log(Constants.Current_Scene);
        CashCoinsPanel.SetActive(true);
    }
    public void OnBuyCashClicked()
    {
        Constants.CashSelected = true;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPStore:AddCash");
        // prevScene is saved only when the panel is closed, so switching between cash and coins
        // inside the panel keeps the original return scene.
        if (CashCoinsPanel.activeSelf == false)
        {
            Constants.prevScene = Constants.Current_Scene;
        }
        Constants.Current_Scene = Constants.Android_Scene.CASHCOINPANEL;
        // Turning the panel off and on re-runs its OnDisable and OnEnable even when it is already
        // open, so it can refresh for the new CashSelected value.
        CashCoinsPanel.SetActive(false);
        CashCoinsPanel.SetActive(true);
        
        btnBack.SetActive(true);
    }
    public void OnBuyCoinClicked()
    {
        Constants.CashSelected = false;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPStore:AddCoins");
        if (CashCoinsPanel.activeSelf == false)
        {
            Constants.prevScene = Constants.Current_Scene;
        }
        Constants.Current_Scene = Constants.Android_Scene.CASHCOINPANEL;
        CashCoinsPanel.SetActive(false);
        CashCoinsPanel.SetActive(true);

        btnBack.SetActive(true);
    }
    public void showGemsDirect(int gems)
    {
        showGemsOffer(gems);
    }
    public void showCashDirect(int cash)
    {
        CashOffer(cash);
    }
    /// <summary>
    /// Buys the smallest gem pack that covers the shortfall. Example: 20 short buys the 30 pack.
    /// If even 1300 is not enough, nothing is bought and the event string is not extended.
    /// </summary>
    void showGemsOffer(int Reqgems)
    {
        // Each matched pack also appends "Coins<pack>:" to EventStringStore for analytics.
        // Example: Reqgems 100 fails 15, 30 and 75, matches 160, calls Purchase_Coins3 and appends
        // "Coins160:".
        if (15 >= Reqgems)
        {
            InAppHandler.Purchase_Coin0();
           Constants.EventStringStore = Constants.EventStringStore + "Coins"+15.ToString() + ":";
        }
        else if (30 >= Reqgems)
        {
            InAppHandler.Purchase_Coins1();
            Constants.EventStringStore = Constants.EventStringStore + "Coins" + 30.ToString() + ":";
        }
        else if (75 >= Reqgems)
        {
            InAppHandler.Purchase_Coins2();
            Constants.EventStringStore = Constants.EventStringStore + "Coins" + 75.ToString() + ":";
        }
        else if (160 >= Reqgems)
        {
            InAppHandler.Purchase_Coins3();
            Constants.EventStringStore = Constants.EventStringStore + "Coins" + 160.ToString() + ":";
        }
        else if (275 >= Reqgems)
        {
            InAppHandler.Purchase_Coins4();
            Constants.EventStringStore = Constants.EventStringStore + "Coins" + 275.ToString() + ":";
        }
        else if (600 >= Reqgems)
        {
            InAppHandler.Purchase_Coins5();
            Constants.EventStringStore = Constants.EventStringStore + "Coins" + 600.ToString() + ":";
        }
        else if (1300 >= Reqgems)
        {
            InAppHandler.Purchase_Coin6();
            Constants.EventStringStore = Constants.EventStringStore + "Coins" + 1300.ToString() + ":";
        }
        
        // Attached after the purchase call. On cancel it restores the back button and coin panel
        // and logs the built-up event string with "Fail". It then resets EventStringStore to
        // "Level<n>:Store:".
        InAppHandler.InAppCanceled += () =>
        {
            btnBack.gameObject.SetActive(true);
            Constants.CashSelected = false;
            CashCoinsPanel.SetActive(true);
            inAppScreen.OnBuyCoinClicked();
            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventStringStore + "Fail");
            Constants.EventStringStore = "Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:";

            return;
        };
    }
    void CashOffer(int ReqCash)
    {
        // Same ascending ladder for cash, from 24000 to 1500000. Example: ReqCash 60000 skips
        // 24000 and 50000, buys Purchase_Cash3 and appends "Cash150000:". Above 1500000 nothing is
        // bought or appended.
        if (24000 >= ReqCash)
        {
            InAppHandler.Purchase_Cash1();
            Constants.EventStringStore = Constants.EventStringStore + "Cash" + 24000.ToString() + ":";
        }
        else if (50000 >= ReqCash)
        {
            InAppHandler.Purchase_Cash2();
            Constants.EventStringStore = Constants.EventStringStore + "Cash" + 50000.ToString() + ":";
        }
        else if (150000 >= ReqCash)
        {
            InAppHandler.Purchase_Cash3();
            Constants.EventStringStore = Constants.EventStringStore + "Cash" + 150000.ToString() + ":";
        }
        else if (300000 >= ReqCash)
        {
            InAppHandler.Purchase_Cash4();
            Constants.EventStringStore = Constants.EventStringStore + "Cash" + 300000.ToString() + ":";
        }
        else if (550000 >= ReqCash)
        {
            InAppHandler.Purchase_Cash5();
            Constants.EventStringStore = Constants.EventStringStore + "Cash" + 550000.ToString() + ":";
        }
        else if (850000 >= ReqCash)
        {
            InAppHandler.Purchase_Cash6();
            Constants.EventStringStore = Constants.EventStringStore + "Cash" + 850000.ToString() + ":";
        }
        else if (1500000 >= ReqCash)
        {
            InAppHandler.Purchase_Cash7();
            Constants.EventStringStore = Constants.EventStringStore + "Cash" + 1500000.ToString() + ":";
        }
        
        // Cancel path for cash: reopens the panel through inAppScreen.OnBuyCashClicked, logs the
        // "Fail" event and resets the event string like the gem version.
        InAppHandler.InAppCanceled += () =>
        {
            btnBack.gameObject.SetActive(true);
            Constants.CashSelected = false;
            CashCoinsPanel.SetActive(true);
            inAppScreen.OnBuyCashClicked();
            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventStringStore + "Fail");
            Constants.EventStringStore = "Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:";

            return;
        };
    }
    void OnBackClicked()
    {      
        // Back is ignored during the energy tween. On level select it acts only when that screen
        // was reached from the menu.
        if (Constants.isEnergyBarTweening)
            return;
        if (Constants.Current_Scene == Constants.Android_Scene.LEVELSELECT)
        {
            if (!Constants.LevelSwitchFromMenu)
                return;
        }
       

        Debug.Log("Back");
        // Scenes not listed here make back do nothing.
        switch (Constants.Current_Scene)
        {
            
            case Constants.Android_Scene.MENU:
                // Back on the main menu quits the application.
                Application.Quit();
                break;
            case Constants.Android_Scene.CASHCOINPANEL:
                Debug.Log("Cash Panel");
                // With a MainMenu assigned, the back button is hidden only when returning to MENU
                // or NULL; other return scenes keep it visible.
                if (MainMenu != null)
                {
                    Debug.Log("PrevScne" + Constants.prevScene);
                    if (Constants.prevScene == Constants.Android_Scene.MENU || Constants.prevScene == Constants.Android_Scene.NULL)
                        btnBack.gameObject.SetActive(false);
                }
                // With levelComplete assigned, the back button is hidden whatever prevScene is.
                if (levelComplete != null)
                {
                    
                    btnBack.gameObject.SetActive(false);
                }
                // Restores the scene saved when the panel was opened.
                Constants.Current_Scene = Constants.prevScene;
                CashCoinsPanel.SetActive(false);
                break;
            case Constants.Android_Scene.STORE:
                // With levelComplete assigned, back in the store does nothing. Otherwise it
                // returns to the menu only once the store tutorial has been shown.
                if (levelComplete != null)
                {
                    
                }
                else if (PreferenceManager.getStoreTutorialShown())
                {
                    Store.gameObject.SetActive(false);
                    MainMenu.gameObject.SetActive(true);
                    btnBack.SetActive(false);
                    Constants.Current_Scene = Constants.Android_Scene.MENU;
                }
                Debug.Log("3");
                break;
            case Constants.Android_Scene.LEVELSELECT:
                // The menu layout returns to MENU; otherwise the level-complete layout reopens
                // levelComplete and sets LEVELFAILCOMPLETE.
                if (MainMenu != null)
                {
                    MainMenu.gameObject.SetActive(true);
                    LevelSelect.SetActive(false);
                    btnBack.SetActive(false);
                    Constants.Current_Scene = Constants.Android_Scene.MENU;
                }
                else if (levelComplete != null)
                {
                    levelComplete.SetActive(true);
                    LevelSelect.SetActive(false);
                    btnBack.SetActive(false);
                    Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
                }
                break;
        }

    }
    public void updateCashAndGems()
    {
        // Counts animate from the number currently displayed, so each TextMesh must already hold
        // an integer, or Convert.ToInt32 throws. The final values are then written at once.
        Methods.AnimateText(this, txtCashCount, System.Convert.ToInt32(txtCashCount.text), PreferenceManager.getPlayerCash(), 1.0f);
        Methods.AnimateText(this, txtGemCount, System.Convert.ToInt32(txtGemCount.text), PreferenceManager.getPlayerCoins(), 1.0f);
        
        txtCashCount.text = PreferenceManager.getPlayerCash().ToString();
        txtGemCount.text = PreferenceManager.getPlayerCoins().ToString();
    }
    public void updateBars()
    {
        updateXp();
        UpdateEnergy();
    }
    public void UpdateEnergy()
    {
        // The x scale is set directly to EnergyHandler's percent value, and y and z are forced
        // back to 1.
        energyBar.transform.localScale = new Vector3(EnergyHandler.GetInstance().getEnergyInPercent(), 1, 1);
    }
    public void energyBarUpdate(bool flag)
    {
        isEnergyBarUpdating = flag;
    }
    void updateXp()
    {
        // XP progress within the current level. Example: previous max 100, current max 300 and
        // player XP 250 give xp 150 and levelXp 200, so the bar scale is 0.75. When xp is 0 the
        // division is skipped and the scale is 0.
        int xp = PreferenceManager.getPlayerXP() - STATCONSTANTS.getPrevMaxXp();

        int levelXp = STATCONSTANTS.getCurrentMaxXp() - STATCONSTANTS.getPrevMaxXp();
        float XPvalue = 0;
        if (xp != 0)
            XPvalue = (float)xp / levelXp;

        // Only x changes; y and z keep their current scale.
        Vector3 xpVector = xpBar.transform.localScale;

        xpBar.transform.localScale = new Vector3(XPvalue, xpVector.y, xpVector.z);
    }

    public void tweenPlay()
    {
		Debug.Log ("TweenPplay");
        Debug.Log("Energy Tween Started");
		// Set before anything else so that OnBuyCoinsCashClicked and OnBackClicked ignore input
		// from here on.
		Constants.isEnergyBarTweening = true;
        // Energy is consumed first so that reduceEnergyBar reads the already reduced percent.
        EnergyHandler.Instance.consumeEnergyForLevel();
        Vector3 vect = energyBar.transform.localScale;
        // Stretches the bar's y scale to 5 over 0.25 seconds with one clamped repeat, then
        // continues in reduceEnergyBar.
        LeanTween.scale(energyBar, new Vector3(vect.x, 5, vect.z), 0.25f).setRepeat(1).setLoopClamp().setOnComplete(reduceEnergyBar);
        Debug.Log("tween startedbar");
    }

    void reduceEnergyBar()
    {
        Debug.Log("reduce energy bar");
        // Shrinks the bar to the new energy percent over 0.5 seconds, then starts the level
        // through storeScript.startLevelCode.
        Vector3 vect = new Vector3(EnergyHandler.GetInstance().getEnergyInPercent(), 1, 1);
        LeanTween.scale(energyBar, vect, 0.5f).setOnComplete(storeScript.startLevelCode);
    }
    
}
