using System;
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Main menu, level map, top bar and pause, driven as a player would.</summary>
    public class MenuTests : Play
    {
        static StringWriter Listen()
        {
            StringWriter printed = new StringWriter();
            // Console.SetOut replaces standard output for the whole process. Everything printed
            // after this call goes into the returned writer, and this code does not restore the
            // console.
            Console.SetOut(printed);
            return printed;
        }

        static void Tutorials()
        {
            PreferenceManager.setGameTutorialShown();
            PreferenceManager.setStoreTutorialShowin();
        }

        [Fact]
        public void MainMenuAdsSignInAndScreens()
        {
            // The banner is loaded and shown at the bottom once the menu has loaded, before any
            // button is pressed.
            Assert.Equal(new[] { "load banner " + AdManager.AdMob_BannerAd, "show Banner banner " + AdManager.AdMob_BannerAd + " at the bottom" }, BannerView.Log);
            Assert.Single(InterstitialAd.Log);
            Assert.Contains("connect " + AdManager.TAPJOY_APP_ID, TapjoyPlugin.Log);
            Assert.Equal(new[] { "content request main_menu (overlay at once)" }, Upsight.Log);
            Assert.Equal(new[] { "design SplashStart:LoadingStart:LoadingEnd", "design SplashStart:LoadingStart:LoadingEnd:MainMenuScreen" }, GA.Log);

            StringWriter printed = Listen();
            Do("press Menu OnLeaderBoardPressed");
            // Before sign-in the leaderboard button prints nothing and the sign-in button stays
            // visible.
            Assert.DoesNotContain("leaderboard screen", printed.ToString());
            Assert.True(Active("SigIn_Btn") != null);
            Do("press Menu OnLoginPressed", "press Menu OnLeaderBoardPressed", "press Menu OnAchievementsPressed");
            Assert.True(PreferenceManager.HasLogIn);
            Assert.True(Active("SigIn_Btn") == null);
            Assert.Contains("Loaded Achievements: 0", printed.ToString());
            Assert.Contains("Social: leaderboard screen", printed.ToString());
            Assert.Contains("Social: achievements screen", printed.ToString());
            Assert.Contains("design SplashStart:LoadingStart:LoadingEnd:MainMenuScreen:LoginButtonMainMenu", GA.Log);

            Do("press Menu OnPlayButtonPressed", "wait 0.5");
            Assert.True(Active("LevelMap") != null && Active("btnBack") != null);
            // Back from the map returns to the menu, so the Store button can be pressed there.
            Do("press TopBar OnBackClicked", "press Menu OnStoreButtonPressed", "wait 0.5");
            Assert.True(Active("Store") != null);
            Assert.True(Active("Menu") == null);
            NoExceptions();
        }

        /// <summary>Saved level, the node that is current (16 is 1 again, 30 is 15).</summary>
        [Theory]
        [InlineData(1, 1)]
        [InlineData(17, 2)]
        [InlineData(30, 15)]
        public void LevelMapNodesAndTheCurrentOneStartsTheLevel(int level, int node)
        {
            // The current node is ((level - 1) % 15) + 1: level 17 gives node 2, level 30 gives
            // node 15, and level 16 gives node 1.
            PreferenceManager.setLevelNumber(level);
            Do("press Menu OnPlayButtonPressed", "wait 0.5");
            for (int i = 1; i <= 15; i++)
            {
                GameObject n = Active("Level" + i);
                Assert.Equal(i == node, n.collider.enabled);
                // Only the current node's collider is on. Nodes up to and including the current
                // one show sprite 16, and later ones show 14.
                Assert.Equal(i > node ? 14 : 16, n.GetComponent<tk2dSprite>().spriteId);
            }
            Assert.Equal("Level" + node, Active("Dot").transform.parent.name);
            Do("press LevelMap onLevelButton");
            // The level button first opens the Loading scene, and Gameplay follows 0.2 s later.
            // The saved level stays the same.
            Assert.Equal(Constants.SceneName.Loading, Application.loadedLevelName);
            Do("wait 0.2");
            Assert.Equal(Constants.SceneName.Gameplay, Application.loadedLevelName);
            Assert.Equal(level, PreferenceManager.getLevelNumber());
            NoExceptions();
        }

        [Fact]
        public void LevelMapAfterAResultContinuesInPlace()
        {
            Tutorials();
            PreferenceManager.setLevelNumber(2);
            // This runs through level 2, ends the stage with Stages OnLevelComplete instead of
            // shooting, and goes from the result screen back to the level map.
            Do("press Menu OnPlayButtonPressed", "wait 0.5", "press LevelMap onLevelButton", "wait 8",
                "press Store OnBack", "wait 3", "press TotalUnits onYes", "wait 2",
                "press Stages OnLevelComplete", "wait 3", "press ResultScreen OnNext", "wait 4");
            Assert.True(Active("LevelMap") != null);
            // Back does not reopen the result screen, which would pay again.
            int cash = PreferenceManager.getPlayerCash();
            Do("press TopBar OnBackClicked", "wait 1");
            Assert.True(Active("LevelMap") != null && Active("ResultScreen") == null);
            Assert.Equal(cash, PreferenceManager.getPlayerCash());
            // The saved level is now 3, so the dot sits on Level3.
            Assert.Equal("Level3", Active("Dot").transform.parent.name);
            Do("press LevelMap onLevelButton", "wait 8");
            Assert.Equal(Constants.SceneName.Gameplay, Application.loadedLevelName);
            Assert.True(Active("LevelMap") == null && Active("ResultScreen") == null && Active("Stage1Start") == null);
            // Level 3 starts the player at Stage2Start, within 3 units, and the store opens again
            // before play.
            Assert.True(Vector3.Distance(Active("Player").transform.position, Active("Stage2Start").transform.position) <= 3f);
            Assert.True(Active("Store") != null);
            NoExceptions();
        }

        [Fact]
        public void TopBarValuesPanelAndBackNavigation()
        {
            // The expected texts imply a start of 200 cash and 10 gems: 200 + 4800 = 5000 and 10 +
            // 32 = 42. The two increments show XP level 2.
            PreferenceManager.incrementPlayerCash(4800);
            PreferenceManager.incrementPlayerCoins(32);
            PreferenceManager.incrementXpLevel();
            PreferenceManager.incrementXpLevel();
            PreferenceManager.updatePlayerXP(650);
            PreferenceManager.setEnergy(40f);
            // Reloading the menu makes the top bar read the new values.
            Application.LoadLevel(Constants.SceneName.Menu);
            Do("wait 1.5");
            Assert.Equal("5000", Active("txtCashCount").GetComponent<TextMesh>().text);
            Assert.Equal("42", Active("txtGemCount").GetComponent<TextMesh>().text);
            Assert.Equal("2", Active("txtLevelCount").GetComponent<TextMesh>().text);
            // Energy 40 shows as a bar scale of 0.4. At level 2, 650 XP shows as half the XP bar.
            Assert.Equal(0.4f, Active("energyBar").transform.localScale.x, 2);
            Assert.Equal(0.5f, Active("xpBar").transform.localScale.x, 2);

            // The cash button opens the cash tab; its pack is asked of billing, which answers unpaid.
            Do("press TopBar OnBuyCashClicked");
            Assert.True(Active("cashTab") != null && Active("coinsTab") == null);
            // Pack 2 asks billing for cash_150000. The billing answers failed, so cash stays at
            // 5000.
            Do("press CashCoinsPanel OnPackPressed 2", "wait 0.2");
            Assert.Equal("purchase requested: cash_150000", GoogleIAB.Log[0]);
            Assert.StartsWith("purchase of cash_150000 failed", GoogleIAB.Log[1]);
            Do("press TopBar OnBuyCoinClicked", "press CashCoinsPanel OnPackPressed 9", "wait 0.2");
            Assert.True(Active("coinsTab") != null && Active("cashTab") == null);
            // Pressing coin pack 9 adds no billing entry, and neither cash nor gems change.
            Assert.Equal(2, GoogleIAB.Log.Count);
            Assert.Equal(5000, PreferenceManager.getPlayerCash());
            Assert.Equal(42, PreferenceManager.getPlayerCoins());
            Do("press TopBar OnBackClicked");
            Assert.True(Active("CashCoinsPanel") == null && Active("btnBack") == null);

            // Back closes the panel to the map it was opened over, then the map, then quits.
            Do("press Menu OnPlayButtonPressed", "press TopBar OnBuyCoinsCashClicked", "press TopBar OnBackClicked");
            Assert.True(Active("CashCoinsPanel") == null && Active("LevelMap") != null);
            Do("press TopBar OnBackClicked");
            Assert.True(Active("LevelMap") == null && Active("Menu") != null);
            Assert.False(Engine.QuitRequested);
            Do("press TopBar OnBackClicked");
            // Back from the menu is the only step that requests a quit.
            Assert.True(Engine.QuitRequested);
            NoExceptions();
        }

        [Fact]
        public void StoreBackReturnsToTheMenu()
        {
            Tutorials();
            // Back from the store opened from the menu removes the store and the back button and
            // shows the menu again.
            Do("press Menu OnStoreButtonPressed", "wait 0.5", "press TopBar OnBackClicked");
            Assert.True(Active("Store") == null && Active("Menu") != null && Active("btnBack") == null);
            NoExceptions();
        }

        [Fact]
        public void PauseResumesOrQuitsToTheMenu()
        {
            Tutorials();
            PreferenceManager.setLevelNumber(2);
            Do("press Menu OnPlayButtonPressed", "wait 0.5", "press LevelMap onLevelButton", "wait 8", "press Store OnBack", "wait 3",
                "press Hud onBackPause");
            // Pausing sets the time scale to 0 and swaps the HUD items for the pause panel.
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Active("pausePanel") != null && Active("hudItems") == null);
            Do("press Hud onPauseNo");
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Active("pausePanel") == null && Active("hudItems") != null);
            Do("press Hud onBackPause", "press Hud onPauseYes", "wait 0.5");
            // Quitting from the pause returns the time scale to 1 before the menu loads.
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(Constants.SceneName.Menu, Application.loadedLevelName);
            Assert.True(Active("Menu") != null);
            NoExceptions();
        }
    }
}
