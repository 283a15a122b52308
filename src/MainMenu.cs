/*
 * Runs the main menu. Start enables the UI camera and does the once-per-process ad setup. It then
 * shows the banner and the main-menu placement, slides in the bottom bar and logs analytics
 * events. The buttons open the level map or the store, show leaderboards and achievements, or
 * start sign-in. A successful sign-in stores the login flag, loads achievements and hides the
 * sign-in button.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class MainMenu : MonoBehaviour 
{
    public GameObject StorePrefab;
    public GameObject SigIn_Btn;
    public GameObject btnPlay;
	public GameObject levelMap;

	//Bottom Menu Bar
	public TopBarScript topBar;
	public AnimateTweenUsingPositionArray BootomBar;
	public GameObject uiCamera;

	float playbtnScale = 1.25f;
	float playbtnAnimTime = 0.7f;
    
	void Start () 
    {

		uiCamera.SetActive (true);
		GA.API.Design.NewEvent("SplashStart:LoadingStart:LoadingEnd");
		Constants.Current_Scene = Constants.Android_Scene.MENU;
		// Islaunched is static, so returning to this scene skips the banner request, interstitial
		// load and Tapjoy connect; the banner is still shown on every visit.
		if (!AdManager.Islaunched) {
			AdManager.Islaunched = true;
			AdManager.loadBanner ();
			AdManager.RequestAdMobInterstitial ();
			AdManager.initTapJoy ();
		}
		AdManager.showAdmob ();
		AdManager.ShowPHContent (AdManager.PH_MAINMENU);
		BootomBar.MoveToPostion (0, false, 1f);
        GA.API.Design.NewEvent("SplashStart:LoadingStart:LoadingEnd:MainMenuScreen");


    }
    void Update()
    {

    }

    void OnConsume()
    {
        GoogleIAB.consumeProduct("android.test.purchased");
    }
    public void OnPlayButtonPressed(){

		GA.API.Design.NewEvent("SplashStart:LoadingStart:LoadingEnd:MainMenuScreen:PlayButtonMainMenu");

        // Marks the map as opened from the menu; the result screen sets this to false when it
        // opens the map.
        Constants.LevelSwitchFromMenu = true;
        levelMap.SetActive(true);
		topBar.btnBack.SetActive (true);
    }

    public void OnStoreButtonPressed()
    {
		GA.API.Design.NewEvent("SplashStart:LoadingStart:LoadingEnd:MainMenuScreen:StoreButtonMainMenu");

        Constants.StoreFromMenu = true;
        Constants.Current_Scene = Constants.Android_Scene.STORE;
        this.gameObject.SetActive(false);
        StorePrefab.SetActive(true);
		topBar.btnBack.gameObject.SetActive (true);
    }

    
    public void OnLoginPressed()
    {
		GA.API.Design.NewEvent("SplashStart:LoadingStart:LoadingEnd:MainMenuScreen:LoginButtonMainMenu");

        Social.localUser.Authenticate(OnAuthCB);
    }
    public void OnLeaderBoardPressed()
    {
		GA.API.Design.NewEvent("SplashStart:LoadingStart:LoadingEnd:MainMenuScreen:LeaderboardButtonMainMenu");

        PlayServicesManager.ShowLeaderboard();
    }

    public void OnAchievementsPressed()
    {
		GA.API.Design.NewEvent("SplashStart:LoadingStart:LoadingEnd:MainMenuScreen:AchievementButtonMainMenu");

        PlayServicesManager.ShowAchievement();
    }
    void OnAuthCB(bool result)
    {
        Debug.Log("GPGUI: Got Login Response: " + result);
        // A failed sign-in only logs, which leaves the sign-in button visible for another try.
        if (result)
        {
            PreferenceManager.HasLogIn = true;
            Social.LoadAchievements(OnLoadAC);
            
            SigIn_Btn.SetActive(false);
            
        }
    }
    public void OnLoadAC(IAchievement[] achievements)
    {
        Debug.Log("GPGUI: Loaded Achievements: " + achievements.Length);
    }
}
