/*
 * Plays stages end to end through host commands and checks the result screen, the saved values it
 * changes and what follows it. Helpers set up a returning player at level 2, aim and fire at
 * standing enemies until a condition holds, or wait for the enemies to win. The result screen's
 * texts are read from its direct children. Three scenarios are covered: a won stage with its pay,
 * XP and level-up; a lost stage retried until the rate dialog shows; and the first-stage tutorial
 * with each dialog in turn.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ResultTests : Play
    {
        /// <summary>A returning player at level 2 who has seen both tutorials starts the stage.</summary>
        static void PlayLevel2()
        {
            // The saved values are set before any menu command, so the menu and map read them when
            // the stage is chosen.
            PreferenceManager.setLevelNumber(2);
            PreferenceManager.setGameTutorialShown();
            PreferenceManager.setStoreTutorialShowin();
            // The waits give each scene time to load. The store and the unit-count prompt are
            // dismissed to reach play.
            Do("press Menu OnLoginPressed", "press Menu OnPlayButtonPressed", "wait 1", "press LevelMap onLevelButton", "wait 8",
                "press Store OnBack", "wait 3", "press TotalUnits onYes");
        }

        /// <summary>
        /// Holds the fire button and turns the view (by dragging) onto the nearest enemy still
        /// standing, as a player aims, until the condition holds.
        /// </summary>
        static void ShootUntil(Func<bool> done)
        {
            Do("press Camera onDown");
            // The loop is capped at 1200 steps of at least 0.1 s of game time each. A condition
            // that never holds therefore ends the loop and fails the test's later checks rather
            // than hanging.
            for (int step = 0; step < 1200 && !done(); step++)
            {
                Transform cam = Active("Camera").transform;
                // Only enemies whose collider is still enabled count as standing. The one nearest
                // the camera is the target, or null when none is left.
                GameObject target = GameObject.FindGameObjectsWithTag("enemy").Where(e => e.collider.enabled)
                    .OrderBy(e => Vector3.Distance(e.transform.position, cam.position)).FirstOrDefault();
                if (target != null)
                {
                    Vector3 to = target.transform.position - cam.position;
                    // Atan2(x, z) gives the heading to the target around the vertical axis.
                    // DeltaAngle then gives the signed shortest turn from the camera's yaw,
                    // between -180 and 180 degrees.
                    float turn = Mathf.DeltaAngle(cam.eulerAngles.y, Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg);
                    // The turn is scaled by 60/250 into a drag, so a 25 degree turn becomes "drag
                    // 6 0". Invariant culture keeps the decimal point a dot under any machine
                    // locale.
                    Do("drag " + (turn * 60f / 250f).ToString(CultureInfo.InvariantCulture) + " 0");
                }
                Do("wait 0.1");
            }
            Do("press Camera onUp");
        }

        static void ShootWave()
        {
            ShootUntil(() => Active("ResultScreen") != null);
        }

        /// <summary>A text of the result screen.</summary>
        static string Text(string name)
        {
            // Searches only the screen's direct children; First throws if no child has the name.
            return Active("ResultScreen").transform.Cast<Transform>().First(t => t.name == name).GetComponent<TextMesh>().text;
        }

        static bool Reported(string achievement)
        {
            bool found = false;
            // found is read right after the call, so only a callback that runs during
            // LoadAchievements can set it.
            Social.LoadAchievements(all => found = all.Any(a => a.id == achievement));
            return found;
        }

        [Fact]
        public void WonStagePaysShowsTheKillsLevelsUpAndContinuesToTheNextStage()
        {
            // Gun 8 downs each soldier before it opens fire, so the stage stays untouched.
            PreferenceManager.updatePlayerXP(50);
            PreferenceManager.setIsGunUnLocked(8, true);
            PreferenceManager.setSelectedGun(8);
            PlayLevel2();
            int cash = PreferenceManager.getPlayerCash(), gems = PreferenceManager.getPlayerCoins();
            ShootWave();

            Assert.NotNull(Active("ResultScreen"));
            Assert.Equal(3, PreferenceManager.getLevelNumber());
            Assert.Contains("design Level2:Success", GA.Log);
            int paid = PreferenceManager.getPlayerCash() - cash;
            // Asserted as a range, 60 to 84, not as an exact sum. The screen text must match what
            // was actually paid.
            Assert.InRange(paid, 6 * 5 + 30, 6 * 7 + 42);
            Assert.Equal(paid.ToString(), Text("CashText"));
            Assert.Equal("2", Text("CoinsText"));
            // The two gems shown on the screen, plus one more from the XP level-up.
            Assert.Equal(gems + 2 + 1, PreferenceManager.getPlayerCoins());
            Assert.Equal("6/6", Text("EnemyScoreText"));
            Assert.Equal("0/0", Text("TankScoreText"));
            // 50 starting XP plus this stage's 60 gives 110.
            Assert.Equal(110, PreferenceManager.getPlayerXP());
            Assert.NotNull(Active("LevelUp"));
            Assert.Equal("1", Text("txtLevelCount"));
            Assert.Equal(1, PreferenceManager.getUntouchable());
            Assert.True(Reported("YOUR_ACHIEVEMENT_ID_UNTOUCHABLE_1"));
            // At this point Retry can't be pressed; the host's answer names it hidden, so no
            // reload starts.
            Assert.Contains("hidden", Do("press ResultScreen OnRetry"));

            Do("press LevelUp OnYes", "press ResultScreen OnNext", "wait 1");
            // One second after Next, the first stat row has moved to y 2000, and the screen itself
            // is gone 2.5 s later.
            Assert.Equal(2000f, Active("StatRow1").transform.localPosition.y, 1);
            Do("wait 2.5");
            Assert.Null(Active("ResultScreen"));
            Assert.NotNull(Active("LevelMap"));
            Do("press LevelMap onLevelButton", "wait 10");
            Assert.Equal(Constants.SceneName.Gameplay, Application.loadedLevelName);
            Assert.NotNull(Active("Store"));
            // The next stage starts the player within 3 units of the stage 2 start point.
            Assert.True(Vector3.Distance(Active("Player").transform.position, Active("Stage2Start").transform.position) <= 3f);
            NoExceptions();
        }

        /// <summary>Lets the enemies win: waits until the player's health is gone.</summary>
        static void Lose()
        {
            // Waits up to 300 one-second steps. The Title check fails if the result screen never
            // appears or shows a win.
            for (int step = 0; step < 300 && Active("ResultScreen") == null; step++)
            {
                Do("wait 1");
            }
            Assert.Equal("LEVEL FAILED", Text("Title"));
        }

        [Fact]
        public void LostStagePaysOnlyItsOwnKillBonusRetryReloadsAndTheThirdResultAsksToRate()
        {
            PlayLevel2();
            // The air strike after 4 s brings kills, so the loss pays a kill bonus. Cash is read
            // after the press, so the amount measured belongs to this stage only.
            Do("wait 4", "press Hud OnAirStrikePressed");
            int cash = PreferenceManager.getPlayerCash(), gems = PreferenceManager.getPlayerCoins();
            Lose();
            // The cash paid must equal the shown amount and lie between 5 and 99. A loss pays no
            // gems and doesn't advance the level.
            Assert.Equal(PreferenceManager.getPlayerCash() - cash, int.Parse(Text("CashText")));
            Assert.InRange(int.Parse(Text("CashText")), 5, 99);
            Assert.Equal("0", Text("CoinsText"));
            Assert.Equal(gems, PreferenceManager.getPlayerCoins());
            Assert.Equal(2, PreferenceManager.getLevelNumber());
            Assert.Null(Active("RateUs"));
            // Next isn't available after a loss; the host answers that it is hidden.
            Assert.Contains("hidden", Do("press ResultScreen OnNext"));

            Do("press ResultScreen OnRetry");
            // Retry goes through the loading scene, so the store and the unit-count prompt follow
            // again, as at the first start.
            Assert.Equal(Constants.SceneName.Loading, Application.loadedLevelName);
            Do("wait 8", "press Store OnBack", "wait 3", "press TotalUnits onYes");
            Assert.Equal(Constants.SceneName.Gameplay, Application.loadedLevelName);
            Lose();
            // The retried stage has no air strike and pays nothing.
            Assert.Equal("0", Text("CashText"));
            Assert.Null(Active("RateUs"));

            Do("press ResultScreen OnRetry", "wait 8", "press Store OnBack", "wait 3", "press TotalUnits onYes");
            Lose();
            // The third result in this run brings up the rate dialog; the first two did not.
            Assert.NotNull(Active("RateUs"));
            Do("press RateUs OnRate");
            Assert.True(PreferenceManager.HasRatedUs);
            Assert.Null(Active("RateUs"));
            NoExceptions();
        }

        /// <summary>A tutorial dialog is up with the game paused; its Continue hides it.</summary>
        static void Dialog(string dialog, string onContinue, bool resumes = true)
        {
            // Polls for up to 15 s, in half-second steps, for the dialog to appear.
            for (int step = 0; step < 30 && Active(dialog) == null; step++)
            {
                Do("wait 0.5");
            }
            Assert.NotNull(Active(dialog));
            Assert.Equal(0f, Time.timeScale);
            // A press that succeeds returns the empty string from the host.
            Assert.Equal(string.Empty, Do("press Tutorial " + onContinue));
            Assert.Null(Active(dialog));
            // Some dialogs leave time stopped after Continue until the player presses the button
            // they point to.
            Assert.Equal(resumes ? 1f : 0f, Time.timeScale);
        }

        static string EnemyCount()
        {
            return Active("txtEnemyCount").GetComponent<TextMesh>().text;
        }

        [Fact]
        public void GameplayTutorialRunsEachDialogInTurnAndCompletesTheFirstStage()
        {
            // No saved values are set, so level 1 starts with the gameplay tutorial.
            Do("press Menu OnPlayButtonPressed", "wait 1", "press LevelMap onLevelButton", "wait 8");
            Assert.NotNull(Active("welcomeDialog"));
            // The touch Continue is refused while the welcome dialog is up.
            Assert.Contains("hidden", Do("press Tutorial OnTouchContinuePressed"));
            Do("press Tutorial OnWelcomeContinuePressed");
            Assert.Null(Active("welcomeDialog"));
            Dialog("moveDialog", "OnTouchContinuePressed");
            Dialog("fireDialogue", "OnFireContinuePressed");
            // Each shooting phase ends when the next dialog appears, and the enemy counter must
            // show the expected count left.
            ShootUntil(() => Active("moveLeftDialog") != null);
            Assert.Equal("5", EnemyCount());
            Dialog("moveLeftDialog", "moveLeftShootDialogContinue");
            ShootUntil(() => Active("airstrikeDialog") != null);
            Assert.Equal("4", EnemyCount());
            // Three enemies are still standing when the air strike is introduced.
            Assert.Equal(3, GameObject.FindGameObjectsWithTag("enemy").Count(e => e.collider.enabled));
            // The air strike button can't be pressed before its dialog.
            Assert.Contains("hidden", Do("press Hud OnAirStrikePressed"));
            Dialog("airstrikeDialog", "OnAirstrikeContinuePressed", false);
            // Pressing the air strike is what resumes time after its dialog left it stopped.
            Do("press Hud OnAirStrikePressed");
            Assert.Equal(1f, Time.timeScale);
            Dialog("refillDialog", "OnRefillContinuePressed", false);
            Assert.Equal("1", EnemyCount());
            Do("press Hud OnPowerUpBtnPressed");
            Assert.Equal(1f, Time.timeScale);
            // The tutorial flag is saved only when the last dialog appears, not before.
            Assert.False(PreferenceManager.getGameTutorialShowin());
            ShootUntil(() => Active("tutorialCompleteDialog") != null);
            Assert.True(PreferenceManager.getGameTutorialShowin());
            Dialog("tutorialCompleteDialog", "onTutorialContinuePressed");
            Do("wait 3");
            Assert.NotNull(Active("ResultScreen"));
            // The tutorial stage counts 7 of 7 kills, and the level number reads 2 afterwards.
            Assert.Equal("7/7", Text("EnemyScoreText"));
            Assert.Equal(2, PreferenceManager.getLevelNumber());
            NoExceptions();
        }
    }
}
