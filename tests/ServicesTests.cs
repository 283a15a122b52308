using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

namespace Tests
{
    /// <summary>Services, effects, the debug camera, the turret and the cannons (jobs 17 to 20).</summary>
    public class ServicesTests : Play
    {
        /// <summary>From the menu into level 1: the tutorial, or with both tutorials seen the store.</summary>
        static void ToGameplay(bool tutorialsSeen)
        {
            if (tutorialsSeen)
            {
                PreferenceManager.setGameTutorialShown();
                PreferenceManager.setStoreTutorialShowin();
            }
            Do("press Menu OnPlayButtonPressed", "wait 1", "press LevelMap onLevelButton", "wait 8");
        }

        static List<GameObject> All(string name)
        {
            return Engine.SceneObjects().Where(go => go.name == name && go.activeInHierarchy).ToList();
        }

        [Fact]
        public void AdsGoOutUntilAPaidPurchaseRemovesThemAndServicesStartOnce()
        {
            Assert.Equal("show Banner banner " + AdManager.AdMob_BannerAd + " at the bottom", BannerView.Log.Last());
            Assert.Single(InterstitialAd.Log);
            Assert.Equal("connect " + AdManager.TAPJOY_APP_ID, TapjoyPlugin.Log.Last());
            Assert.Single(Tapstream.Log);
            PreferenceManager.setStoreTutorialShowin();
            Do("press Menu OnStoreButtonPressed", "press TopBar OnBackClicked");
            Assert.Equal(new[] { "main_menu", "store_open" }, Upsight.Log.Select(e => e.Split(' ')[2]));

            GoogleIAB.payNextPurchase();
            Do("press TopBar OnBuyCoinsCashClicked", "press CashCoinsPanel OnPackPressed 9");
            Assert.Empty(GoogleIAB.Log);
            Do("press CashCoinsPanel OnPackPressed 2", "wait 0.1", "press TopBar OnBackClicked");
            Assert.Equal(85, PreferenceManager.getPlayerCoins());
            Assert.True(PreferenceManager.AdsRemoved);
            Assert.StartsWith("hide banner", BannerView.Log.Last());
            Assert.Contains("design IAPStore", GA.Log);
            Assert.Contains("business IAP:gems_75 75 Gems", GA.Log);

            int banners = BannerView.Log.Count;
            Do("press Menu OnStoreButtonPressed", "press TopBar OnBackClicked");
            ToGameplay(false);
            Assert.NotNull(Active("TapStreamManager"));
            Do("press Hud onBackPause", "press Hud onPauseYes", "wait 1");
            Assert.NotNull(Active("Menu"));
            Assert.Equal(2, Upsight.Log.Count);
            Assert.Equal(banners, BannerView.Log.Count);
            Assert.Single(TapjoyPlugin.Log, e => e.StartsWith("connect"));
            NoExceptions();
        }

        [Theory]
        [InlineData(true, 10, "gems_15")]
        [InlineData(true, 31, "gems_75")]
        [InlineData(true, 1300, "gems_1300")]
        [InlineData(true, 5000, "gems_1300")]
        [InlineData(false, 50, "cash_24000")]
        [InlineData(false, 150000, "cash_150000")]
        [InlineData(false, 2000000, "cash_1500000")]
        public void ClosestOfferIsTheSmallestPackThatCoversTheNeed(bool gems, int need, string pack)
        {
            AdManager.showClosestOffer(gems, need);
            Do("wait 0.1");
            Assert.Equal("purchase requested: " + pack, GoogleIAB.Log.Single(e => e.StartsWith("purchase requested")));
            Assert.False(PreferenceManager.AdsRemoved);
            NoExceptions();
        }

        [Theory]
        [InlineData(false, 3)]
        [InlineData(true, 0)]
        public void AnalyticsAreDroppedOnAmazonBuilds(bool amazon, int events)
        {
            Constants.isAmazonBuild = amazon;
            GAManager ga = SyvoFen.SingeltonBase<GAManager>.Instance;
            ga.LogDesignEvent("D");
            ga.LogBusinessEvent("B", "Gems", 15);
            ga.LogErrorEvent(GA_Error.SeverityType.error, "E");
            Assert.Equal(events, GA.Log.Count(e => e == "design D" || e == "business B 15 Gems" || e == "error error E"));
            NoExceptions();
        }

        [Fact]
        public void AchievementsAndScoresReachTheSignInServiceOnceSignedIn()
        {
            PlayServicesManager.UnlockAchievement("EARLY");
            PlayServicesManager.SubmitScore(3, "BOARD");
            Do("press Menu OnLoginPressed");
            PlayServicesManager.UnlockAchievement("LATE");
            PlayServicesManager.SubmitScore(7, "BOARD");
            IAchievement[] achievements = null;
            Social.LoadAchievements(a => achievements = a);
            Assert.Equal(new[] { "LATE" }, achievements.Select(a => a.id));
            StringWriter shown = new StringWriter();
            Console.SetOut(shown);
            Do("press Menu OnLeaderBoardPressed");
            Assert.Contains("1 score(s): 7 on 'BOARD'", shown.ToString());
            NoExceptions();
        }
    }
}
