/*
 * Guided store tutorial that walks the player through upgrading gun 1 and then the airstrike
 * power. On enable it shows the welcome dialog, turns off the listed button colliders and
 * subscribes to StoreScript's static events. Each step hides the current arrow or panel, enables
 * only the collider needed next, and logs an analytics design event whose name extends the
 * previous step's path. The order is welcome, gun upgrade dialog, gun 1, upgrade, power panel,
 * Next, airstrike, upgrade, completion. Finishing re-enables all colliders.
 */
using UnityEngine;

public class StoreTutorial : MonoBehaviour {

	public GameObject bg;

	public GameObject welcomeDialog;
	public GameObject upgradeGunDialog;
	public GameObject upgradeGunClickerPanel;
	public GameObject powerUpgradePanel;
	public GameObject powerUpgradePanel_Two;
	public GameObject tutorialCompletePanel;

	public GameObject gun1Arrow;
	public GameObject gun1UpgradeArrow;

	public GameObject nextArrow;
	public GameObject selectPowerArrow;
	public GameObject upgradePowerArrow;

	/* Gun buttons */
	public GameObject g1;
	public GameObject g2;
	public GameObject g3;
	public GameObject g4;

	/* Power Items */
	public GameObject health_inc;
	public GameObject power_inc;
	public GameObject power_airstrike;
	public GameObject power_invul;
	public GameObject power_mine;
	public GameObject power_laser;

	
	public GameObject play_1;
	public GameObject play_2;
	
	public GameObject next;
	public GameObject previous;
	public GameObject back;
	public GameObject btnUpdate;

	public GameObject gunNext;
	
	

	private bool upgradedOnce;
	/// <summary>
	/// Counts Next presses. Values 0 and 1 each log a distinct event and advance the count; from 2
	/// on no event is logged, but the airstrike prompt is still shown.
	/// </summary>
	private int nextCounter;
	// Use this for initialization
	void OnEnable () 
	{
		Debug.Log("enable");
		disableColliders();

		bg.SetActive(true);
		welcomeDialog.SetActive(true);
		// Each += here has a matching -= in OnDisable. Without it, each re-enable would add
		// another handler to the static events and keep a disabled instance subscribed.
		StoreScript.OnGun1Pressed += gun1pressed;
		StoreScript.OnGun1UpgradePressed+=gun1Upgraded;
		StoreScript.OnNextPressed+=onNextPressed;
		StoreScript.OnAirstrikePressed+=onairstrikePressed;
		StoreScript.OnAirstrikeUpgraded+=airstrikeUpgraded;
	}

	void OnDisable()
	{
		StoreScript.OnGun1Pressed -= gun1pressed;
		StoreScript.OnGun1UpgradePressed -=gun1Upgraded;
		StoreScript.OnNextPressed-=onNextPressed;
		StoreScript.OnAirstrikePressed-=onairstrikePressed;
		StoreScript.OnAirstrikeUpgraded-=airstrikeUpgraded;
	}

	/* Intro slides */
	void OnWelcomeContinuePressed()
	{
		GA.API.Design.NewEvent("StoreTutorialStart:IntroDialog1:Continue");
		welcomeDialog.SetActive(false);
		GA.API.Design.NewEvent("StoreTutorialStart:IntroDialog1:Continue:GunUpgradeDialog");
		upgradeGunDialog.SetActive(true);
	}



	void OnUpgradeGuNContinuePressed()
	{
		bg.SetActive(false);
		upgradeGunDialog.SetActive(false);
		GA.API.Design.NewEvent("StoreTutorialStart:IntroDialog1:Continue:GunUpgradeDialog:Continue");
		upgradeGunClickerPanel.SetActive(true);
		// Gun 1 is the only store button left clickable at this step.
		enableCollider(g1, true);
		gun1Arrow.SetActive(true);

		
		// The arrow ping-pongs repeatedly between its current local x and 85, in 0.2 s legs.
		LeanTween.moveLocalX(gun1Arrow, 85, 0.2f).setLoopPingPong();
		
	}


//	Disable all the colliders of the run but the first gun's
	void disableColliders()
	{
		// g1 is not in this list, so it keeps its collider state here. gun1pressed disables it
		// later.
		enableCollider(play_1, false);
		enableCollider(play_2, false);
		enableCollider(g2, false);
		enableCollider(g3, false);
		enableCollider(g4, false);
		enableCollider(next, false);
		enableCollider(previous,false);
		enableCollider(back,false);
		enableCollider(btnUpdate,false);
		enableCollider(health_inc,false);
		enableCollider(power_inc,false);
		enableCollider(power_airstrike,false);
		enableCollider(power_invul,false);
		enableCollider(power_mine,false);
		enableCollider(gunNext,false);
		enableCollider(power_laser,false);
	}


	public void enableColliders()
	{
		enableCollider(g1, true);
		enableCollider(g2, true);
		enableCollider(g3, true);
		enableCollider(g4, true);
		enableCollider(next, true);
		enableCollider(previous,true);
		enableCollider(back,true);
		enableCollider(btnUpdate,true);
		enableCollider(health_inc,true);
		enableCollider(power_inc,true);
		enableCollider(power_airstrike,true);
		enableCollider(power_invul,true);
		enableCollider(power_mine,true);
		enableCollider(play_1, true);
		enableCollider(play_2, true);
		enableCollider(gunNext,true);
		enableCollider(power_laser,true);
	}

	private void enableCollider(GameObject btn, bool flag)
	{
		// Throws if btn is null or has no collider, so every field passed here must be assigned.
		btn.collider.enabled = flag;
	}

//	Guns Stuff
	void gun1pressed()
	{
		enableCollider(g1, false);
		// The upgrade button becomes clickable only after gun 1 is chosen, so the upgrade step
		// cannot come first.
		enableCollider(btnUpdate,true);
		gun1Arrow.SetActive(false);
		GA.API.Design.NewEvent("StoreTutorialStart:IntroDialog1:Continue:GunUpgradeDialog:Continue:GunPressed");
		gun1UpgradeArrow.SetActive(true);
		LeanTween.moveLocalX(gun1UpgradeArrow, 550, 0.2f).setLoopPingPong();
	}

	void gun1Upgraded()
	{
		GA.API.Design.NewEvent("StoreTutorialStart:IntroDialog1:Continue:GunUpgradeDialog:Continue:GunPressed:Upgrade");
		upgradedOnce = true;
		enableCollider(btnUpdate, false);
		gun1UpgradeArrow.SetActive(false);
		upgradeGunClickerPanel.SetActive(false);
		bg.SetActive(true);
		GA.API.Design.NewEvent("StoreTutorialStart:IntroDialog1:Continue:GunUpgradeDialog:Continue:GunPressed:Upgrade:UpdateSuccessDialogUpgradeAirstrike");
		powerUpgradePanel.SetActive(true);
	}



	void airstrikeUpgraded()
	{
		GA.API.Design.NewEvent("StoreTutorialStart:IntroDialog1:Continue:GunUpgradeDialog:Continue:GunPressed:Upgrade:UpdateSuccessDialogUpgradeAirstrike:Continue:Next:Next:AirstrikeClicked:Upgrade");

		Debug.Log("Call Airstrike upgrade");
		bg.SetActive(true);
		upgradePowerArrow.SetActive(false);
		tutorialCompletePanel.SetActive(true);
		GA.API.Design.NewEvent("StoreTutorialStart:IntroDialog1:Continue:GunUpgradeDialog:Continue:GunPressed:Upgrade:UpdateSuccessDialogUpgradeAirstrike:Continue:Next:Next:AirstrikeClicked:Upgrade:CompleteDialog");
		// Records through PreferenceManager that the store tutorial has been shown.
		PreferenceManager.setStoreTutorialShowin();

	}


	void onPowerUpgradeContinuePressed()
	{
		GA.API.Design.NewEvent("StoreTutorialStart:IntroDialog1:Continue:GunUpgradeDialog:Continue:GunPressed:Upgrade:UpdateSuccessDialogUpgradeAirstrike:Continue");
		powerUpgradePanel.SetActive(false);
		powerUpgradePanel_Two.SetActive(true);
		bg.SetActive(false);
		// Only Next is clickable while the second power panel is shown.
		enableCollider(next, true);
		nextArrow.SetActive(true);
		LeanTween.moveLocalX(nextArrow, nextArrow.transform.position.x+200, 0.3f).setLoopPingPong();
	}


	void onNextPressed()
	{
		enableCollider(next, false);
		nextArrow.SetActive(false);

		if(nextCounter == 0)
		{
			GA.API.Design.NewEvent("StoreTutorialStart:IntroDialog1:Continue:GunUpgradeDialog:Continue:GunPressed:Upgrade:UpdateSuccessDialogUpgradeAirstrike:Continue:Next");
			nextCounter++;
		}
		else if(nextCounter == 1)
		{
			GA.API.Design.NewEvent("StoreTutorialStart:IntroDialog1:Continue:GunUpgradeDialog:Continue:GunPressed:Upgrade:UpdateSuccessDialogUpgradeAirstrike:Continue:Next:Next");
			nextCounter++;
		}

		// Airstrike becomes clickable after every Next press, not only the second.
		enableCollider(power_airstrike, true);
		selectPowerArrow.SetActive(true);
		LeanTween.moveLocalX(selectPowerArrow, 100, 0.3f).setLoopPingPong();
	}

	void onairstrikePressed()
	{
		GA.API.Design.NewEvent("StoreTutorialStart:IntroDialog1:Continue:GunUpgradeDialog:Continue:GunPressed:Upgrade:UpdateSuccessDialogUpgradeAirstrike:Continue:Next:Next:AirstrikeClicked");
		selectPowerArrow.SetActive(false);
		// The shared upgrade button, disabled after the gun upgrade, is re-enabled for the
		// airstrike.
		enableCollider(btnUpdate, true);
		upgradePowerArrow.SetActive(true);
		LeanTween.moveLocalX(upgradePowerArrow, 200, 0.3f).setLoopPingPong();
	}

	void onCompleteContinue()
	{		
		GA.API.Design.NewEvent("StoreTutorialStart:IntroDialog1:Continue:GunUpgradeDialog:Continue:GunPressed:Upgrade:UpdateSuccessDialogUpgradeAirstrike:Continue:Next:Next:AirstrikeClicked:Upgrade:CompleteDialog:Continue");
		// Restores every listed button, including g1, which ends the input restriction.
		enableColliders();
		tutorialCompletePanel.SetActive(false);
		bg.SetActive(false);
	}
}
