/*
 * Tests the store and energy through the same commands a player would give. Helpers read a text
 * anywhere in the scene, tell whether the host refused a press, find the last purchase request in
 * the billing log, and reload the menu with saved values kept. The scenarios cover buying and
 * upgrading across the store's three screens, the store tutorial's locked buttons, the one-time
 * gun offer, energy refilled while closed and for gems, and the pack chosen for a shortfall.
 * Purchases here come back unpaid unless payNextPurchase was called first.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StoreTests : Play
    {
        static string Text(string name)
        {
            // Unlike the result-screen helper, this searches the whole scene by name; a missing
            // object throws here.
            return Active(name).GetComponent<TextMesh>().text;
        }

        static bool Refused(string press)
        {
            // The host's answer to a press it can't carry out contains this phrase.
            return Do(press).Contains("hidden or disabled");
        }

        static string LastPurchase()
        {
            // Null when no purchase has been requested.
            return GoogleIAB.Log.FindLast(e => e.StartsWith("purchase requested"));
        }

        /// <summary>The player starts the game again with the saved values now held.</summary>
        static void Restart()
        {
            // Only the scene is reloaded: statics, logs and PlayerPrefs stay as they are. One step
            // runs the new scene's start-up, which reads the saved values.
            Engine.LoadLevel(Constants.SceneName.Menu);
            Engine.Step();
        }

        [Fact]
        public void StoreBuysAndUpgradesGunsAndPowersAcrossItsThreeScreens()
        {
            PreferenceManager.setStoreTutorialShowin();
            // A new player has 10 gems, so this makes 90.
            PreferenceManager.incrementPlayerCoins(80);
            Do("press Menu OnStoreButtonPressed", "wait 1", "press Store OnGun2");
            Assert.Equal("70", Text("txtPrice"));
            Assert.Equal("-", Text("Current"));
            // Gun 2 costs 70 gems, so 90 - 70 leaves 20, and buying also selects it.
            Do("press Store OnBuy", "wait 1");
            Assert.True(PreferenceManager.getIsGunUnLocked(2));
            Assert.Equal(2, PreferenceManager.getSelectedGun());
            Assert.Equal(20, PreferenceManager.getPlayerCoins());
            Assert.Null(Active("Lock2"));
            Assert.NotNull(Active("Selected2"));
            // The price shown moves on to the gun's next upgrade.
            Assert.Equal("200", Text("txtPrice"));

            // Gun 6 costs 450 gems: the closest pack is asked for, billing answers unpaid.
            Do("press Store OnGunsRight", "press Store OnGun6", "press Store OnBuy", "wait 0.5");
            Assert.Equal("purchase requested: gems_600", LastPurchase());
            Assert.False(PreferenceManager.getIsGunUnLocked(6));
            Assert.Equal(20, PreferenceManager.getPlayerCoins());
            Assert.NotNull(Active("CashCoinsPanel"));
            // Back closes the panel opened by the declined offer onto the store.
            Do("press TopBar OnBackClicked");
            Assert.True(Active("CashCoinsPanel") == null && Active("Store") != null && Active("btnBack") != null);

            // Upgrading gun 1 costs 100 of the starting 200 cash and raises its rate to 71.
            Do("press Store OnGunsLeft", "press Store OnGun1", "press Store OnUpdate", "wait 1");
            Assert.Equal(71, PreferenceManager.getAirGunRate1());
            Assert.Equal(100, PreferenceManager.getPlayerCash());
            Assert.Equal("71", Text("Current"));
            Assert.Equal("200", Text("txtPrice"));
            Assert.Equal("100", Text("txtCashCount"));

            Do("press Store OnNext", "press Store OnHealth", "press Store OnUpdate", "press Store OnPower", "press Store OnUpdate");
            // Health costs 50 cash, leaving 50; the power upgrade leaves cash at 50.
            Assert.Equal(110, PreferenceManager.getPlayeHealth());
            Assert.Equal(50, PreferenceManager.getPlayerCash());
            Assert.Equal(120, PreferenceManager.getPlayePower());
            Assert.Equal("20", Text("txtPrice"));
            Assert.Equal("140", Text("Next"));
            // Health short of cash asks billing once; each decline logs its own offer's failure once.
            int asked = GoogleIAB.Log.Count;
            // With 50 cash, each further health update falls short and asks for the smallest cash
            // pack.
            Do("press Store OnHealth", "press Store OnUpdate", "press Store OnUpdate", "wait 0.5");
            Assert.Equal(new[] { "purchase requested: cash_24000", "purchase requested: cash_24000" },
                GoogleIAB.Log.GetRange(asked, GoogleIAB.Log.Count - asked).FindAll(e => e.StartsWith("purchase requested")));
            // Three failures in all: this pair and the declined gun 6 offer.
            Assert.Equal(3, GA.Log.FindAll(e => e.EndsWith(":Fail")).Count);
            Do("press TopBar OnBackClicked");

            Do("press Store OnNext", "press Store OnAirStrike", "press Store OnUpdate");
            // The air strike update raises its level to 2 and the next price to 11.
            Assert.Equal(2, PreferenceManager.getAirStrikeLevel());
            Assert.Equal("11", Text("txtPrice"));
            Do("press Store OnMineBomb", "press Store OnUpdate", "wait 1");
            Assert.Equal(1, PreferenceManager.getMinesLevel());
            // One gem remains after the air strike and mine updates.
            Assert.Equal(1, PreferenceManager.getPlayerCoins());
            PreferenceManager.incrementPlayerCoins(15);
            Do("press Store OnLaserMissile", "press Store OnUpdate");
            // The 15 extra gems pay for the laser: level 2, next 3, price 17.
            Assert.Equal((2, "3", "17"), (PreferenceManager.getLaserLevel(), Text("Next"), Text("txtPrice")));
            // Two Next presses from the gun screen leave the special power section at the origin.
            Assert.Equal(Vector3.zero, Active("SpecialPowerSection").transform.localPosition);

            // Two Previous presses bring the gun section back to the origin; Back then closes the
            // store to the menu.
            Do("press Store OnPrevious", "press Store OnPrevious", "wait 1");
            Assert.Equal(Vector3.zero, Active("GunSection").transform.localPosition);
            Do("press Store OnBack");
            Assert.Null(Active("Store"));
            Assert.NotNull(Active("Menu"));
            Assert.Null(Active("btnBack"));
            NoExceptions();
        }

        [Fact]
        public void StoreTutorialLetsOnlyTheHighlightedButtonWorkUntilItsLastContinue()
        {
            // Without the store tutorial flag, opening the store starts its tutorial.
            Do("press Menu OnStoreButtonPressed", "wait 1");
            Assert.NotNull(Active("welcomeDialog"));
            // Until a dialog's Continue, presses outside the highlighted button are refused.
            Assert.True(Refused("press Store OnNext"));
            Do("press StoreTutorial OnWelcomeContinuePressed", "press StoreTutorial OnUpgradeGuNContinuePressed");
            Assert.True(Refused("press Store OnGun2"));
            Assert.True(Refused("press Store OnGun5"));
            Do("press Store OnGun1");
            // Once gun 1 is selected, pressing it again is refused, so the tutorial moves on only
            // through Update.
            Assert.True(Refused("press Store OnGun1"));
            Do("press Store OnUpdate");
            // The guided upgrade spends 100 of the 200 cash.
            Assert.Equal(100, PreferenceManager.getPlayerCash());
            Assert.NotNull(Active("powerUpgradePanel"));
            Assert.True(Refused("press Store OnNext"));
            Do("press StoreTutorial onPowerUpgradeContinuePressed", "press Store OnNext");
            Assert.True(Refused("press Store OnAirStrike"));
            Do("press Store OnNext");
            Assert.True(Refused("press Store OnHealth"));
            Do("press Store OnAirStrike", "press Store OnUpdate");
            Assert.Equal(2, PreferenceManager.getAirStrikeLevel());
            // The guided air strike leaves one gem, and the tutorial flag is already saved here,
            // before the final Continue.
            Assert.Equal(1, PreferenceManager.getPlayerCoins());
            Assert.True(PreferenceManager.getStoreTutorialShown());
            Assert.NotNull(Active("tutorialCompletePanel"));
            Assert.True(Refused("press Store OnPrevious"));
            Do("press StoreTutorial onCompleteContinue");
            // After the last Continue, the buttons tried here work again.
            Assert.False(Refused("press Store OnPower"));
            Assert.False(Refused("press Store OnPrevious"));
            Assert.False(Refused("press Store OnGun2"));
            NoExceptions();
        }

        [Fact]
        public void OneTimeOfferSellsGun3AtAQuarterOfItsPriceOnTheLevel3Visit()
        {
            PreferenceManager.setStoreTutorialShowin();
            PreferenceManager.setLevelNumber(3);
            // On the level 3 visit the offer shows between 0.9 and 1.1 s after the store opens.
            Do("press Menu OnStoreButtonPressed", "wait 0.9");
            Assert.Null(Active("OneTimeOffer"));
            Do("wait 0.2");
            Assert.NotNull(Active("OneTimeOffer"));
            Assert.Equal("75% OFF", Text("txtDiscountPercent"));
            // 30 gems is a quarter of the gun's full price of 120.
            Assert.Equal("30", Text("txtDiscountedPrice"));

            // 10 gems: the gem panel opens with the closest pack; unpaid, nothing changes.
            Do("press OneTimeOffer OnBuy", "wait 0.5");
            Assert.NotNull(Active("CashCoinsPanel"));
            // The shortfall is 20 gems, and gems_30 is the smallest pack covering it.
            Assert.Equal("purchase requested: gems_30", LastPurchase());
            Assert.False(PreferenceManager.getIsGunUnLocked(3));
            // The first Close shuts only the gem panel; the second asks to confirm, and Yes still
            // leaves the offer up.
            Do("press OneTimeOffer OnClose");
            Assert.Null(Active("CashCoinsPanel"));
            Do("press OneTimeOffer OnClose");
            Assert.NotNull(Active("warningDialog"));
            Do("press OneTimeOffer OnCloseYes");
            Assert.NotNull(Active("OneTimeOffer"));

            // This time the pack is paid: 40 gems buy gun 3 for 30.
            GoogleIAB.payNextPurchase();
            // Two presses are needed: the first only gets the pack, and the second buys the gun
            // once the gems are in.
            Do("press OneTimeOffer OnBuy", "wait 0.5", "press OneTimeOffer OnBuy");
            Assert.True(PreferenceManager.getIsGunUnLocked(3));
            Assert.Equal(3, PreferenceManager.getSelectedGun());
            Assert.Equal(10, PreferenceManager.getPlayerCoins());
            Assert.Null(Active("Lock3"));
            Assert.NotNull(Active("boughtDialog"));
            Do("press OneTimeOffer OnContinue");
            Assert.Null(Active("OneTimeOffer"));
            NoExceptions();
        }

        [Fact]
        public void EnergyRefillsWhileClosedOncePaysForAStageAndIsRefilledForTenGems()
        {
            PreferenceManager.setGameTutorialShown();
            PreferenceManager.setStoreTutorialShowin();
            // Energy of 2 and 5 gems (10 - 5) set up the warning and the gem offer that follow.
            PreferenceManager.setEnergy(2f);
            PreferenceManager.decrementPlayerCoins(5);
            // Saved 150 s ago, as a prefs file from an earlier run would hold: 5 more energy.
            PlayerPrefs.SetString("sysString", DateTime.Now.AddSeconds(-150).ToBinary().ToString());
            Restart();
            // 150 s away adds 5, so energy reads 7, with 0.2 of leeway for the start-up frame.
            Assert.InRange(PreferenceManager.getEnergy(), 7f, 7.2f);

            // A further 30 s on the menu adds close to one more point.
            Do("wait 30", "press Menu OnPlayButtonPressed", "wait 1", "press LevelMap onLevelButton", "wait 8");
            Assert.NotNull(Active("Store"));
            // The closed time counts once, and this scene's refill counts from its own start.
            Assert.InRange(PreferenceManager.getEnergy(), 7f, 8.2f);
            // The percentage times 100 exceeds the saved energy by the refill built up in this
            // scene but not yet saved; it must lie between 0.25 and 0.32.
            float refill = EnergyHandler.Instance.getEnergyInPercent() * 100f - PreferenceManager.getEnergy();
            Assert.InRange(refill, 0.25f, 0.32f);

            // Too little energy: the warning; with 5 gems Yes asks for the closest pack.
            Do("press Store OnBack");
            Assert.NotNull(Active("EnergyWarningDialog"));
            Do("press Store EnergyWarningDialogYesButtonCallback", "wait 0.5");
            // With 5 gems, short of the 10-gem refill, gems_15 is asked for. Left unpaid, energy
            // stays too low.
            Assert.Equal("purchase requested: gems_15", LastPurchase());
            Assert.Null(Active("EnergyWarningDialog"));
            Assert.False(EnergyHandler.Instance.isEnergyAvailable());

            GoogleIAB.payNextPurchase();
            // With billing armed, the first Yes buys the pack; the next Back and Yes spend 10 of
            // the 20 gems on a full refill.
            Do("press Store OnBack", "press Store EnergyWarningDialogYesButtonCallback", "wait 0.5");
            Do("press Store OnBack", "press Store EnergyWarningDialogYesButtonCallback");
            Assert.Equal(10, PreferenceManager.getPlayerCoins());
            Assert.Equal(1f, EnergyHandler.Instance.getEnergyInPercent());
            GameObject bar = Active("TopBar").GetComponent<TopBarScript>().energyBar;
            // A minute on the clock since energy was last saved, all of it at full energy.
            PlayerPrefs.SetString("sysString", DateTime.Now.AddSeconds(-60).ToBinary().ToString());
            Do("press Store OnBack", "wait 2");
            Assert.Null(Active("Store"));
            Assert.NotNull(Active("Stage1Spawner"));
            // Starting the stage spends 10 of the 100 energy, and the top bar's scale follows at
            // 0.9.
            Assert.Equal(90f, PreferenceManager.getEnergy());
            Assert.Equal(0.9f, bar.transform.localScale.x, 3);
            // The spent energy is saved with its time, so the menu credits that minute no more.
            Do("wait 1", "press TotalUnits onYes", "press Hud onBackPause", "press Hud onPauseYes", "wait 0.5");
            Assert.NotNull(Active("Menu"));
            // At most a tenth of a point may have been added back on the return.
            Assert.InRange(PreferenceManager.getEnergy(), 90f, 90.1f);
            NoExceptions();
        }

        /// <summary>
        /// Each need maps to the smallest pack of its kind that covers it; 1,000,000 cash asks for
        /// the 1,500,000 pack.
        /// </summary>
        [Theory]
        [InlineData(false, 20, "gems_30")]
        [InlineData(false, 160, "gems_160")]
        [InlineData(true, 10000, "cash_24000")]
        [InlineData(true, 150000, "cash_150000")]
        [InlineData(true, 1000000, "cash_1500000")]
        public void AShortfallAsksForTheSmallestPackThatCoversItAndUnpaidChangesNothing(bool cash, int need, string pack)
        {
            TopBarScript top = Active("TopBar").GetComponent<TopBarScript>();
            if (cash)
            {
                top.showCashDirect(need);
            }
            else
            {
                top.showGemsDirect(need);
            }
            Do("wait 0.5");
            Assert.Equal("purchase requested: " + pack, LastPurchase());
            // The starting 200 cash and 10 gems stay unchanged because billing isn't armed.
            Assert.Equal(200, PreferenceManager.getPlayerCash());
            Assert.Equal(10, PreferenceManager.getPlayerCoins());
            Assert.NotNull(Active("CashCoinsPanel"));
            NoExceptions();
        }
    }
}
