/*
 * Plays stages through Do command strings, such as presses on a named object's handler, waits,
 * camera drags and key holds, then checks the scene by finding active objects by name, along with
 * saved preferences and shared counters. Begin marks both tutorials seen, saves a level and a
 * selected gun, and walks from the menu through the level map and store into a running stage.
 * Enemies, Aim, CloseDialog and Health build on one another: they list live enemies nearest first,
 * turn the camera onto a point by dragging, and keep time moving by dismissing pausing dialogs.
 * Each test ends with NoExceptions.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Stage start, enemy waves, shooting, player damage, powers and the new-unit dialogs.</summary>
    public class GameplayTests : Play
    {
        /// <summary>A returning player (tutorials seen) starts the saved level and presses Play in the store.</summary>
        static PlayerScript Begin(int level, int gun = 1)
        {
            // Seeding with the level number gives each level the same random draws on every run,
            // so wave contents and counts can be asserted exactly.
            UnityEngine.Random.seed = level;
            PreferenceManager.setLevelNumber(level);
            PreferenceManager.setGameTutorialShown();
            PreferenceManager.setStoreTutorialShowin();
            PreferenceManager.setIsGunUnLocked(gun, true);
            PreferenceManager.setSelectedGun(gun);
            // The eight-second wait lets the stage start and the store appear. Closing the store
            // starts the wave, which begins paused behind the TotalUnits dialog.
            Do("press Menu OnPlayButtonPressed", "wait 1", "press LevelMap onLevelButton", "wait 8", "press Store OnBack", "wait 3");
            return Active("Player").GetComponent<PlayerScript>();
        }

        static EnemyScript[] Enemies()
        {
            // Objects whose collider is off are left out. Sorting by distance to the player puts
            // the closest enemy at index 0, which the callers aim at.
            return GameObject.FindGameObjectsWithTag("enemy").Where(e => e.collider.enabled).Select(e => e.GetComponent<EnemyScript>())
                .OrderBy(e => Vector3.Distance(e.transform.position, Active("Player").transform.position)).ToArray();
        }

        static string Num(float v)
        {
            // The invariant culture keeps the decimal point as '.', whatever the machine's
            // culture, so the drag command always gets the same text.
            return v.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Drags the view onto a point: a drag of DX pixels turns it DX*250/60 degrees.</summary>
        static void Aim(Vector3 point)
        {
            // Yaw comes from the horizontal offset and pitch from the height over the horizontal
            // distance. A point 10 right and 10 ahead at camera height gives yaw 45 and pitch 0,
            // so a camera facing yaw 0 is sent a horizontal drag of 45 * 0.24 = 10.8.
            Transform cam = Active("Camera").transform;
            Vector3 d = point - cam.position;
            float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
            float pitch = Mathf.Atan2(d.y, new Vector2(d.x, d.z).magnitude) * Mathf.Rad2Deg;
            Vector3 now = cam.localEulerAngles;
            // The factor 0.24 is 60/250, the inverse of the turn rate. DeltaAngle(0, now.x) maps a
            // stored 300 to -60. A positive vertical drag looks up, so the needed drag is (pitch +
            // signed x) * 0.24: a camera tilted 10 down facing a point 5 up gets (5 + 10) * 0.24 =
            // 3.6.
            Do("drag " + Num(Mathf.DeltaAngle(now.y, yaw) * 0.24f) + " " + Num((pitch + Mathf.DeltaAngle(0f, now.x)) * 0.24f));
        }

        /// <summary>Closes a dialog that paused the game; returns its name, or null.</summary>
        static string CloseDialog()
        {
            // NewUnit is tried before TotalUnits, and at most one dialog is closed per call. A
            // dialog that is showing while time runs is left alone.
            foreach (string dialog in new[] { "NewUnit", "TotalUnits" })
            {
                if (Active(dialog) != null && Time.timeScale == 0f)
                {
                    Do("press " + dialog + " onYes");
                    return dialog;
                }
            }
            return null;
        }

        static float Health(PlayerScript player, float seconds)
        {
            // Time passes in half-second steps, rounded up, so 1.5 makes three steps and 14 makes
            // 28. Closing dialogs each step keeps enemies moving and firing.
            for (float t = 0; t < seconds; t += 0.5f)
            {
                Do("wait 0.5");
                CloseDialog();
            }
            return player.getHealth();
        }

        [Fact]
        public void StageStartOpensTheStoreAndPlayStartsTheSavedLevelsWave()
        {
            // The level is saved only after Play is pressed, so the level map must read the saved
            // number when its button is pressed rather than when it opens.
            Do("press Menu OnPlayButtonPressed", "wait 1");
            PreferenceManager.setLevelNumber(2);
            PreferenceManager.setGameTutorialShown();
            PreferenceManager.setStoreTutorialShowin();
            Do("press LevelMap onLevelButton", "wait 8");
            Assert.True(Vector3.Distance(Active("Player").transform.position, Active("Stage1Start").transform.position) <= 3f);
            Assert.NotNull(Active("Store"));
            Assert.Null(Active("Tutorial"));
            // The spawner stays inactive while the store is open, so no enemies come in yet.
            Assert.Null(Active("Stage1Spawner"));

            Do("press Store OnBack", "wait 3");
            Assert.NotNull(Active("Stage1Spawner"));
            Assert.Equal("2", Active("txtLvl").GetComponent<TextMesh>().text);
            Assert.Equal("6", Active("txtEnemyCount").GetComponent<TextMesh>().text);
            Assert.Equal("6", Active("totalEnemies").GetComponent<TextMesh>().text);
            // Level 2 plans six units, and the wave waits paused behind the TotalUnits dialog.
            // Five seconds pass with no enemy appearing until it is accepted.
            Assert.Equal(0f, Time.timeScale);
            Do("wait 5");
            Assert.Empty(Enemies());

            Do("press TotalUnits onYes", "wait 2");
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(Active("TotalUnits"));
            Do("wait 5");
            Assert.NotEmpty(Enemies());
            // Level 2 sends only soldiers.
            Assert.All(Enemies(), e => Assert.StartsWith("Soldier", e.name));
            NoExceptions();
        }

        [Theory]
        [InlineData(2, 6, "Soldier", false)]
        [InlineData(7, 15, "RocketJeep", false)]
        [InlineData(10, 22, "Copter", true)]
        public void TheLevelPlansWaveComesInAndTheStageCompletesWhenAllAreDown(int level, int units, string kind, bool boss)
        {
            // Gun 8 is used for every row. The loop runs at most 2000 steps of 0.1 s and stops
            // early once the result screen shows.
            Begin(level, 8);
            HashSet<string> seen = new HashSet<string>();
            int spawned = 0;
            float slowest = 1f;
            for (int i = 0; i < 2000 && Active("ResultScreen") == null; i++)
            {
                CloseDialog();
                EnemyScript[] enemies = Enemies();
                foreach (EnemyScript e in enemies)
                {
                    seen.Add(e.name.Replace("(Clone)", string.Empty));
                }
                // Shots are fired only at full speed, not during a pause or the slow motion, and
                // each one goes at the head of the nearest enemy.
                if (enemies.Length > 0 && Time.timeScale == 1f)
                {
                    Aim(enemies[0].Head.transform.position);
                    Do("press Camera onDown");
                }
                Do("wait 0.1");
                // A zero time scale comes from a dialog pause, so it is not counted as slow
                // motion.
                slowest = Time.timeScale > 0f ? Mathf.Min(slowest, Time.timeScale) : slowest;
                spawned = Mathf.Max(spawned, Constants.totalSpawn);
            }
            Assert.NotNull(Active("ResultScreen"));
            Assert.False(Constants.isGameOver);
            Assert.Equal(level + 1, PreferenceManager.getLevelNumber());
            // The boss is spawned on top of the plan: level 10 expects 22 + 1 = 23 spawns.
            Assert.Equal(units + (boss ? 1 : 0), spawned);
            Assert.Equal(0, LMC.g_enemyUnitsRemaining);
            Assert.Equal("0", Active("txtEnemyCount").GetComponent<TextMesh>().text);
            Assert.Contains(kind, seen);
            Assert.Equal(boss, seen.Contains("Boss"));
            Assert.True(PreferenceManager.getHeadShots() > 0);
            // The last enemy's killing hit plays the slow motion, except on boss levels.
            Assert.Equal(!boss, slowest < 0.1f);
            if (kind == "Copter")
            {
                Assert.True(PreferenceManager.getDistanceShots() > 0);
            }
            NoExceptions();
        }

        [Fact]
        public void DragsAimWithinThePitchLimitsAndHitsTakeTheGunsDamage()
        {
            // Begin(2) uses the default gun 1, whose damage the hit assertions below assume.
            Begin(2);
            Do("press TotalUnits onYes");
            Transform cam = Active("Camera").transform;
            Do("drag 0 100");
            // A drag of 100 would turn 100 * 250 / 60, about 417 degrees up, but the pitch stops
            // at 60 up, which localEulerAngles reads as 300. The drag of -200 likewise stops at 60
            // down.
            Assert.Equal(300f, cam.localEulerAngles.x, 1);
            Do("drag 0 -200");
            Assert.Equal(60f, cam.localEulerAngles.x, 1);

            EnemyScript soldier = null;
            // The loop waits up to 40 half-second steps for a soldier to come within 10.5 of the
            // camera.
            for (int i = 0; i < 40 && soldier == null; i++)
            {
                Do("wait 0.5");
                soldier = Enemies().FirstOrDefault(e => Vector3.Distance(e.transform.position, cam.position) < 10.5f);
            }
            float full = soldier.health;
            Aim(soldier.transform.position);
            // Gun 1 (rate 70) fires every 0.3 s or so: four body hits of 6 while Z is held 1.1 s.
            Do("key Z", "wait 1.1", "release Z", "wait 0.5");
            Assert.Equal(full - 24f, soldier.health, 2);
            Assert.Null(Active("headShot"));

            // A head hit adds the headshot damage; the ray goes on to the body, which takes the gun's.
            Aim(soldier.Head.transform.position);
            Do("press Camera onDown", "press Camera onUp");
            // The single head press costs 22 in all: 6 for the body and the rest for the head.
            Assert.Equal(full - 24f - 22f, soldier.health, 2);
            Assert.NotNull(Active("headShot"));
            Assert.Equal(1, PreferenceManager.getHeadShots());
            Do("wait 0.5", "press Camera onDown", "press Camera onUp");
            // The second head press kills the soldier, so the remaining count drops from 6 to 5.
            // At this close range no distance shot is counted.
            Assert.Equal("5", Active("txtEnemyCount").GetComponent<TextMesh>().text);
            Assert.Equal(0, PreferenceManager.getDistanceShots());
            NoExceptions();
        }

        [Fact]
        public void EnemyFireCostsHealthUntilTheGameIsOverExceptUnderTheShield()
        {
            PlayerScript player = Begin(7);
            AudioSource heart = player.heartBeatSound;
            // The first unit of a new kind to open fire brings its dialog, which pauses the game.
            for (int i = 0; i < 60 && Active("NewUnit") == null; i++)
            {
                Do("wait 0.5");
            }
            Assert.Equal(0f, Time.timeScale);
            Assert.NotEqual(string.Empty, Active("newUnitName").GetComponent<TextMesh>().text);
            Do("press NewUnit onYes");
            Assert.Equal(1f, Time.timeScale);
            float health = Health(player, 14f);
            Assert.True(health < 100f);
            Assert.True(Constants.isGotHit);
            Assert.NotNull(Active("BloodSplat"));
            // The heartbeat is still silent at this health, but it plays once health falls below
            // 30, as checked further on.
            Assert.False(heart.isPlaying);
            // Each unit holds at its range and fires from there.
            Vector3 at = player.transform.position;
            EnemyScript[] holding = Enemies().Where(e => e.name.StartsWith("Soldier") && Vector3.Distance(e.transform.position, at) < 11f).ToArray();
            Assert.NotEmpty(holding);
            // Precision 0 rounds the distance to a whole number, so every nearby soldier must
            // stand 10 from the player.
            Assert.All(holding, e => Assert.Equal(10f, Vector3.Distance(e.transform.position, at), 0));

            Do("press Hud OnInvulPressed");
            // Under the shield, health is unchanged after 1.5 seconds of fire.
            Assert.Equal(health, Health(player, 1.5f));

            // The loop runs the fight until health falls below 30, and the heartbeat is expected
            // to start by then.
            for (int i = 0; i < 200 && player.getHealth() >= 30f; i++)
            {
                Health(player, 0.5f);
            }
            Assert.True(heart.isPlaying);
            Assert.Null(Active("ResultScreen"));
            for (int i = 0; i < 200 && Active("ResultScreen") == null; i++)
            {
                Health(player, 0.5f);
            }
            Assert.True(player.getHealth() <= 0f);
            Assert.True(player.isPlayerDead());
            Assert.True(Constants.isGameOver);
            Assert.NotNull(Active("ResultScreen"));
            Assert.Null(Active("BloodSplat"));
            Assert.False(heart.isPlaying);
            // A failed stage leaves the saved level at 7.
            Assert.Equal(7, PreferenceManager.getLevelNumber());
            Assert.Contains("design Level7:Fail", GA.Log);
            NoExceptions();
        }

        [Fact]
        public void ARocketCostsItsDamageAndMarksTheStageHit()
        {
            PlayerScript player = Begin(2);
            Do("press TotalUnits onYes", "wait 2");
            // The rocket starts 10 units behind the player on z, and after one second the player
            // has lost 7 of 100.
            PoolHandler.Instance.getEnemyRocket(player.transform.position - new Vector3(0f, 0f, 10f)).followFire(7f);
            Do("wait 1");
            Assert.Equal(93f, player.getHealth());
            Assert.True(Constants.isGotHit);
            NoExceptions();
        }

        [Fact]
        public void AKilledUnitKeepsItsDeathPoseAndAKilledPlaneNeitherFliesOnNorFires()
        {
            PlayerScript player = Begin(2);
            Do("press TotalUnits onYes");
            // A soldier killed 2.5 s after it opened fire keeps its death pose (state 2).
            EnemySoldierScript soldier = null;
            // The loop waits up to 20 seconds, in 0.1 s steps, for a soldier whose Animator State
            // is 1.
            for (int i = 0; i < 200 && soldier == null; i++)
            {
                Do("wait 0.1");
                soldier = Enemies().OfType<EnemySoldierScript>().FirstOrDefault(e => e.anim.GetComponent<Animator>().GetInteger("State") == 1);
            }
            Do("wait 2.5");
            // Damage of 1000 kills outright, 2.5 s after the soldier opened fire.
            soldier.setDamage(1000f);
            Do("wait 1.9");
            Assert.Equal(2, soldier.anim.GetComponent<Animator>().GetInteger("State"));

            // A plane killed 70 units out stays where it fell instead of flying into range and firing.
            EnemyPlaneScript plane = ObjectPool.Spawn(Active("Stage1Spawner").GetComponent<EnemySpawnManager>().enemyPlanePrefab,
                player.transform.position + new Vector3(0f, 20f, 70f));
            plane.onPlaneSpawn(50f, 0f);
            Vector3 fell = plane.transform.position;
            plane.setDamage(1000f);
            Do("wait 1.9");
            // The plane's z must stay the same to one decimal, so a killed plane does not keep
            // flying toward the player.
            Assert.Equal(fell.z, plane.transform.position.z, 1);
            Assert.Null(Active("NewUnit"));
            NoExceptions();
        }

        [Fact]
        public void PowersSpendPowerOnlyWhenThereIsEnoughAndRefillsCostAGem()
        {
            PlayerScript player = Begin(2);
            Transform bar = Active("Hud").GetComponent<HudScript>().PowerBar.transform;
            Do("press TotalUnits onYes");
            // This loop has no step cap; it waits until two enemies are within 11 of the player.
            while (Enemies().Count(e => Vector3.Distance(e.transform.position, player.transform.position) < 11f) < 2)
            {
                Do("wait 0.5");
            }
            // The laser missile homes in on an enemy and blows up with the laser damage.
            int left = LMC.g_enemyUnitsRemaining;
            Do("press Hud OnLaserMissilePressed", "wait 1");
            // Each power spends about a third of the bar: the laser takes it from 1 to 0.67, the
            // mines to 0.34 and the shield to 0.01.
            Assert.Equal(0.67f, bar.localScale.y, 2);
            Assert.True(LMC.g_enemyUnitsRemaining < left);

            // Mines lie ahead; the next unit that walks onto them takes the mines' damage.
            Do("press Hud OnMinesPressed");
            Assert.Equal(0.34f, bar.localScale.y, 2);
            Assert.Equal(3, Engine.SceneObjects().Count(g => g.name == Constants.N_MINE && g.activeInHierarchy));
            EnemyScript walker = null;
            for (int i = 0; i < 40 && walker == null; i++)
            {
                Do("wait 0.25");
                // The first enemy whose health falls below 50 is taken to be the one the mines
                // hit.
                walker = Enemies().FirstOrDefault(e => e.health < 50f);
            }
            float taken = 50.48f - walker.health;
            // The damage is measured from 50.48, and the assertion accepts any whole number of
            // mine hits: a walker hit by two mines passes when the damage is about twice
            // MINES_LV1_DAMAGE.
            Assert.Equal(Mathf.Round(taken / STATCONSTANTS.MINES_LV1_DAMAGE) * STATCONSTANTS.MINES_LV1_DAMAGE, taken, 1);

            Do("press Hud OnInvulPressed");
            Assert.Equal(0.01f, bar.localScale.y, 2);
            // Too little power left: the air strike does not launch.
            Do("press Hud OnAirStrikePressed");
            Assert.Equal(0.01f, bar.localScale.y, 2);
            Assert.Null(Active("jet"));

            Do("press Hud OnPowerUpBtnPressed", "press Hud OnPowerUpBtnPressed");
            Assert.Equal(1f, bar.localScale.y, 2);
            // Two refill presses cost one gem in all and leave the bar full.
            Assert.Equal(9, PreferenceManager.getPlayerCoins());

            // Outside the tutorial the air strike's blasts kill the wave around the player.
            Do("wait 3");
            EnemyScript[] near = Enemies().Where(e => Vector3.Distance(e.transform.position, player.transform.position) < 25f).ToArray();
            Assert.NotEmpty(near);
            Do("press Hud OnAirStrikePressed", "wait 4");
            // The air strike costs a third of the bar, taking it from 1 to 0.67.
            Assert.Equal(0.67f, bar.localScale.y, 2);
            Assert.All(near, e => Assert.True(e.health <= 0f));

            Assert.True(player.getHealth() < 100f);
            Assert.True(Constants.isGotHit);
            Do("press Hud OnHealthBtnPressed", "press Hud OnHealthBtnPressed");
            Assert.Equal(100f, player.getHealth());
            // The two health presses restore full health for one more gem, taking the gems from 9
            // to 8.
            Assert.Equal(8, PreferenceManager.getPlayerCoins());
            NoExceptions();
        }
    }
}
