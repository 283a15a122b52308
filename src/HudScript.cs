/*
 * Runs the in-game HUD: it holds a power pool that the ability buttons spend, buys health and
 * power refills with coins, shows counters and bars, and switches between the gameplay, store,
 * pause and level-end panels. It listens to static events from PlayerScript, AirStrikeScript,
 * EnemyScript and StoreScript while enabled. It raises its own OnAirstrikePressed and
 * OnRefillBtnPressed only while the game tutorial is not marked shown. currentPower is filled from
 * the saved maximum at Start and after the store closes. Ability costs are recomputed in
 * updateHUD, which PlayerScript calls once its guns finish sliding in.
 */
using UnityEngine;
using System;
using SyvoFen;
using GooglePlayGames;
using DG.Tweening;

public class HudScript : MonoBehaviour
{
	/// <summary>
	/// Raised, together with OnRefillBtnPressed, in place of the analytics event while the tutorial
	/// has not been shown; both are null-checked, so having no subscribers is allowed.
	/// </summary>
	public static event Action OnAirstrikePressed;
	public static event Action OnRefillBtnPressed;
	public tk2dCamera hudCamera;
	public PlayerScript player;
	public AirStrikeScript airstrike;
	public PowerMineScript mine;
	public PowerLaserMissile laserMissile;
	public GameObject distaceShot;
	public GameObject headShot;
	
	public TextMesh txtCash; 
	public TextMesh txtCoin; 
	public TextMesh txtLvl;
	public TextMesh txtEnemyCount;

	public GameObject HealthBar; 
	public GameObject PowerBar;

	public LevelCompleteFailScript levelFailComplete;
	public StoreScript store;
	public GameObject hudItems;
	public GameObject aim;
	public GameObject TutorialPanel;
	public GameObject pausePanel;

	/// <summary>
	/// True from a successful invulnerability press until PlayerScript raises OnShieldDisaled; it
	/// blocks buying a second shield in the meantime.
	/// </summary>
	private bool isShieldOn;
	/// <summary>
	/// True from an airstrike launch until AirStrikeScript raises OnAirstrikeComplete or
	/// resetPowers runs.
	/// </summary>
	private bool isAirstrikeOn;
	/// <summary>
	/// Power left to spend, between zero and PreferenceManager.getPlayePower(); each ability press
	/// subtracts its cost and the refill button restores the maximum.
	/// </summary>
	private float currentPower;
	/// <summary>
	/// Costs set by setPowerValues; a press succeeds only when currentPower is at least the
	/// matching cost.
	/// </summary>
	private int pAirstrikePower;
	private int pMinesPower;
	private int pInvulPower;
	
    public AudioSource plusBtnSound;
    public AudioSource airstrikeLaunchSound;
    public AudioSource minePlotSound;
    public GameObject newUnitDialogue;
	
    /// <summary>
    /// Subscribes to static events, and OnDisable removes the same handlers; without that, a static
    /// event would keep calling this HUD after it is disabled or destroyed.
    /// </summary>
    void OnEnable()
    {
        PlayerScript.OnShieldDisaled += onShieldDisabled;
        PlayerScript.OnGameOver += gameOver;
        AirStrikeScript.OnAirstrikeComplete += OnAirStrikeComplete;
        EnemyScript.OnEnemyKilled += OnEnemyKilled;
        StoreScript.OnStoreClosed += onStoreClosed;
    }
    
    void OnDisable()
    {
        PlayerScript.OnShieldDisaled -= onShieldDisabled;
        PlayerScript.OnGameOver -= gameOver;
        AirStrikeScript.OnAirstrikeComplete -= OnAirStrikeComplete;
        EnemyScript.OnEnemyKilled -= OnEnemyKilled;
        StoreScript.OnStoreClosed -= onStoreClosed;
    }

    void Start()
    {
		// The scene is marked as gameplay only after 4 seconds via Invoke, and the power pool
		// starts full.
		Invoke ("setCurrentSceneValue",4);
        updatePowerCapacity();
    }

    public void onNewUnitSpawn()
    {
        newUnitDialogue.SetActive(true);
    }
	
	void setCurrentSceneValue()
	{
		Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
	}	
	
    /// <summary>
    /// Handler for StoreScript.OnStoreClosed. player.updatePlayerDetails starts enemy spawning and
    /// slides the guns in, and that tween's completion calls updateHUD. The pool is refilled last,
    /// so the round begins at full power.
    /// </summary>
    public void onStoreClosed()
    {
        Methods.resumeGame();
       
        Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
        resetPowers();
        player.updatePlayerDetails();
        aim.SetActive(true);
        updatePowerCapacity();
    }
	
    /// <summary>
    /// Called from PlayerScript.onShowGunComplete; setPowerValues runs here, so ability costs
    /// follow any upgrades bought in the store.
    /// </summary>
    public void updateHUD()
    {
        UpdateEnemyCount();
        Methods.UpdateText(txtLvl, PreferenceManager.getLevelNumber().ToString() );

        UpdateCoin();
        UpdateCash();
        setPowerValues();
    }

    void updatePowerCapacity()
    {
        currentPower = PreferenceManager.getPlayePower();
        updatePowerBar();
    }

    public void OnPausePressed()
    {
        Methods.pauseGame();
    }

    public void OnResumePressed()
    {
        Methods.resumeGame();
    }

    /// <summary>
    /// Spends pInvulPower and raises the shield; for example, with currentPower 100 and a cost of
    /// 40, the pool drops to 60. The press is ignored when power is short or a shield is already
    /// on.
    /// </summary>
    public void OnInvulPressed()
    {
        if( currentPower >= pInvulPower && !isShieldOn )
        {
            currentPower -= pInvulPower;
            updatePowerBar();
            player.enableShield();
            isShieldOn = true;
            Methods.playSound(plusBtnSound);
            GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":" + "PowerInvulnerabilityPressed");
        }
    }

    /// <summary>
    /// isAirstrikeOn stops a second launch until the current one completes. During the tutorial the
    /// static event is raised instead of logging analytics, and the launch sound plays in both
    /// cases.
    /// </summary>
    public void OnAirStrikePressed()
    {
        if( currentPower >= pAirstrikePower && !isAirstrikeOn )
        {
            currentPower -= pAirstrikePower;
            updatePowerBar();

            airstrike.launchStrike();
            isAirstrikeOn = true;

            if(!PreferenceManager.getGameTutorialShowin())
            {
                if( OnAirstrikePressed !=null )
                {
                    OnAirstrikePressed();
                }
            }
            else
            {
                GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":" + "PowerAirstrikePressed");
            }

            Methods.playSound(airstrikeLaunchSound);
        }
    }

    /// <summary>
    /// Unlike the shield and the airstrike there is no in-progress flag, so mines can be deployed
    /// again as long as power covers pMinesPower.
    /// </summary>
    public void OnMinesPressed()
    {
        if( currentPower >= pMinesPower)
        {
            
            currentPower -= pMinesPower;
            updatePowerBar();

            mine.deployMines();
            Methods.playSound(minePlotSound);
            GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":" + "PowerMinesPressed");
        }
    }

    public void OnLaserMissilePressed()
    {
        // Fires only when power covers pMinesPower, the LMC remaining-unit counter is positive and
        // at least one active object is tagged enemy. LASER_DAMAGE is written before fireMissile;
        // at laser level 2 it is LASER_ATTACK_BASE_DAMAGE plus twice SPECIAL_POWER_DAMAGE_UPGRADE.
        if( currentPower >= pMinesPower && LMC.g_enemyUnitsRemaining > 0 && getTotalEnemies() > 0)
        {
            currentPower -= pMinesPower;
            updatePowerBar();
            Constants.LASER_DAMAGE = Constants.LASER_ATTACK_BASE_DAMAGE + (PreferenceManager.getLaserLevel()*Constants.SPECIAL_POWER_DAMAGE_UPGRADE);
            
            laserMissile.fireMissile();
            Methods.playSound(minePlotSound);
        }
    }
	
	public int getTotalEnemies()
	{
		// FindGameObjectsWithTag returns only active objects, so disabled enemies are not counted.
		return GameObject.FindGameObjectsWithTag("enemy").Length;	
	}

    public void On3()
    {
    }

    public void OnHealthBtnPressed()
    {
        // Needs enough coins and health below the saved maximum, so a press at full health costs
        // nothing. Restoring health also clears the blood and heartbeat effects that
        // PlayerScript.setDamage turns on below 30.
        if (PreferenceManager.getPlayerCoins() >= STATCONSTANTS.HEALTH_REFILL_PRICE && player.getHealth() < PreferenceManager.getPlayeHealth())
        {
            PreferenceManager.decrementPlayerCoins(STATCONSTANTS.HEALTH_REFILL_PRICE);
            //reset the plyaer health
            player.setHealth(PreferenceManager.getPlayeHealth());
            updateHealthBar(PreferenceManager.getPlayeHealth());
            UpdateCoin();
            Methods.stopSound(player.heartBeatSound);
            player.BloodSplat.SetActive(false);
            Methods.playSound(plusBtnSound);
            GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":" + "HealthPressed");
        }
    }

    public void OnPowerUpBtnPressed()
    {
        // Sets the pool straight to the maximum rather than adding to it, so the price is the same
        // however much power is missing. The press is refused when the pool is already full or
        // coins are short.
        if (PreferenceManager.getPlayerCoins() >= STATCONSTANTS.POWER_REFILL_PRICE && currentPower < PreferenceManager.getPlayePower())
        {
            currentPower = PreferenceManager.getPlayePower();
            PreferenceManager.decrementPlayerCoins(STATCONSTANTS.POWER_REFILL_PRICE);
            updatePowerBar();
            UpdateCoin();
            Methods.playSound(plusBtnSound);
            if(!PreferenceManager.getGameTutorialShowin())
            {
                if( OnRefillBtnPressed !=null )
                {
                    OnRefillBtnPressed();
                }
            }
            else
            {
                GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":" + "PowerRefillPressed");
            }
        }
    }

    void OnEnemyKilled()
    {
        UpdateEnemyCount();
    }

    void UpdateEnemyCount()
    {
        Methods.UpdateText(txtEnemyCount, LMC.g_enemyUnitsRemaining.ToString());
    }

    void UpdateCoin()
    {
        Methods.UpdateText(txtCoin, PreferenceManager.getPlayerCoins().ToString());
    }

    void UpdateCash()
    {
        Methods.UpdateText(txtCash, PreferenceManager.getPlayerCash().ToString());
    }

    void OnAirStrikeComplete()
    {
        isAirstrikeOn = false;
    }

    void onShieldDisabled()
    {
        isShieldOn = false;
    }

    void updatePowerBar()
    {
        // Scales the bar on Y by the fraction of maximum power left; for example, 30 of 120 gives
        // 0.25.
        PowerBar.transform.localScale = new Vector3(1f, currentPower/PreferenceManager.getPlayePower(), 1f);
    }

    public void updateHealthBar(float currentHealth) 
    {
        // Uses the same fraction rule for health, so a full bar needs currentHealth equal to the
        // saved maximum health.
        HealthBar.transform.localScale = new Vector3(1f, currentHealth/PreferenceManager.getPlayeHealth(), 1f);
    }
	
	/// <summary>
	/// Chooses each ability's cost by comparing its saved upgrade level with
	/// STATCONSTANTS.LV_POWER_ADVANCED.
	/// </summary>
	void setPowerValues()
	{
		if(PreferenceManager.getAirStrikeLevel() >  STATCONSTANTS.LV_POWER_ADVANCED)
		{
			pAirstrikePower =STATCONSTANTS.ADVANCED_POWER;
		}
		else if(PreferenceManager.getAirStrikeLevel() > STATCONSTANTS.LV_POWER_ADVANCED)
		{
			pAirstrikePower =STATCONSTANTS.INTERMEDIATE_POWER;
		}
		else
		{
			pAirstrikePower =STATCONSTANTS.PRIMARY_POWER;
		}	
		
		
		if(PreferenceManager.getInvisiabilityLevel() >  STATCONSTANTS.LV_POWER_ADVANCED)
		{
			pInvulPower =STATCONSTANTS.ADVANCED_POWER;
		}
		else if(PreferenceManager.getInvisiabilityLevel() > STATCONSTANTS.LV_POWER_ADVANCED)
		{
			pInvulPower =STATCONSTANTS.INTERMEDIATE_POWER;
		}
		else
		{
			pInvulPower= STATCONSTANTS.PRIMARY_POWER;
		}
		
		
		if(PreferenceManager.getMinesLevel() > STATCONSTANTS.LV_POWER_ADVANCED)
		{
			pMinesPower = STATCONSTANTS.ADVANCED_POWER;
		}
		else if(PreferenceManager.getMinesLevel() > STATCONSTANTS.LV_POWER_ADVANCED)
		{
			pMinesPower = STATCONSTANTS.INTERMEDIATE_POWER;
		}
		else
		{
			pMinesPower = STATCONSTANTS.PRIMARY_POWER;
		}
	}
	
	/// <summary>
	/// Resets the mine and airstrike objects and clears isAirstrikeOn so another airstrike can
	/// launch; isShieldOn is left to the shield event.
	/// </summary>
	public void resetPowers()
	{
		mine.resetPower();
		airstrike.resetPowerSettings();
		isAirstrikeOn = false;
	}
	
    /// <summary>
    /// Handler for PlayerScript.OnGameOver. The same levelFailComplete panel serves both failure
    /// and completion: this method sets Constants.isGameOver true and lvlComplete sets it false.
    /// </summary>
    void gameOver()
    {
        Methods.pauseGame();
        Constants.isGameOver = true;
        hudItems.SetActive(false);
		aim.SetActive(false);
        levelFailComplete.gameObject.SetActive( true );
    }

    public void lvlComplete()
    {
        Constants.isGameOver = false;
        hudItems.SetActive(false);
		aim.SetActive(false);
        levelFailComplete.gameObject.SetActive( true );
        // Saves the next level number; for example, level 4 becomes 5.
        PreferenceManager.setLevelNumber(PreferenceManager.getLevelNumber()+1);
    }

    public void disableLvlComplete()
    {
        levelFailComplete.gameObject.SetActive( false);
		aim.SetActive(true);
    }


    /// <summary>
    /// Called from PlayerScript after it reaches a new position once the tutorial is done. Closing
    /// the store comes back through StoreScript.OnStoreClosed to onStoreClosed.
    /// </summary>
    public void showStore()
    {
        Constants.StoreFromMenu = false;	
		Constants.Current_Scene = Constants.Android_Scene.STORE;
		aim.SetActive(false);
        store.gameObject.SetActive(true);
    }

    public void ShowDistanceShot()
    {
        distaceShot.SetActive(true);
        LeanTween.scale(distaceShot, new Vector3(2f, 2f, 1f) , 0.5f).setOnComplete(onDistanceTextShowComplete);
        // The saved count is incremented before the switch on its exact new total, so an
        // achievement is requested when the count reaches exactly 1, 10, 25 or 50, and counts in
        // between unlock nothing.
        PreferenceManager.upgradeDistanceShots(1);
        int distanceShots = PreferenceManager.getDistanceShots();
        
        switch(distanceShots)
        {
        case 1:
            PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_DISTANCE_SHOT_1");
            break;
        case 10:
            PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_DISTANCE_SHOT_10");
            break;
        case 25:
            PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_DISTANCE_SHOT_25");
            break;
        case 50:
            PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_DISTANCE_SHOT_50");
            break;
            
        }
    }
    public void ShowHeadShot()
    {
        headShot.SetActive(true);
        LeanTween.scale(headShot, new Vector3(2f, 2f, 1f) , 0.5f).setOnComplete(onHeadTextShowComplete);
        // Same counting and thresholds as ShowDistanceShot, applied to head shots.
        PreferenceManager.upgradeHeadShots(1);
        int headShots = PreferenceManager.getHeadShots();
        Debug.Log("Head-SHOT" + headShots);
        switch(headShots)
        {
        case 1:
            PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_HEAD_SHOT_1");
            break;
        case 10:
            PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_HEAD_SHOT_10");
            break;
        case 25:
            PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_HEAD_SHOT_25");
            break;
        case 50:
            PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_HEAD_SHOT_50");
            break;
            
        }
    }
    /// <summary>
    /// Runs when the grow tween ends; it starts a shrink back and hides the label until the next
    /// shot reactivates it.
    /// </summary>
    void onDistanceTextShowComplete()
    {
        LeanTween.scale(distaceShot,new Vector2(1,1),0.4f);
        distaceShot.SetActive(false);
    }
    void onHeadTextShowComplete()
    {
        LeanTween.scale(headShot,new Vector2(1,1),0.4f);
        headShot.SetActive(false);
    }

    /// <summary>
    /// Pauses the game and hides the HUD and aim behind the pause panel; onPauseYes leaves for the
    /// Menus scene and onPauseNo undoes these steps.
    /// </summary>
    public void onBackPause()
    {
        aim.SetActive(false);
        Methods.pauseGame();
        hudItems.SetActive(false);
        pausePanel.SetActive(true);
    }
    public void onPauseYes()
    {
        // resumeGame pairs with the pauseGame call from onBackPause before the Menus scene loads.
        Methods.resumeGame();
        Application.LoadLevel("Menus");
    }
    public void onPauseNo()
    {
        aim.SetActive(true);
        Methods.resumeGame();
        // Refreshes the HUD camera the same way onShowGunComplete does before the HUD items are
        // shown again.
        disableEnableHudCamera();
        hudItems.SetActive(true);
        pausePanel.SetActive(false);
    }

    public void disableEnableHudCamera()
    {
        // Toggling enabled makes the tk2dCamera run its OnDisable and OnEnable. The HUDLayer bit
        // is then OR-ed into the culling mask so that layer renders and the other bits stay as
        // they were; if HUDLayer were layer 8, the mask would gain 256.
        hudCamera.enabled = false;
        hudCamera.enabled = true;
        hudCamera.camera.cullingMask |= (1 << LayerMask.NameToLayer("HUDLayer"));
    }
}
