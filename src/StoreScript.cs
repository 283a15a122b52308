/*
 * Runs a store screen with three sliding sections: guns, player health and power, and special
 * powers. It reads and writes saved player state through PreferenceManager and shows balances
 * through the top bar. Tapping an item records it in SelectedGun (guns) or SelectedValue (other
 * upgrades) and fills the shared detail panel through setTitleAndDetail, setPriceAndImage and
 * setCurrentAndNext. OnUpdate or OnBuy then spends coins or cash on that selection. OnNext and
 * OnPrevious move CurrentScreen between sections and clear the selection and the panel. Static
 * events let other code follow certain presses while the store tutorial has not yet been shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoreScript : MonoBehaviour
{
	/// <summary>
	/// These values match the coinItem flag of setPriceAndImage: false shows the cash icon and true
	/// shows the coin icon. Call sites here pass literal true or false rather than these names.
	/// </summary>
	public const bool CASH = false;

	public const bool COIN = true;

	/// <summary>
	/// For every section tween in this class, position 0 is used for the section in view and
	/// position 1 for a section moved out of the way.
	/// </summary>
	public AnimateTweenUsingPositionArray GunSection;

	public AnimateTweenUsingPositionArray HealthAndPower;

	public AnimateTweenUsingPositionArray SpecialPowerSection;

	public TextMesh Title;

	/// <summary>
	/// World positions are recorded in Start, before any tween in this class moves the sections.
	/// </summary>
	private Vector3 OrignalGunSection;

	private Vector3 OrignalHealthSection;

	private Vector3 OrignalSpecialPower;

	public tk2dButton UpdateBtn;

	public TextMesh Current;

	public TextMesh Next;

	private string CurrentGun;

	/// <summary>
	/// Selects the branch OnUpdate runs: 1 is CurrentGun attack, 2 airstrike, 3 invulnerability, 4
	/// mines, 5 health, 6 power capacity and 7 laser. disableDetails sets it to -1, which matches
	/// no branch.
	/// </summary>
	private int SelectedValue;

	/// <summary>
	/// Holds gun id 1 to 8 of the last tapped gun, or -1 after OnNext or OnPrevious. Every use
	/// subtracts one to index Locks and the STATCONSTANTS arrays.
	/// </summary>
	private int SelectedGun;

	public TextMesh txtCoin;

	public TextMesh txtCash;

	/// <summary>
	/// Holds the price of the non-gun upgrade last tried in OnUpdate. It is read back to compute
	/// the shortfall when funds are too low.
	/// </summary>
	private int reqValue;

	private int reqCoins;

	public GameObject ImagePricePanel;

	public GameObject imgCoin;

	public GameObject imgCash;

	public TextMesh txtPrice;

	public GameObject CurrentTitle;

	public GameObject NextTitle;

	public TextMesh txtTitle;

	public TextMesh txtItemDetail;

	public GameObject btnBuy;

	public GameObject BtnPlay1;

	public GameObject BtnPlay2;

	public GameObject BtnNext;

	public GameObject BtnPrev;

	public GameObject BtnBack;

	/// <summary>
	/// Locks and Selected are indexed by gun id minus one, and the loops below walk them up to
	/// STATCONSTANTS.TOTAL_GUNS. Each array therefore needs at least that many entries.
	/// </summary>
	public GameObject[] Locks;

	public GameObject[] Selected;

	public GameObject tutorial;

	public StoreTutorial tutScript;

	public GameObject btnRight;

	public GameObject btnLeft;

	public GameObject GPanel1;

	public GameObject GPanel2;

	public TopBarScript topBar;

	public GameObject EnergyWarningDialog;

	public GameObject oneTimeDialog;

	public MainMenu menuScript;

	/// <summary>
	/// Counts OnNext presses only while the tutorial is pending. OnNextPressed fires on exactly the
	/// second press.
	/// </summary>
	private int nextPressCount;

	/// <summary>
	/// OnNext sets this once CurrentScreen reaches 4, and OnPrevious clears it. When the store was
	/// opened from the menu, it triggers the hand-off to the menu's play action.
	/// </summary>
	private bool canSwitch;

	/// <summary>
	/// Section index: 1 is guns, 2 is health and power, 3 is special powers, and 4 is past the last
	/// section. reset sets it to 2 so that its OnPrevious call lands on 1.
	/// </summary>
	private int CurrentScreen = 1;

	/// <summary>
	/// OnStoreClosed is raised by both closing paths, startLevelCode and the menu branch of OnBack.
	/// The other events below are raised only while PreferenceManager reports the store tutorial as
	/// not shown.
	/// </summary>
	public static event Action OnStoreClosed;

	public static event Action OnGun1Pressed;

	public static event Action OnGun1UpgradePressed;

	public static event Action OnNextPressed;

	public static event Action OnAirstrikePressed;

	public static event Action OnAirstrikeUpgraded;

	private void Start()
	{
		// The tween components must be assigned before Start runs, or these reads throw.
		this.OrignalGunSection = this.GunSection.gameObject.transform.position;
		this.OrignalHealthSection = this.HealthAndPower.gameObject.transform.position;
		this.OrignalSpecialPower = this.SpecialPowerSection.gameObject.transform.position;
	}

	/// <summary>
	/// Runs each time the store object becomes active, so all the refresh steps below repeat on
	/// every opening.
	/// </summary>
	private void OnEnable()
	{
		this.topBar.gameObject.SetActive(true);
		this.updateBars();
		AdManager.ShowPHContent("store_open");
		// Once the tutorial is done, its object is hidden and tutScript's colliders are enabled.
		// Both gun-panel arrows then pulse in a looping ping-pong scale to 1.2 over 0.25 seconds.
		if (PreferenceManager.getStoreTutorialShown())
		{
			this.tutorial.SetActive(false);
			this.tutScript.enableColliders();
			GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store");
			GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:Guns");
			LeanTween.scale(this.btnRight, new Vector3(1.2f, 1.2f, 1.2f), 0.25f).setLoopPingPong();
			LeanTween.scale(this.btnLeft, new Vector3(1.2f, 1.2f, 1.2f), 0.25f).setLoopPingPong();
		}
		else
		{
			this.tutorial.SetActive(true);
			GA.API.Design.NewEvent("StoreTutorialStart");
			GA.API.Design.NewEvent("StoreTutorialStart:IntroDialog1");
		}
		// When the store is entered from a level rather than the menu, Prev and Back are hidden.
		// OnNext and OnPrevious then manage Play, Next and Prev themselves.
		if (!Constants.StoreFromMenu)
		{
			this.BtnPrev.gameObject.SetActive(false);
			this.BtnBack.SetActive(false);
		}
		Constants.IsFirstTime = true;
		// Lock icons and the selected-gun mark are refreshed from saved data before reset. reset
		// may reselect the saved gun, which relies on those marks.
		this.btnBuy.SetActive(false);
		this.checkGunsUnlocked();
		this.checkGunSelected();
		this.updateCashCoin();
		this.reset();
		int levelNumber = PreferenceManager.getLevelNumber();
		// The one-time offer is tied to level 3. setOTOAvailed is saved before the gun 3 check, so
		// the offer is consumed even when gun 3 is already unlocked and no dialog appears.
		if (!PreferenceManager.getOTOAvailed() && levelNumber == 3)
		{
			PreferenceManager.setOTOAvailed();
			if (!PreferenceManager.getIsGunUnLocked(3))
			{
				// The coroutine is started by its name as a string, so renaming oneTimeRoutine
				// without changing this string stops the dialog from appearing and raises no
				// compile error.
				base.StartCoroutine("oneTimeRoutine");
			}
		}
		// Incremented on every enable, whether or not the offer ran.
		PreferenceManager.OTOCounter++;
	}

	private IEnumerator oneTimeRoutine()
	{
		// The dialog appears one second after the store opens. WaitForSeconds counts scaled time,
		// so a time scale of zero would hold it back.
		yield return new WaitForSeconds(1f);
		this.oneTimeDialog.SetActive(true);
		yield break;
	}

	/// <summary>
	/// Trace: CurrentScreen becomes 2, both other sections move to position 1, and OnPrevious then
	/// decrements to 1. That shows the guns section, sets the screen-1 buttons and clears the
	/// detail panel.
	/// </summary>
	private void reset()
	{
		this.CurrentScreen = 2;
		this.SpecialPowerSection.MoveToPostion(1, false, 0f);
		this.HealthAndPower.MoveToPostion(1, false, 0f);
		this.NextTitle.gameObject.SetActive(false);
		this.CurrentTitle.gameObject.SetActive(false);
		this.OnPrevious();
		// After the tutorial, the saved gun is passed to selectedGun. Its tap handler fills the
		// detail panel that OnPrevious just cleared and saves the same gun again.
		if (PreferenceManager.getStoreTutorialShown())
		{
			this.selectedGun(PreferenceManager.getSelectedGun());
		}
	}

	public void updateBars()
	{
		this.topBar.updateBars();
	}

	private void UpdateEnergy()
	{
		this.topBar.UpdateEnergy();
	}

	/// <summary>
	/// Leaves the store for gameplay. It hides the store, the top bar and the top bar's UI camera
	/// if one is set, clears the detail panel and raises OnStoreClosed.
	/// </summary>
	public void startLevelCode()
	{
		// Clearing this flag lets OnBack start a new play tween the next time the store is used
		// from a level.
		Constants.isEnergyBarTweening = false;
		UnityEngine.Debug.Log("Energy tween : " + Constants.isEnergyBarTweening);
		if (this.topBar.UICamera != null)
		{
			this.topBar.UICamera.SetActive(false);
		}
		base.gameObject.SetActive(false);
		this.topBar.gameObject.SetActive(false);
		this.disableDetails();
		if (StoreScript.OnStoreClosed != null)
		{
			StoreScript.OnStoreClosed();
		}
		Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
	}

	/// <summary>
	/// From the menu, Back closes the store and shows the menu. From a level, Back acts as Play and
	/// needs energy. It doesn't start a second energy tween while one is still running.
	/// </summary>
	public void OnBack()
	{
		if (Constants.StoreFromMenu)
		{
			base.gameObject.SetActive(false);
			this.menuScript.gameObject.SetActive(true);
			this.topBar.btnBack.SetActive(false);
			this.disableDetails();
			if (StoreScript.OnStoreClosed != null)
			{
				StoreScript.OnStoreClosed();
			}
			Constants.Current_Scene = Constants.Android_Scene.MENU;
		}
		else
		{
			GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:PlayButton");
			if (EnergyHandler.Instance.isEnergyAvailable())
			{
				if (!Constants.isEnergyBarTweening)
				{
					this.topBar.tweenPlay();
				}
			}
			else
			{
				UnityEngine.Debug.Log("EnergyNotAvailable");
				this.EnergyWarningDialog.SetActive(true);
			}
		}
	}

	/// <summary>
	/// A refill costs Constants.REFILL_COST_GEM coins and fills energy completely. If the player is
	/// short, the top bar is shown the gap instead; for a cost of 10 and 4 coins it receives 6. The
	/// dialog closes in both cases.
	/// </summary>
	private void EnergyWarningDialogYesButtonCallback()
	{
		if (PreferenceManager.getPlayerCoins() >= Constants.REFILL_COST_GEM)
		{
			EnergyHandler.Instance.fillFullEnergy();
			PreferenceManager.decrementPlayerCoins(Constants.REFILL_COST_GEM);
			this.UpdateEnergy();
			this.updateCashCoin();
		}
		else
		{
			// CashSelected is set to match the shortfall's currency before the top bar is called.
			// false goes with coins and showGemsDirect, true with cash and showCashDirect, and
			// every shortfall path in this class uses the same pairing.
			Constants.CashSelected = false;
			this.topBar.showGemsDirect(Constants.REFILL_COST_GEM - PreferenceManager.getPlayerCoins());
		}
		this.EnergyWarningDialog.SetActive(false);
	}

	private void EnergyWarningDialogCancelButtonCallback()
	{
		this.EnergyWarningDialog.SetActive(false);
	}

	/// <summary>
	/// The two gun panels and the two arrows are switched as pairs, so exactly one panel and the
	/// arrow leading to the other panel are visible. disableDetails clears SelectedValue and the
	/// detail panel but leaves SelectedGun as it is.
	/// </summary>
	private void OnGunsRight()
	{
		this.btnRight.SetActive(false);
		this.btnLeft.SetActive(true);
		this.GPanel1.SetActive(false);
		this.GPanel2.SetActive(true);
		this.disableDetails();
	}

	private void OnGunsLeft()
	{
		this.btnRight.SetActive(true);
		this.btnLeft.SetActive(false);
		this.GPanel1.SetActive(true);
		this.GPanel2.SetActive(false);
		this.disableDetails();
	}

	/// <summary>
	/// Two independent chains run in order: the SelectedValue branch first, then the SelectedGun
	/// branch if it is not -1. A selection that should not act has to be -1. Within each branch the
	/// price is read, checked, spent after the upgrade is saved, and then shown again for the new
	/// level.
	/// </summary>
	public void OnUpdate()
	{
		if (this.SelectedValue == 1)
		{
			// Raises the attack of CurrentGun by 10 and shows the new value and that value plus
			// 10.
			PreferenceManager.upgradeAirGunAttack(this.CurrentGun, 10);
			this.Current.text = PreferenceManager.getAirGunAttack(this.CurrentGun).ToString();
			this.Next.text = (PreferenceManager.getAirGunAttack(this.CurrentGun) + 10).ToString();
		}
		else if (this.SelectedValue == 2)
		{
			this.reqValue = this.getAirstrikeCost();
			if (PreferenceManager.getPlayerCoins() >= this.reqValue)
			{
				PreferenceManager.upgradeAirStrikeLevel(SC.SPECIAL_POWER_STEP);
				PreferenceManager.decrementPlayerCoins(this.reqValue);
				this.setPriceAndImage(true, this.getAirstrikeCost());
				this.updateCashCoin();
				this.setCurrentAndNext(PreferenceManager.getAirStrikeLevel(), SC.SPECIAL_POWER_STEP);
				// During the tutorial a successful airstrike upgrade raises OnAirstrikeUpgraded.
				// Afterwards the purchase is reported through GA with the level number instead.
				if (!PreferenceManager.getStoreTutorialShown())
				{
					if (StoreScript.OnAirstrikeUpgraded != null)
					{
						StoreScript.OnAirstrikeUpgraded();
					}
				}
				else
				{
					GA.API.Design.NewEvent(string.Concat(new object[]
					{
						"Level",
						PreferenceManager.getLevelNumber().ToString(),
						":Store:UpgradePlayer:Upgrade:Airstrike"
					}));
				}
			}
			else
			{
				Constants.CashSelected = false;
				this.topBar.showGemsDirect(this.reqValue - PreferenceManager.getPlayerCoins());
			}
		}
		else if (this.SelectedValue == 3)
		{
			this.reqValue = this.getInvulCost();
			if (PreferenceManager.getPlayerCoins() >= this.reqValue)
			{
				PreferenceManager.upgradeInvisiabilityLevel(SC.SPECIAL_POWER_STEP);
				PreferenceManager.decrementPlayerCoins(this.reqValue);
				this.setPriceAndImage(true, this.getInvulCost());
				this.updateCashCoin();
				this.setCurrentAndNext(PreferenceManager.getInvisiabilityLevel(), SC.SPECIAL_POWER_STEP);
				GA.API.Design.NewEvent(string.Concat(new object[]
				{
					"Level",
					PreferenceManager.getLevelNumber().ToString(),
					":Store:UpgradePlayer:Upgrade:Invulnerability"
				}));
			}
			else
			{
				Constants.CashSelected = false;
				this.topBar.showGemsDirect(this.reqValue - PreferenceManager.getPlayerCoins());
			}
		}
		else if (this.SelectedValue == 4)
		{
			this.reqValue = this.getMineCost();
			if (PreferenceManager.getPlayerCoins() >= this.reqValue)
			{
				GA.API.Design.NewEvent(string.Concat(new object[]
				{
					"Level",
					PreferenceManager.getLevelNumber().ToString(),
					":Store:UpgradePlayer:Upgrade:Mines"
				}));
				PreferenceManager.upgradeMinesLevel(SC.SPECIAL_POWER_STEP);
				PreferenceManager.decrementPlayerCoins(this.reqValue);
				this.setPriceAndImage(true, this.getMineCost());
				this.updateCashCoin();
				this.setCurrentAndNext(PreferenceManager.getMinesLevel(), SC.SPECIAL_POWER_STEP);
			}
			else
			{
				Constants.CashSelected = false;
				this.topBar.showGemsDirect(this.reqValue - PreferenceManager.getPlayerCoins());
			}
		}
		else if (this.SelectedValue == 5)
		{
			this.reqValue = this.getHealthCost();
			// Health is the only non-gun upgrade paid in cash. Its check, deduction, price icon
			// and shortfall all use cash, where the other branches use coins.
			if (PreferenceManager.getPlayerCash() >= this.reqValue)
			{
				GA.API.Design.NewEvent(string.Concat(new object[]
				{
					"Level",
					PreferenceManager.getLevelNumber().ToString(),
					":Store:UpgradePlayer:Upgrade:Health"
				}));
				PreferenceManager.UpdatePlayerHealth(SC.HEALTH_STEP);
				PreferenceManager.decrementPlayerCash(this.reqValue);
				this.setPriceAndImage(false, this.getHealthCost());
				this.updateCashCoin();
				this.setCurrentAndNext(PreferenceManager.getPlayeHealth(), SC.HEALTH_STEP);
			}
			else
			{
				Constants.CashSelected = true;
				this.topBar.showCashDirect(this.reqValue - PreferenceManager.getPlayerCash());
			}
		}
		else if (this.SelectedValue == 6)
		{
			this.reqValue = this.getPowerCost();
			if (PreferenceManager.getPlayerCoins() >= this.reqValue)
			{
				GA.API.Design.NewEvent(string.Concat(new object[]
				{
					"Level",
					PreferenceManager.getLevelNumber().ToString(),
					":Store:UpgradePlayer:Upgrade:PowerCapacity"
				}));
				PreferenceManager.UpdatePlayerPower(SC.POWER_STEP);
				PreferenceManager.decrementPlayerCoins(this.reqValue);
				this.setPriceAndImage(true, this.getPowerCost());
				this.updateCashCoin();
				this.setCurrentAndNext(PreferenceManager.getPlayePower(), SC.POWER_STEP);
			}
			else
			{
				Constants.CashSelected = false;
				this.topBar.showGemsDirect(this.reqValue - PreferenceManager.getPlayerCoins());
			}
		}
		else if (this.SelectedValue == 7)
		{
			this.reqValue = this.getLaserCost();
			if (PreferenceManager.getPlayerCoins() >= this.reqValue)
			{
				GA.API.Design.NewEvent(string.Concat(new object[]
				{
					"Level",
					PreferenceManager.getLevelNumber().ToString(),
					":Store:UpgradePlayer:Upgrade:LaserPower"
				}));
				PreferenceManager.upgradeLaserLevel(SC.SPECIAL_POWER_STEP);
				PreferenceManager.decrementPlayerCoins(this.reqValue);
				this.setPriceAndImage(true, this.getLaserCost());
				this.updateCashCoin();
				this.setCurrentAndNext(PreferenceManager.getLaserLevel(), SC.SPECIAL_POWER_STEP);
			}
			else
			{
				Constants.CashSelected = false;
				this.topBar.showGemsDirect(this.reqValue - PreferenceManager.getPlayerCoins());
			}
		}
		// Gun 1 is upgraded without an unlock check. Guns 2 to 8 do nothing here while locked,
		// because unlocking goes through OnBuy. Each upgrade adds STATCONSTANTS.GunLevelStep for
		// that gun to the saved rate and then shows the price recomputed from the new rate.
		if (this.SelectedGun != -1)
		{
			int upgradeCost = 0;
			if (this.SelectedGun == 1)
			{
				this.btnBuy.SetActive(false);
				upgradeCost = this.getGunUpgradePrice(this.SelectedGun);
				if (PreferenceManager.getPlayerCash() >= upgradeCost)
				{
					PreferenceManager.decrementPlayerCash(upgradeCost);
					PreferenceManager.upgradeAirGunRate1(STATCONSTANTS.GunLevelStep[this.SelectedGun - 1]);
					GA.API.Design.NewEvent(string.Concat(new object[]
					{
						"Level",
						PreferenceManager.getLevelNumber().ToString(),
						":Store:Guns:Upgrade:Gun1"
					}));
					// The Next label shows the rate plus 1 through setCurrentAndNext, independent
					// of the GunLevelStep just applied.
					this.setCurrentAndNext(PreferenceManager.getAirGunRate1(), 1);
					this.updateCashCoin();
					this.setPriceAndImage(false, this.getGunUpgradePrice(this.SelectedGun));
					// OnGun1UpgradePressed fires only after a paid gun 1 upgrade succeeds while
					// the tutorial is pending. A shortfall does not fire it.
					if (!PreferenceManager.getStoreTutorialShown() && StoreScript.OnGun1UpgradePressed != null)
					{
						StoreScript.OnGun1UpgradePressed();
					}
				}
				else
				{
					Constants.CashSelected = true;
					this.topBar.showCashDirect(upgradeCost - PreferenceManager.getPlayerCash());
				}
			}
			else if (this.SelectedGun == 2)
			{
				if (PreferenceManager.getIsGunUnLocked(this.SelectedGun))
				{
					upgradeCost = this.getGunUpgradePrice(this.SelectedGun);
					if (PreferenceManager.getPlayerCash() >= upgradeCost)
					{
						this.btnBuy.SetActive(false);
						PreferenceManager.decrementPlayerCash(upgradeCost);
						PreferenceManager.upgradeAirGunRate2(STATCONSTANTS.GunLevelStep[this.SelectedGun - 1]);
						GA.API.Design.NewEvent(string.Concat(new object[]
						{
							"Level",
							PreferenceManager.getLevelNumber().ToString(),
							":Store:Guns:Upgrade:Gun2"
						}));
						this.setCurrentAndNext(PreferenceManager.getAirGunRate2(), 1);
						this.updateCashCoin();
						this.setPriceAndImage(false, this.getGunUpgradePrice(this.SelectedGun));
					}
					else
					{
						Constants.CashSelected = true;
						this.topBar.showCashDirect(upgradeCost - PreferenceManager.getPlayerCash());
					}
				}
			}
			else if (this.SelectedGun == 3)
			{
				if (PreferenceManager.getIsGunUnLocked(this.SelectedGun))
				{
					upgradeCost = this.getGunUpgradePrice(this.SelectedGun);
					if (PreferenceManager.getPlayerCash() >= upgradeCost)
					{
						this.btnBuy.SetActive(false);
						PreferenceManager.decrementPlayerCash(upgradeCost);
						PreferenceManager.upgradeAirGunRate3(STATCONSTANTS.GunLevelStep[this.SelectedGun - 1]);
						GA.API.Design.NewEvent(string.Concat(new object[]
						{
							"Level",
							PreferenceManager.getLevelNumber().ToString(),
							":Store:Guns:Upgrade:Gun3"
						}));
						this.setCurrentAndNext(PreferenceManager.getAirGunRate3(), 1);
						this.updateCashCoin();
						this.setPriceAndImage(false, this.getGunUpgradePrice(this.SelectedGun));
					}
					else
					{
						Constants.CashSelected = true;
						this.topBar.showCashDirect(upgradeCost - PreferenceManager.getPlayerCash());
					}
				}
			}
			else if (this.SelectedGun == 4)
			{
				if (PreferenceManager.getIsGunUnLocked(this.SelectedGun))
				{
					upgradeCost = this.getGunUpgradePrice(this.SelectedGun);
					if (PreferenceManager.getPlayerCash() >= upgradeCost)
					{
						this.btnBuy.SetActive(false);
						PreferenceManager.decrementPlayerCash(upgradeCost);
						PreferenceManager.upgradeAirGunRate4(STATCONSTANTS.GunLevelStep[this.SelectedGun - 1]);
						// Guns 4 to 8 send their event as "Level{n}:UpgradeGun{k}". Guns 1 to 3
						// use "Level{n}:Store:Guns:Upgrade:Gun{k}", so anything matching these
						// names must accept both forms.
						GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":UpgradeGun4");
						this.setCurrentAndNext(PreferenceManager.getAirGunRate4(), 1);
						this.updateCashCoin();
						this.setPriceAndImage(false, this.getGunUpgradePrice(this.SelectedGun));
					}
					else
					{
						Constants.CashSelected = true;
						this.topBar.showCashDirect(upgradeCost - PreferenceManager.getPlayerCash());
					}
				}
			}
			else if (this.SelectedGun == 5)
			{
				if (PreferenceManager.getIsGunUnLocked(this.SelectedGun))
				{
					upgradeCost = this.getGunUpgradePrice(this.SelectedGun);
					if (PreferenceManager.getPlayerCash() >= upgradeCost)
					{
						this.btnBuy.SetActive(false);
						PreferenceManager.decrementPlayerCash(upgradeCost);
						PreferenceManager.upgradeAirGunRate5(STATCONSTANTS.GunLevelStep[this.SelectedGun - 1]);
						GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":UpgradeGun5");
						this.setCurrentAndNext(PreferenceManager.getAirGunRate5(), 1);
						this.updateCashCoin();
						this.setPriceAndImage(false, this.getGunUpgradePrice(this.SelectedGun));
					}
					else
					{
						Constants.CashSelected = true;
						this.topBar.showCashDirect(upgradeCost - PreferenceManager.getPlayerCash());
					}
				}
			}
			else if (this.SelectedGun == 6)
			{
				if (PreferenceManager.getIsGunUnLocked(this.SelectedGun))
				{
					upgradeCost = this.getGunUpgradePrice(this.SelectedGun);
					if (PreferenceManager.getPlayerCash() >= upgradeCost)
					{
						this.btnBuy.SetActive(false);
						PreferenceManager.decrementPlayerCash(upgradeCost);
						PreferenceManager.upgradeAirGunRate6(STATCONSTANTS.GunLevelStep[this.SelectedGun - 1]);
						GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":UpgradeGun6");
						this.setCurrentAndNext(PreferenceManager.getAirGunRate6(), 1);
						this.updateCashCoin();
						this.setPriceAndImage(false, this.getGunUpgradePrice(this.SelectedGun));
					}
					else
					{
						Constants.CashSelected = true;
						this.topBar.showCashDirect(upgradeCost - PreferenceManager.getPlayerCash());
					}
				}
			}
			else if (this.SelectedGun == 7)
			{
				if (PreferenceManager.getIsGunUnLocked(this.SelectedGun))
				{
					upgradeCost = this.getGunUpgradePrice(this.SelectedGun);
					if (PreferenceManager.getPlayerCash() >= upgradeCost)
					{
						this.btnBuy.SetActive(false);
						PreferenceManager.decrementPlayerCash(upgradeCost);
						PreferenceManager.upgradeAirGunRate7(STATCONSTANTS.GunLevelStep[this.SelectedGun - 1]);
						GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":UpgradeGun7");
						this.setCurrentAndNext(PreferenceManager.getAirGunRate7(), 1);
						this.updateCashCoin();
						this.setPriceAndImage(false, this.getGunUpgradePrice(this.SelectedGun));
					}
					else
					{
						Constants.CashSelected = true;
						this.topBar.showCashDirect(upgradeCost - PreferenceManager.getPlayerCash());
					}
				}
			}
			else if (this.SelectedGun == 8)
			{
				if (PreferenceManager.getIsGunUnLocked(this.SelectedGun))
				{
					upgradeCost = this.getGunUpgradePrice(this.SelectedGun);
					if (PreferenceManager.getPlayerCash() >= upgradeCost)
					{
						this.btnBuy.SetActive(false);
						PreferenceManager.decrementPlayerCash(upgradeCost);
						PreferenceManager.upgradeAirGunRate8(STATCONSTANTS.GunLevelStep[this.SelectedGun - 1]);
						GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":UpgradeGun8");
						this.setCurrentAndNext(PreferenceManager.getAirGunRate8(), 1);
						this.updateCashCoin();
						this.setPriceAndImage(false, this.getGunUpgradePrice(this.SelectedGun));
					}
					else
					{
						Constants.CashSelected = true;
						this.topBar.showCashDirect(upgradeCost - PreferenceManager.getPlayerCash());
					}
				}
			}
		}
	}

	/// <summary>
	/// Acts only when SelectedGun is still locked, and charges coins from
	/// STATCONSTANTS.gunCoinPrice. The gun is unlocked and its lock icon hidden before the coins
	/// are deducted. onGunBoughtUIChanges re-runs the gun's tap handler, which now takes the owned
	/// path and saves the gun as selected.
	/// </summary>
	public void OnBuy()
	{
		if (!PreferenceManager.getIsGunUnLocked(this.SelectedGun))
		{
			if (PreferenceManager.getPlayerCoins() >= STATCONSTANTS.gunCoinPrice[this.SelectedGun - 1])
			{
				GA.API.Design.NewEvent(string.Concat(new object[]
				{
					"Level",
					PreferenceManager.getLevelNumber().ToString(),
					":Buy:Gun",
					this.SelectedGun.ToString()
				}));
				this.btnBuy.SetActive(false);
				PreferenceManager.setIsGunUnLocked(this.SelectedGun, true);
				this.Locks[this.SelectedGun - 1].SetActive(false);
				this.onGunBoughtUIChanges();
				PreferenceManager.decrementPlayerCoins(STATCONSTANTS.gunCoinPrice[this.SelectedGun - 1]);
				UnityEngine.Debug.Log("&&&& SELECTED GUN ID : " + (this.SelectedGun - 1));
				this.updateCashCoin();
				// Only guns 2 to 8 are checked here; gun 1 is not part of the all-guns condition.
				if (PreferenceManager.getIsGunUnLocked(2) && PreferenceManager.getIsGunUnLocked(3) && PreferenceManager.getIsGunUnLocked(4) && PreferenceManager.getIsGunUnLocked(5) && PreferenceManager.getIsGunUnLocked(6) && PreferenceManager.getIsGunUnLocked(7) && PreferenceManager.getIsGunUnLocked(8))
				{
					PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_ALL_GUNS");
				}
			}
			else
			{
				Constants.CashSelected = false;
				this.topBar.showGemsDirect(STATCONSTANTS.gunCoinPrice[this.SelectedGun - 1] - PreferenceManager.getPlayerCoins());
			}
		}
	}

	/// <summary>
	/// Trace from the menu: screen 1 goes to 2 (health and power) and then to 3 (special powers).
	/// The next press reaches 4 and sets canSwitch, which starts the menu's play action and hides
	/// the store. The count stops at 4, so further presses stay there.
	/// </summary>
	public void OnNext()
	{
		if (!PreferenceManager.getStoreTutorialShown())
		{
			this.nextPressCount++;
			if (this.nextPressCount == 2 && StoreScript.OnNextPressed != null)
			{
				StoreScript.OnNextPressed();
			}
		}
		this.SelectedGun = -1;
		if (this.CurrentScreen < 4)
		{
			this.CurrentScreen++;
		}
		if (this.CurrentScreen == 4)
		{
			this.canSwitch = true;
		}
		// In a level, screen 3 shows Play1 and hides Next, so the special-powers section ends with
		// a play button instead of a further Next.
		if (!Constants.StoreFromMenu)
		{
			switch (this.CurrentScreen)
			{
			case 2:
				this.BtnPlay2.SetActive(false);
				this.BtnPrev.SetActive(true);
				break;
			case 3:
				this.BtnPlay1.SetActive(true);
				this.BtnNext.SetActive(false);
				break;
			}
		}
		else if (this.canSwitch && this.menuScript != null)
		{
			this.menuScript.OnPlayButtonPressed();
			base.gameObject.SetActive(false);
		}
		// The section moves come in pairs: the section being left goes to position 1 and the new
		// one to position 0. Screen 4 has no case, so nothing moves there.
		switch (this.CurrentScreen)
		{
		case 2:
			if (PreferenceManager.getStoreTutorialShown())
			{
				GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:UpgradePlayer");
			}
			this.GunSection.MoveToPostion(1, false, 0f);
			this.HealthAndPower.MoveToPostion(0, false, 0f);
			this.disableDetails();
			this.btnBuy.SetActive(false);
			break;
		case 3:
			if (PreferenceManager.getStoreTutorialShown())
			{
				GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:UpgradeSpecialPower");
			}
			this.HealthAndPower.MoveToPostion(1, false, 0f);
			this.SpecialPowerSection.MoveToPostion(0, false, 0f);
			this.disableDetails();
			this.btnBuy.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// CurrentScreen decreases by one and does not go below 0. Screens 0 and 3 have no section move
	/// below; coming back from 4 to 3 leaves the special-powers section where it was, since screen
	/// 4 moved nothing.
	/// </summary>
	public void OnPrevious()
	{
		this.canSwitch = false;
		this.SelectedGun = -1;
		if (this.CurrentScreen > 0)
		{
			this.CurrentScreen--;
		}
		if (!Constants.StoreFromMenu)
		{
			// Each case sets all four navigation buttons it uses, so the state does not depend on
			// the screen the player came from.
			switch (this.CurrentScreen)
			{
			case 1:
				this.BtnPrev.SetActive(false);
				this.BtnNext.SetActive(true);
				this.BtnPlay1.SetActive(false);
				break;
			case 2:
				this.BtnPlay2.SetActive(false);
				this.BtnPrev.SetActive(true);
				this.BtnPlay1.SetActive(false);
				this.BtnNext.SetActive(true);
				break;
			case 3:
				this.BtnPlay1.SetActive(true);
				this.BtnNext.SetActive(false);
				this.BtnPrev.SetActive(true);
				this.BtnPlay2.SetActive(false);
				break;
			}
		}
		switch (this.CurrentScreen)
		{
		case 1:
			if (PreferenceManager.getStoreTutorialShown())
			{
				GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:Guns");
			}
			this.HealthAndPower.MoveToPostion(1, false, 0f);
			this.GunSection.MoveToPostion(0, false, 0f);
			this.disableDetails();
			break;
		case 2:
			if (PreferenceManager.getStoreTutorialShown())
			{
				GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:UpgradePlayer");
			}
			this.HealthAndPower.MoveToPostion(0, false, 0f);
			this.SpecialPowerSection.MoveToPostion(1, false, 0f);
			this.disableDetails();
			break;
		}
	}

	/// <summary>
	/// Gun 1 always takes the owned path. Tapping it shows its cash upgrade price and saves it as
	/// the selected gun through setGunSelected. The tutorial event is raised before any of that.
	/// </summary>
	public void OnGun1()
	{
		if (!PreferenceManager.getStoreTutorialShown() && StoreScript.OnGun1Pressed != null)
		{
			StoreScript.OnGun1Pressed();
		}
		this.SelectedGun = 1;
		this.setTitleAndDetail("Barrel Machine Gun", "Upgrade Attack and Fire rate");
		this.setGunSelected(this.SelectedGun);
		this.btnBuy.SetActive(false);
		this.setPriceAndImage(false, this.getGunUpgradePrice(1));
		this.setCurrentAndNext(PreferenceManager.getAirGunRate1(), 1);
		this.UpdateBtn.gameObject.SetActive(true);
		this.btnBuy.SetActive(false);
	}

	/// <summary>
	/// For an unlocked gun, a tap both shows upgrade details and saves the gun as selected. For a
	/// locked gun, it shows the coin purchase price, dashes for current and next, and the Buy
	/// button, without changing the saved selection.
	/// </summary>
	public void OnGun2()
	{
		this.SelectedGun = 2;
		this.setTitleAndDetail("Vicker M2", "Upgrade Attack and Fire rate");
		if (PreferenceManager.getIsGunUnLocked(this.SelectedGun))
		{
			this.setCurrentAndNext(PreferenceManager.getAirGunRate2(), 1);
			this.setGunSelected(this.SelectedGun);
			this.UpdateBtn.gameObject.SetActive(true);
			this.btnBuy.SetActive(false);
			this.setTitleAndDetail("Vicker M2", "Upgrade Attack and Fire rate");
			this.setPriceAndImage(false, this.getGunUpgradePrice(2));
		}
		else
		{
			this.btnBuy.SetActive(true);
			this.setTitleAndDetail("Vicker M2", "Buy to Use");
			this.UpdateBtn.gameObject.SetActive(false);
			this.setPriceAndImage(true, STATCONSTANTS.gunCoinPrice[this.SelectedGun - 1]);
			this.Current.text = (this.Next.text = "-");
		}
	}

	public void OnGun3()
	{
		this.SelectedGun = 3;
		this.setTitleAndDetail("GUN 3", string.Empty);
		if (PreferenceManager.getIsGunUnLocked(this.SelectedGun))
		{
			this.setCurrentAndNext(PreferenceManager.getAirGunRate3(), 1);
			this.setGunSelected(this.SelectedGun);
			this.UpdateBtn.gameObject.SetActive(true);
			this.btnBuy.SetActive(false);
			this.setTitleAndDetail("Twin FallOut Machine", "Upgrade Attack and Fire rate");
			this.setPriceAndImage(false, this.getGunUpgradePrice(3));
		}
		else
		{
			this.btnBuy.SetActive(true);
			this.setTitleAndDetail("Twin FallOut Machine", "Buy to Use");
			this.UpdateBtn.gameObject.SetActive(false);
			this.setPriceAndImage(true, STATCONSTANTS.gunCoinPrice[this.SelectedGun - 1]);
			this.Current.text = (this.Next.text = "-");
		}
	}

	public void OnGun4()
	{
		this.SelectedGun = 4;
		this.setTitleAndDetail("GUN 4", string.Empty);
		if (PreferenceManager.getIsGunUnLocked(this.SelectedGun))
		{
			this.setCurrentAndNext(PreferenceManager.getAirGunRate4(), 1);
			this.setGunSelected(this.SelectedGun);
			this.setTitleAndDetail("Double Barrel Ultimate", "Upgrade Attack and Fire rate");
			this.UpdateBtn.gameObject.SetActive(true);
			this.btnBuy.SetActive(false);
			this.setPriceAndImage(false, this.getGunUpgradePrice(4));
		}
		else
		{
			this.btnBuy.SetActive(true);
			this.setTitleAndDetail("Double Barrel Ultimate", "Buy to Use");
			this.UpdateBtn.gameObject.SetActive(false);
			this.setPriceAndImage(true, STATCONSTANTS.gunCoinPrice[this.SelectedGun - 1]);
			this.Current.text = (this.Next.text = "-");
		}
	}

	public void OnGun5()
	{
		this.SelectedGun = 5;
		this.setTitleAndDetail("GUN 5", string.Empty);
		if (PreferenceManager.getIsGunUnLocked(this.SelectedGun))
		{
			this.setCurrentAndNext(PreferenceManager.getAirGunRate5(), 1);
			this.setGunSelected(this.SelectedGun);
			this.setTitleAndDetail("Single Barrel Shotgun", "Upgrade Attack and Fire rate");
			this.UpdateBtn.gameObject.SetActive(true);
			this.btnBuy.SetActive(false);
			this.setPriceAndImage(false, this.getGunUpgradePrice(5));
		}
		else
		{
			this.btnBuy.SetActive(true);
			this.setTitleAndDetail("Mini Shot Gun", "Buy to Use");
			this.UpdateBtn.gameObject.SetActive(false);
			this.setPriceAndImage(true, STATCONSTANTS.gunCoinPrice[this.SelectedGun - 1]);
			this.Current.text = (this.Next.text = "-");
		}
	}

	public void OnGun6()
	{
		this.SelectedGun = 6;
		this.setTitleAndDetail("GUN 6", string.Empty);
		if (PreferenceManager.getIsGunUnLocked(this.SelectedGun))
		{
			this.setCurrentAndNext(PreferenceManager.getAirGunRate6(), 1);
			this.setGunSelected(this.SelectedGun);
			this.setTitleAndDetail("Double Barrel Shotgun", "Upgrade Attack and Fire rate");
			this.UpdateBtn.gameObject.SetActive(true);
			this.btnBuy.SetActive(false);
			this.setPriceAndImage(false, this.getGunUpgradePrice(6));
		}
		else
		{
			this.btnBuy.SetActive(true);
			this.setTitleAndDetail("Big Shot Gun", "Buy to Use");
			this.UpdateBtn.gameObject.SetActive(false);
			this.setPriceAndImage(true, STATCONSTANTS.gunCoinPrice[this.SelectedGun - 1]);
			this.Current.text = (this.Next.text = "-");
		}
	}

	public void OnGun7()
	{
		this.SelectedGun = 7;
		this.setTitleAndDetail("GUN 7", string.Empty);
		if (PreferenceManager.getIsGunUnLocked(this.SelectedGun))
		{
			this.setCurrentAndNext(PreferenceManager.getAirGunRate7(), 1);
			this.setGunSelected(this.SelectedGun);
			this.setTitleAndDetail("Heavy Mg", "Upgrade Attack and Fire rate");
			this.UpdateBtn.gameObject.SetActive(true);
			this.btnBuy.SetActive(false);
			this.setPriceAndImage(false, this.getGunUpgradePrice(7));
		}
		else
		{
			this.btnBuy.SetActive(true);
			this.setTitleAndDetail("Heavy Mg", "Buy to Use");
			this.UpdateBtn.gameObject.SetActive(false);
			this.setPriceAndImage(true, STATCONSTANTS.gunCoinPrice[this.SelectedGun - 1]);
			this.Current.text = (this.Next.text = "-");
		}
	}

	public void OnGun8()
	{
		this.SelectedGun = 8;
		this.setTitleAndDetail("GUN 8", string.Empty);
		if (PreferenceManager.getIsGunUnLocked(this.SelectedGun))
		{
			this.setCurrentAndNext(PreferenceManager.getAirGunRate8(), 1);
			this.setGunSelected(this.SelectedGun);
			this.setTitleAndDetail("Ultimate Mg", "Upgrade Attack and Fire rate");
			this.UpdateBtn.gameObject.SetActive(true);
			this.btnBuy.SetActive(false);
			this.setPriceAndImage(false, this.getGunUpgradePrice(8));
		}
		else
		{
			this.btnBuy.SetActive(true);
			this.setTitleAndDetail("Ultimate Mg", "Buy to Use");
			this.UpdateBtn.gameObject.SetActive(false);
			this.setPriceAndImage(true, STATCONSTANTS.gunCoinPrice[this.SelectedGun - 1]);
			this.Current.text = (this.Next.text = "-");
		}
	}

	/// <summary>
	/// SelectedValue is set after the panel is filled, so OnUpdate acts on the airstrike from here
	/// on. The special powers all show a coin price that grows by level.
	/// </summary>
	public void OnAirStrike()
	{
		this.setPriceAndImage(true, this.getAirstrikeCost());
		this.setTitleAndDetail("AIRSTRIKE", string.Empty);
		this.UpdateBtn.gameObject.SetActive(true);
		this.btnBuy.SetActive(false);
		this.setCurrentAndNext(PreferenceManager.getAirStrikeLevel(), SC.SPECIAL_POWER_STEP);
		this.SelectedValue = 2;
		if (!PreferenceManager.getStoreTutorialShown() && StoreScript.OnAirstrikePressed != null)
		{
			StoreScript.OnAirstrikePressed();
		}
	}

	public void OnInvulnerability()
	{
		this.setPriceAndImage(true, this.getInvulCost());
		this.setTitleAndDetail("INVULNERABILITY", "Enemy hit has no\neffect");
		this.UpdateBtn.gameObject.SetActive(true);
		this.btnBuy.SetActive(false);
		this.setCurrentAndNext(PreferenceManager.getInvisiabilityLevel(), SC.SPECIAL_POWER_STEP);
		this.SelectedValue = 3;
	}

	public void OnMineBomb()
	{
		this.setPriceAndImage(true, this.getMineCost());
		this.setTitleAndDetail("MINES", string.Empty);
		this.UpdateBtn.gameObject.SetActive(true);
		this.btnBuy.SetActive(false);
		this.setCurrentAndNext(PreferenceManager.getMinesLevel(), SC.SPECIAL_POWER_STEP);
		this.SelectedValue = 4;
	}

	public void OnLaserMissile()
	{
		this.setPriceAndImage(true, this.getLaserCost());
		this.setTitleAndDetail("LASER MISSILE", string.Empty);
		this.UpdateBtn.gameObject.SetActive(true);
		this.btnBuy.SetActive(false);
		this.setCurrentAndNext(PreferenceManager.getLaserLevel(), SC.SPECIAL_POWER_STEP);
		this.SelectedValue = 7;
	}

	/// <summary>
	/// Health is priced in cash, which is why this handler passes false to setPriceAndImage, unlike
	/// the other non-gun items.
	/// </summary>
	public void OnHealth()
	{
		this.setPriceAndImage(false, this.getHealthCost());
		this.setTitleAndDetail("Player Health", "Increase in-game player\nhealth");
		this.UpdateBtn.gameObject.SetActive(true);
		this.btnBuy.SetActive(false);
		this.setCurrentAndNext(PreferenceManager.getPlayeHealth(), SC.HEALTH_STEP);
		this.SelectedValue = 5;
	}

	public void OnPower()
	{
		this.setPriceAndImage(true, this.getPowerCost());
		this.setTitleAndDetail("Power Capacity", "Increase in-game power\ncapacity");
		this.UpdateBtn.gameObject.SetActive(true);
		this.btnBuy.SetActive(false);
		this.setCurrentAndNext(PreferenceManager.getPlayePower(), SC.POWER_STEP);
		this.SelectedValue = 6;
	}

	public void updateCashCoin()
	{
		this.topBar.updateCashAndGems();
	}

	/// <summary>
	/// Exactly one of the two currency icons is active after this call, and the price panel is
	/// always shown.
	/// </summary>
	public void setPriceAndImage(bool coinItem, int price)
	{
		this.ImagePricePanel.SetActive(true);
		this.imgCoin.SetActive(coinItem);
		this.imgCash.SetActive(!coinItem);
		this.txtPrice.text = price.ToString();
	}

	/// <summary>
	/// The panel is hidden first, but selectedGun re-runs the gun's tap handler. Now that the gun
	/// is unlocked, that handler shows its cash upgrade price again.
	/// </summary>
	public void onGunBoughtUIChanges()
	{
		this.btnBuy.SetActive(false);
		this.ImagePricePanel.SetActive(false);
		this.imgCoin.SetActive(false);
		this.selectedGun(this.SelectedGun);
	}

	/// <summary>
	/// Ids outside 1 to 8 match no case and leave the panel and the saved gun unchanged.
	/// </summary>
	public void selectedGun(int gun)
	{
		switch (gun)
		{
		case 1:
			this.OnGun1();
			break;
		case 2:
			this.OnGun2();
			break;
		case 3:
			this.OnGun3();
			break;
		case 4:
			this.OnGun4();
			break;
		case 5:
			this.OnGun5();
			break;
		case 6:
			this.OnGun6();
			break;
		case 7:
			this.OnGun7();
			break;
		case 8:
			this.OnGun8();
			break;
		}
	}

	/// <summary>
	/// Cost equals base plus completed health steps times step cost, using integer division. For
	/// example, with base 100, initial 100, step 10 and step cost 50, health 135 counts 3 steps and
	/// costs 100 + 3*50 = 250.
	/// </summary>
	public int getHealthCost()
	{
		return SC.HEALTH_BASE_COST + (PreferenceManager.getPlayeHealth() - SC.INITIAL_HEALTH) / SC.HEALTH_STEP * SC.HEALTH_STEP_COST;
	}

	/// <summary>
	/// Uses the same step formula as health with the power constants. A partial step above
	/// INITIAL_POWER rounds down and adds nothing.
	/// </summary>
	public int getPowerCost()
	{
		return SC.POWER_BASE_COST + (PreferenceManager.getPlayePower() - SC.INITIAL_POWER) / SC.POWER_STEP * SC.POWER_STEP_COST;
	}

	/// <summary>
	/// The cost is base plus level times a stepping chosen by getPowerCoinStep from the same level.
	/// When the level crosses P_LEVEL_2 or P_LEVEL_3, the whole product switches to the higher
	/// stepping, so the price jumps by more than one step at that point.
	/// </summary>
	public int getAirstrikeCost()
	{
		return SC.BASE_PRICE_AIRSTRIKE + PreferenceManager.getAirStrikeLevel() * this.getPowerCoinStep(PreferenceManager.getAirStrikeLevel());
	}

	public int getMineCost()
	{
		return SC.BASE_PRICE_MINE + PreferenceManager.getMinesLevel() * this.getPowerCoinStep(PreferenceManager.getMinesLevel());
	}

	public int getLaserCost()
	{
		// Same curve with a base of 13. Example: at level 1 the cost is 13 + 1*2 = 15.
		return SC.BASE_PRICE_LASER + PreferenceManager.getLaserLevel() * this.getPowerCoinStep(PreferenceManager.getLaserLevel());
	}

	public int getInvulCost()
	{
		return SC.BASE_PRICE_INVUL + PreferenceManager.getInvisiabilityLevel() * this.getPowerCoinStep(PreferenceManager.getInvisiabilityLevel());
	}

	public void setTitleAndDetail(string title, string detail)
	{
		this.txtTitle.gameObject.SetActive(true);
		this.txtItemDetail.gameObject.SetActive(true);
		this.txtTitle.text = title;
		this.txtItemDetail.text = detail;
	}

	/// <summary>
	/// Clears SelectedValue and hides the update button, price panel, values, title and detail. The
	/// Current and Next heading objects are left as they are; reset is what hides them.
	/// </summary>
	private void disableDetails()
	{
		this.UpdateBtn.gameObject.SetActive(false);
		this.ImagePricePanel.SetActive(false);
		this.SelectedValue = -1;
		this.Current.text = (this.Next.text = "-");
		this.Current.gameObject.SetActive(false);
		this.Next.gameObject.SetActive(false);
		this.txtTitle.gameObject.SetActive(false);
		this.txtItemDetail.gameObject.SetActive(false);
	}

	/// <summary>
	/// next is an increment, not a target. current 50 with next 10 shows 50 and 60.
	/// </summary>
	private void setCurrentAndNext(int current, int next)
	{
		this.NextTitle.gameObject.SetActive(true);
		this.CurrentTitle.gameObject.SetActive(true);
		this.Current.gameObject.SetActive(true);
		this.Next.gameObject.SetActive(true);
		this.Current.text = current.ToString();
		this.Next.text = (current + next).ToString();
	}

	/// <summary>
	/// The highest tier is tested first. A level at or above P_LEVEL_3 also satisfies the P_LEVEL_2
	/// test, so reordering these checks would price it at the intermediate rate.
	/// </summary>
	private int getPowerCoinStep(int powerLevel)
	{
		if (powerLevel >= SC.P_LEVEL_3)
		{
			return SC.PRICE_STEPPING_POWER_ADVANCED;
		}
		if (powerLevel >= SC.P_LEVEL_2)
		{
			return SC.PRICE_STEPPING_POWER_INTERMEDIATE;
		}
		return SC.PRICE_STEPPING_POWER_PRIMARY;
	}

	/// <summary>
	/// Gun ids are loop index plus one. A lock is shown exactly when that gun is not unlocked in
	/// saved data.
	/// </summary>
	public void checkGunsUnlocked()
	{
		for (int i = 0; i < STATCONSTANTS.TOTAL_GUNS; i++)
		{
			this.Locks[i].SetActive(!PreferenceManager.getIsGunUnLocked(i + 1));
		}
	}

	/// <summary>
	/// The saved selected gun is read on each pass. One mark is shown when the saved id is between
	/// 1 and TOTAL_GUNS, and none otherwise.
	/// </summary>
	public void checkGunSelected()
	{
		for (int i = 0; i < STATCONSTANTS.TOTAL_GUNS; i++)
		{
			if (PreferenceManager.getSelectedGun() == i + 1)
			{
				this.Selected[i].SetActive(true);
			}
			else
			{
				this.Selected[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// The choice is saved first, so checkGunSelected's read of the saved id already sees the new
	/// gun.
	/// </summary>
	public void setGunSelected(int id)
	{
		PreferenceManager.setSelectedGun(id);
		this.checkGunSelected();
	}

	/// <summary>
	/// Price equals the gun's base price plus (current rate minus base rate) times its price step.
	/// The product is truncated to an int after multiplying. For example, base price 100, base rate
	/// 10, rate 14 and step 12.5 give 100 + (int)50 = 150.
	/// </summary>
	public int getGunUpgradePrice(int id)
	{
		int rateAboveBase = this.getAirgunRate(id) - (int)STATCONSTANTS.GunBaseRate[id - 1];
		return (int)STATCONSTANTS.GunRateBasePrice[id - 1] + (int)(rateAboveBase * STATCONSTANTS.GunRatePriceStep[id - 1]);
	}

	/// <summary>
	/// Maps gun id 1 to 8 to its saved rate and returns -1 for any other id.
	/// </summary>
	public int getAirgunRate(int id)
	{
		if (id == 1)
		{
			return PreferenceManager.getAirGunRate1();
		}
		if (id == 2)
		{
			return PreferenceManager.getAirGunRate2();
		}
		if (id == 3)
		{
			return PreferenceManager.getAirGunRate3();
		}
		if (id == 4)
		{
			return PreferenceManager.getAirGunRate4();
		}
		if (id == 5)
		{
			return PreferenceManager.getAirGunRate5();
		}
		if (id == 6)
		{
			return PreferenceManager.getAirGunRate6();
		}
		if (id == 7)
		{
			return PreferenceManager.getAirGunRate7();
		}
		if (id == 8)
		{
			return PreferenceManager.getAirGunRate8();
		}
		return -1;
	}
}
