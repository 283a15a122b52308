/*
 * The result screen for a finished stage. Enabling it scales the panel in, stops the heartbeat and
 * blood effects, and extends the untouchable streak. It then computes and pays rewards, fills in
 * the kill tallies, and slides the stat rows in. Constants.isGameOver chooses the fail or win
 * layout, the sound, the analytics event and whether coins are paid. After setValues, the screen
 * clears isKillShot, totalEnemies and totalSpawn, so it must be enabled only after gameplay has
 * finished updating them. OnRetry reloads the loading scene; OnNext slides the stats back out and,
 * three seconds later, swaps this panel for the level map.
 */
using UnityEngine;

public class LevelCompleteFailScript : MonoBehaviour
{
    public RateUsScript rateUs;
    public HudScript hud;
    public PlayerScript player;

    public AudioSource failSound;
    public AudioSource completeSound;

    private EnemySpawnManager spawnManager;

    public TextMesh Title, CashText, CoinsText, PlayerHealthText, EnemyScoreText, TankScoreText, HelicopterScoreText, planeScoreText, BossSocreText, JeepScoreText, WinText, FailText;
    public GameObject btnRetry;
    public GameObject btnContinue;

    public GameObject levelUpScreen;
    public TextMesh txtLevelCount;

    public GameObject LevelMap;

    //TopBar Object
    public TopBarScript topBar;

    //Level Complete Objects
    public AnimateTweenUsingPositionArray[] EnemiesStats;
    public AnimateTweenUsingPositionArray CashTween;
    public AnimateTweenUsingPositionArray CoinsTweens;
    public AnimateTweenUsingPositionArray NextButton, RetryButton;
    bool IslevelFail = true;

    int Cash = 200;
    int Coins = 3;
    int PlayerHealth = 100;
    int EnemyScore = 20;
    int TankScore = 3, HelicopterScore = 2;

    public static event System.Action OnContinuePressed;

    public GameObject winMedal, failMedal;

    // Use this for initialization
    void Start () 
    {

    }
    private void OnEnable()
    {
		topBar.gameObject.SetActive(true);
        topBar.updateBars();
        topBar.btnBack.SetActive(false);
        Methods.stopSound(player.heartBeatSound);
        player.BloodSplat.SetActive(false);
        // Cleared first, so the rate-us check below sees false unless setValues sets it from the
        // XP update.
        Constants.isLevelUp = false;

        // The panel starts at zero scale. setUseEstimatedTime makes the tween follow real time, so
        // it still plays while the game is paused.
        this.transform.localScale = Vector3.zero;
		LeanTween.scale(gameObject,Vector3.one, 0.25f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);

        // Only a stage finished without being hit adds to the streak. An achievement unlocks when
        // the count after the increment is exactly 1, 5, 10 or 50.
        if (!Constants.isGotHit)
        {
            PreferenceManager.upgradeUntouchable(1);
            int untouch = PreferenceManager.getUntouchable();
            switch (untouch)
            {
                case 1:
                    PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_UNTOUCHABLE_1");
                    break;
                case 5:
                    PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_UNTOUCHABLE_5");
                    break;
                case 10:
                    PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_UNTOUCHABLE_10");
                    break;
                case 50:
                    PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_UNTOUCHABLE_50");
                    break;
            }
        }
        // Must run before the resets below, because the XP award in setValues reads
        // Constants.totalEnemies.
        setValues();
        Constants.isKillShot = false;
        Constants.totalEnemies = 0; 
        Constants.totalSpawn = 0;
        Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;

		if(!PreferenceManager.HasRatedUs)
		{
			Constants.RATEUS_COUNTER++;
			// Every SHOW_RATEUS_VALUE-th result screen offers the rate prompt. If a level-up
			// screen is showing at that point, the counter is set to 2 instead.
			if(Constants.RATEUS_COUNTER%Constants.SHOW_RATEUS_VALUE == 0)
			{
				if(!Constants.isLevelUp) {
					rateUs.gameObject.SetActive(true);
				}
				else{
					Constants.RATEUS_COUNTER =2;
				}
			}
		}
    }

    void ShowMopub()
    {
        Debug.Log("****************AdMobShow");
        AdManager.ShowPHContent(AdManager.PH_LEVELCOMPLETE);
    }

    void setValues()
    {
        AdManager.ShowPHContent(AdManager.PH_LEVELCOMPLETE);
        AdManager.ShowAdmobInterstitial();
        float healthLeft = player.getHealth();
        spawnManager = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<EnemySpawnManager>();
        // Cash is the kill bonus, plus the stage completion cash on a win only. For example, a
        // kill bonus of 150 and completion cash of 300 give 450 on a win and 150 on a fail.
        int cashReward = Constants.killBonus + (Constants.isGameOver ? 0 : spawnManager.getLevelManager().calculateStageCompletionCash());
        // Coins depend on remaining health. The fail branch below zeroes them after CoinsText was
        // filled, so it writes the text again.
        int coinsReward = spawnManager.getLevelManager().calculateStagebonus(healthLeft);

        CashText.text = cashReward.ToString();
        CoinsText.text = coinsReward.ToString();

        // Negative health is clamped to 0 only for display; the coin bonus above used the
        // unclamped value.
        if (healthLeft < 0)
            healthLeft = 0;

        PlayerHealthText.text = healthLeft.ToString();
        if(Constants.isGameOver)
        {
			GA.API.Design.NewEvent("Level"+ PreferenceManager.getLevelNumber().ToString()  + ":Fail");


            Methods.playSound(failSound);


            failMedal.SetActive(true);
            winMedal.SetActive(false);

            coinsReward =0;


            Title.text = "LEVEL FAILED";
            WinText.gameObject.SetActive(false);
            btnRetry.SetActive(true);
            btnContinue.SetActive(false);

            FailText.gameObject.SetActive(true);

            CoinsText.text = coinsReward.ToString();

        }
        else
        {
			GA.API.Design.NewEvent("Level"+ PreferenceManager.getLevelNumber().ToString()  + ":Success");
            Methods.playSound(completeSound);

            PlayServicesManager.SubmitScore(PreferenceManager.getLevelNumber(), "YOUR_LEADERBOARD_ID");

            winMedal.SetActive(true);
            failMedal.SetActive(false);
            
        }

        // The XP count is totalEnemies minus LMC.g_enemyUnitsRemaining; for example, 20 enemies
        // with 4 remaining give 16.
        STATCONSTANTS.calculateAndSaveXp(Constants.totalEnemies - LMC.g_enemyUnitsRemaining, 0);
        Constants.isLevelUp = STATCONSTANTS.updateXpLevel();///level up if xp is enough

        // Rewards are saved before the bars refresh, so updateBars and updateCashAndGems show the
        // new totals.
        PreferenceManager.incrementPlayerCoins(coinsReward);
        PreferenceManager.incrementPlayerCash(cashReward);

        topBar.updateBars();
        if (Constants.isLevelUp)
        {
            levelUpScreen.SetActive(true);
            txtLevelCount.text = PreferenceManager.getXpLevel().ToString();
        }
        topBar.updateCashAndGems();

        setEnemyDetail();

    }

    void setEnemyDetail()
    {
        if (Constants.isGameOver)
        {
            // On a fail, time resumes for 3 seconds so the slide-in tweens can run, and then
            // pauseAgain calls pauseGame.
            Methods.resumeGame();
            Invoke("pauseAgain", 3f);

        }

        for (int i = 0; i < EnemiesStats.Length; i++)
        {
            // The third argument grows by 0.2 per row (0, 0.2, 0.4, ...), which staggers the rows.
            // Position 0 here and position 1 in resetanimations move the same rows in and back
            // out.
            EnemiesStats[i].MoveToPostion(0, false, i/5f);
        }

        // Rocket-soldier kills count in the soldier tally, and both jeep kill types count in the
        // jeep tally.
        EnemyScoreText.text = ((Constants.kill_count_soldier + Constants.kill_count_rocket) + "/" + Constants.total_count_soldier).ToString();
        TankScoreText.text = (Constants.kill_count_tank + "/" + Constants.total_count_tank).ToString();
        HelicopterScoreText.text = (Constants.kill_count_copter + "/" + Constants.total_count_copter).ToString();
        planeScoreText.text = (Constants.kill_count_plane + "/" + Constants.total_count_plane).ToString();
        JeepScoreText.text = ((Constants.kill_count_mgJeep + Constants.kill_count_rocketjeep) + "/" + Constants.total_count_Jeep).ToString();

        // Every fifth level shows a boss row, 1/1 on a win and 0/1 on a fail; all other levels
        // show 0/0.
        if (PreferenceManager.getLevelNumber() % 5 == 0)
        {
            if (Constants.isGameOver)
            {
                BossSocreText.text = "0/1";
            }
            else
            {
                BossSocreText.text = "1/1";
            }
        }
        else
        {
            BossSocreText.text = "0/0";
        }



        // Rewards move with 1.3 and the button with 2, later than the stat rows. Only the button
        // that matches the outcome is moved.
        CashTween.MoveToPostion(0, false, 1.3f);
        CoinsTweens.MoveToPostion(0, false, 1.3f);

        if (Constants.isGameOver)
        {
            RetryButton.MoveToPostion(0, false, 2f);
        }
        else
        {
            NextButton.MoveToPostion(0, false, 2f);
        }

    }
    void pauseAgain()
    {
        Methods.pauseGame();
    }
    public void OnRetry()
    {
        // Clears the hit flag and shared counters and resumes time before loading, so the next
        // stage starts unpaused with fresh counts.
        Constants.isGotHit = false;
        Constants.reset();
        Methods.resumeGame();
        Constants.Current_Scene = Constants.Android_Scene.LOADING;
        AdManager.loadLeadBolt();
        Application.LoadLevel("LoadingScene");
    }
    public void OnNext()
    {
        resetanimations();
        // The 3-second delay lets the slide-out tweens finish before the panel is hidden.
        Invoke("loadLevelMap", 3);
    }
    void resetanimations()
    {
		for (int i = 0; i < EnemiesStats.Length; i++) {
			EnemiesStats [i].MoveToPostion (1, false, i/5f);
		}
		CashTween.MoveToPostion(1, false, 1.3f);
		CoinsTweens.MoveToPostion(1, false, 1.3f);

		NextButton.MoveToPostion(1, false, 2f);
    }
    void loadLevelMap()
    {
        Constants.isGotHit = false;
        this.gameObject.SetActive(false);
        // Marks the map as opened from a result screen; the main menu sets this to true.
        Constants.LevelSwitchFromMenu = false;
        LevelMap.SetActive(true);
    }
}
