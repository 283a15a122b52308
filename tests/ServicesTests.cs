/*
 * Tests the game's links to outside services and several effects in play. Ad, analytics, billing
 * and sign-in calls are read back from the logs their classes keep. The first tests check that ads
 * show until a paid purchase removes them, that offers pick the smallest covering pack, that
 * analytics are dropped under one build flag, and that achievements and scores count only after
 * sign-in. The rest drive gameplay or build objects directly to check rockets, explosions, camera
 * shake, gun recoil, fire effects, timed clean-up, position tweens, the debug camera, the turret
 * and the cannons.
 */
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
    /// <summary>Services, effects, the debug camera, the turret and the cannons.</summary>
    public class ServicesTests : Play
    {
        /// <summary>From the menu into level 1: the tutorial, or with both tutorials seen the store.</summary>
        static void ToGameplay(bool tutorialsSeen)
        {
            // Both flags skip the tutorials, so level 1 opens on the store instead.
            if (tutorialsSeen)
            {
                PreferenceManager.setGameTutorialShown();
                PreferenceManager.setStoreTutorialShowin();
            }
            Do("press Menu OnPlayButtonPressed", "wait 1", "press LevelMap onLevelButton", "wait 8");
        }

        static List<GameObject> All(string name)
        {
            // Matches by exact name and only among objects active in the hierarchy, so pooled
            // objects that are set inactive are not counted.
            return Engine.SceneObjects().Where(go => go.name == name && go.activeInHierarchy).ToList();
        }

        [Fact]
        public void AdsGoOutUntilAPaidPurchaseRemovesThemAndServicesStartOnce()
        {
            // Host.Start in Play's constructor has already brought up the menu. So the banner, one
            // interstitial, the connect and one entry in the other log are there before any
            // command.
            Assert.Equal("show Banner banner " + AdManager.AdMob_BannerAd + " at the bottom", BannerView.Log.Last());
            Assert.Single(InterstitialAd.Log);
            Assert.Equal("connect " + AdManager.TAPJOY_APP_ID, TapjoyPlugin.Log.Last());
            Assert.Single(Tapstream.Log);
            PreferenceManager.setStoreTutorialShowin();
            Do("press Menu OnStoreButtonPressed", "press TopBar OnBackClicked");
            // The third space-separated field of each entry names the event.
            Assert.Equal(new[] { "main_menu", "store_open" }, Upsight.Log.Select(e => e.Split(' ')[2]));

            // Arms billing so the next purchase answers paid. The unknown pack requests nothing,
            // so the payment stays armed for pack 2.
            GoogleIAB.payNextPurchase();
            // There is no pack 9: nothing is bought.
            Do("press TopBar OnBuyCoinsCashClicked", "press CashCoinsPanel OnPackPressed 9");
            Assert.Empty(GoogleIAB.Log);
            Do("press CashCoinsPanel OnPackPressed 2", "wait 0.1", "press TopBar OnBackClicked");
            // Pack 2 adds 75 gems to the 10 a new player has.
            Assert.Equal(85, PreferenceManager.getPlayerCoins());
            Assert.True(PreferenceManager.AdsRemoved);
            Assert.StartsWith("hide banner", BannerView.Log.Last());
            Assert.Contains("design IAPStore", GA.Log);
            Assert.Contains("business IAP:gems_75 75 Gems", GA.Log);

            // Once ads are removed, no further banner entry may appear across the store, gameplay
            // and menu visits that follow.
            int banners = BannerView.Log.Count;
            Do("press Menu OnStoreButtonPressed", "press TopBar OnBackClicked");
            ToGameplay(false);
            Assert.NotNull(Active("TapStreamManager"));
            Do("press Hud onBackPause", "press Hud onPauseYes", "wait 1");
            Assert.NotNull(Active("Menu"));
            // Neither event is logged again on the second visit, and the service connects only
            // once.
            Assert.Equal(2, Upsight.Log.Count);
            Assert.Equal(banners, BannerView.Log.Count);
            Assert.Single(TapjoyPlugin.Log, e => e.StartsWith("connect"));
            NoExceptions();
        }

        /// <summary>
        /// A need above the largest pack, such as 5000 gems or 2,000,000 cash, asks for the largest
        /// pack of its kind.
        /// </summary>
        [Theory]
        [InlineData(true, 10, "gems_15")]
        [InlineData(true, 1300, "gems_1300")]
        [InlineData(true, 5000, "gems_1300")]
        [InlineData(false, 50, "cash_24000")]
        [InlineData(false, 150000, "cash_150000")]
        [InlineData(false, 2000000, "cash_1500000")]
        public void ClosestOfferIsTheSmallestPackThatCoversTheNeed(bool gems, int need, string pack)
        {
            // The wait lets the offer reach billing. Billing isn't armed, so the purchase stays
            // unpaid and ads stay on.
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
            // isAmazonBuild is a writable static, so Play's snapshot puts it back for the next
            // test.
            Constants.isAmazonBuild = amazon;
            GAManager ga = SyvoFen.SingeltonBase<GAManager>.Instance;
            ga.LogDesignEvent("D");
            ga.LogBusinessEvent("B", "Gems", 15);
            ga.LogErrorEvent(GA_Error.SeverityType.error, "E");
            // Either all three events are logged, or none when the flag is set.
            Assert.Equal(events, GA.Log.Count(e => e == "design D" || e == "business B 15 Gems" || e == "error error E"));
            NoExceptions();
        }

        [Fact]
        public void AchievementsAndScoresReachTheSignInServiceOnceSignedIn()
        {
            // Before sign-in, the achievement and the score are not kept; only what follows the
            // login is seen below.
            PlayServicesManager.UnlockAchievement("EARLY");
            PlayServicesManager.SubmitScore(3, "BOARD");
            Do("press Menu OnLoginPressed");
            PlayServicesManager.UnlockAchievement("LATE");
            PlayServicesManager.SubmitScore(7, "BOARD");
            IAchievement[] achievements = null;
            // The array is read right after the call, so only a callback that runs during it fills
            // it.
            Social.LoadAchievements(a => achievements = a);
            Assert.Equal(new[] { "LATE" }, achievements.Select(a => a.id));
            StringWriter shown = new StringWriter();
            // Play silences the console; this writer catches the leaderboard text the host prints.
            Console.SetOut(shown);
            Do("press Menu OnLeaderBoardPressed");
            Assert.Contains("1 score(s): 7 on 'BOARD'", shown.ToString());
            NoExceptions();
        }

        [Fact]
        public void RocketsExplosionsShakeAndRecoilGoOutAndBack()
        {
            ToGameplay(true);
            Vector3 player = Active("Player").transform.position;
            // The rocket is taken from the pool 10 units ahead of the player and 1 unit up.
            EnemyRocketScript rocket = PoolHandler.Instance.getEnemyRocket(player + new Vector3(0f, 1f, 10f));
            // As a commando stopped in front of the player fires it.
            rocket.followFire(5f);
            Do("wait 4");
            Assert.False(rocket.gameObject.activeSelf);
            // After 4 s it has reached the player and gone inactive within 2 units of it.
            Assert.True(Vector3.Distance(rocket.transform.position, player) <= 2f);

            Do("press HomingCannon setFire HomingCannonMuzzle");
            // Steps single frames, up to 300 times, until the first explosion clone is active.
            for (int i = 0; i < 300 && All("Explosion(Clone)").Count == 0; i++)
            {
                Engine.Step();
            }
            Do("press HomingCannon stopCPUFire", "wait 0.25");
            Transform explosion = All("Explosion(Clone)").Single().transform;
            // A quarter second in, the explosion is partly grown; by 0.55 s it is inactive.
            Assert.InRange(explosion.localScale.x, 0.3f, 0.7f);
            Do("wait 0.3");
            Assert.False(explosion.gameObject.activeSelf);

            CameraShake shake = Active("Camera").GetComponent<CameraShake>();
            Vector3 rest = shake.transform.localPosition;
            // Setting shake moves the camera off its rest position; by 0.5 s it is back exactly.
            shake.shake = 0.5f;
            Do("wait 0.2");
            Assert.NotEqual(rest, shake.transform.localPosition);
            GunAnimScript guns = Active("Guns").GetComponent<GunAnimScript>();
            Do("press Guns Gun1Call", "press Guns Gun2Call", "wait 0.3");
            Assert.Equal(rest, shake.transform.localPosition);
            // Gun 1 is mid-recoil 0.3 s after firing and back to 0 by 0.6 s; gun 2 returns to its
            // rest at 1.9.
            Assert.InRange(guns.Gun1Parent.transform.localPosition.z, -0.0377f, -0.03f);
            Do("wait 0.3");
            Assert.Equal(0f, guns.Gun1Parent.transform.localPosition.z, 4);
            Assert.Equal(1.9f, guns.Gun2Parent.transform.localPosition.z, 4);
            NoExceptions();
        }

        [Fact]
        public void FireEffectsPlayAtTheGunsFirePoints()
        {
            ToGameplay(false);
            // Clears the tutorial dialogs up to firing, then holds Z for 0.15 s.
            Do("press Tutorial OnWelcomeContinuePressed", "wait 3.5", "press Tutorial OnTouchContinuePressed", "wait 3",
                "press Tutorial OnFireContinuePressed", "wait 1", "key Z", "wait 0.15");
            Vector3[] points = { Active("FirePointLeft").transform.position, Active("FirePointRight").transform.position };
            List<GameObject> effects = All("FireEffect(Clone)");
            Assert.NotEmpty(effects);
            // Every effect must sit within 0.01 units of one of the two fire points.
            Assert.All(effects, e => Assert.Contains(points, p => Vector3.Distance(p, e.transform.position) < 0.01f));
            Do("release Z", "wait 1");
            Assert.Empty(All("FireEffect(Clone)"));
            NoExceptions();
        }

        static BulletScript Shot(Vector3 at, GameObject explosion)
        {
            // A bare bullet with a sphere collider and a rigidbody, so it can register a collision
            // with the wall.
            GameObject go = new GameObject("Shot");
            go.transform.position = at;
            go.AddComponent<SphereCollider>();
            go.AddComponent<Rigidbody>();
            BulletScript shot = go.AddComponent<BulletScript>();
            shot.explosionParticle = explosion;
            return shot;
        }

        [Fact]
        public void TimedEffectsCleanUpAfterTheirTimeOuts()
        {
            GameObject boom = Engine.MakePrefab(new GameObject("Boom"));
            boom.AddComponent<explosionScript>();
            GameObject wall = new GameObject("Wall");
            wall.transform.position = new Vector3(0f, 0f, 50f);
            wall.AddComponent<SphereCollider>();
            // Unity's default sphere colliders have radius 0.5, so this shot, 0.5 from the wall's
            // centre, overlaps it. The other shot is far from everything.
            BulletScript hit = Shot(new Vector3(0f, 0f, 50.5f), boom);
            BulletScript miss = Shot(new Vector3(0f, 0f, -50f), boom);
            GameObject smoke = new GameObject("Smoke");
            smoke.AddComponent<SmokeScript>();
            smoke.AddComponent<ParticleEmitter>();
            smoke.AddComponent<ParticleAnimator>();
            Do("wait 0.1");
            // Unity's == reports destroyed objects as null, which Assert.Null would not see, so
            // these checks compare with == null.
            Assert.True(hit == null);
            GameObject blast = Active("Boom(Clone)");
            Assert.NotNull(blast);
            // The smoke is gone by 0.6 s and the blast by 1.1 s. The missed shot outlasts both and
            // is gone by 3.1 s.
            Do("wait 0.5");
            Assert.True(smoke == null);
            Do("wait 0.5");
            Assert.True(blast == null);
            Assert.False(miss == null);
            Do("wait 2");
            Assert.True(miss == null);
            NoExceptions();
        }

        [Fact]
        public void PositionTweensMoveWithAndWithoutDelayAndDisableWhenAsked()
        {
            // The object's name is used as it stands.
            AnimateTweenUsingPositionArray bar = Active("BootomBar").GetComponent<AnimateTweenUsingPositionArray>();
            // The targets are read from the bar itself, so the checks compare with its own
            // positions.
            Vector3[] at = bar.positionTarget;
            // Lets any move started when the menu loaded finish first.
            Do("wait 2");
            // Past the last position: ignored.
            bar.MoveToPostion(5, true, 0f);
            bar.MoveToPostion(1, false, 0f);
            Do("wait 0.8");
            Assert.Equal(at[1], bar.transform.localPosition);
            // With a 0.5 s delay the bar hasn't moved at 0.4 s. By 1.3 s it has arrived and, as
            // asked, disabled itself.
            bar.MoveToPostion(0, true, 0.5f);
            Do("wait 0.4");
            Assert.Equal(at[1], bar.transform.localPosition);
            Do("wait 0.9");
            Assert.Equal(at[0], bar.transform.localPosition);
            Assert.False(bar.gameObject.activeSelf);
            bar.gameObject.SetActive(true);
            bar.MoveToPostion(1, true, 0f);
            Do("wait 0.8");
            Assert.Equal(at[1], bar.transform.localPosition);
            Assert.False(bar.gameObject.activeSelf);
            // A new move replaces a delayed one still pending.
            bar.gameObject.SetActive(true);
            bar.MoveToPostion(0, true, 0.5f);
            // After 1.5 s the bar rests at 1 and stays active, so the replaced move neither ran
            // nor disabled it.
            bar.MoveToPostion(1, false, 0f);
            Do("wait 1.5");
            Assert.Equal(at[1], bar.transform.localPosition);
            Assert.True(bar.gameObject.activeSelf);
            NoExceptions();
        }

        [Fact]
        public void ArrowKeysMoveTheDebugCameraAtItsSpeed()
        {
            ToGameplay(false);
            Transform cam = Active("DebugCamera").transform;
            // Holding left for one second lands exactly at (-10, 10, -10). Holding two arrows at
            // once moves on both axes together.
            Do("key LeftArrow", "wait 1", "release LeftArrow");
            Assert.True(Vector3.Distance(new Vector3(-10f, 10f, -10f), cam.position) < 0.01f);
            Do("key UpArrow", "key RightArrow", "wait 0.5", "release UpArrow", "release RightArrow", "key DownArrow", "wait 2", "release DownArrow");
            Assert.True(Vector3.Distance(new Vector3(-5f, -5f, -15f), cam.position) < 0.01f);
            NoExceptions();
        }

        [Fact]
        public void TurretAimsAtTheMouseAndCannonsFireStraightOrHoming()
        {
            ToGameplay(true);
            // A click on the sky meets no ground: the turret neither turns to it nor fires.
            Do("click 640 600", "wait 0.5");
            Assert.Empty(All("Bullet(Clone)"));
            // A click on the ground turns the turret and fires one pooled bullet.
            Do("click 1000 100");
            GameObject first = All("Bullet(Clone)").Single();
            Do("wait 3.5");
            // After 3.5 s the bullet is back in the pool, inactive, and the next shot reuses the
            // same object.
            Assert.False(first.activeSelf);
            Do("click 1000 100");
            Transform turret = Active("Turret").transform;
            // The turret's yaw for this click lies between 291 and 292.5 degrees. The bullet
            // leaves within 1 unit of the gun, facing the same way.
            Assert.InRange(turret.eulerAngles.y, 291f, 292.5f);
            Transform shot = All("Bullet(Clone)").Single().transform;
            Assert.Same(first, shot.gameObject);
            Assert.True(Vector3.Distance(Active("gun").transform.position, shot.position) < 1f);
            Assert.Equal(turret.eulerAngles.y, shot.eulerAngles.y, 1);

            // A cannon's first shot waits its start delay (1 s).
            Do("wait 3", "press Cannon setFire CannonMuzzle", "wait 0.5");
            // Half a second after setFire nothing is shot; by 1.5 s one bullet is within 0.05
            // units of a fixed point.
            Assert.Empty(All("Bullet(Clone)"));
            Do("wait 1");
            shot = All("Bullet(Clone)").Single().transform;
            Assert.True(Vector3.Distance(new Vector3(-20f, 1f, 6.5f), shot.position) < 0.05f);
            // Four seconds of homing fire hit the player, shrinking the health bar below full.
            Do("press HomingCannon setFire HomingCannonMuzzle", "wait 4", "press HomingCannon stopCPUFire");
            Assert.True(Active("Hud").GetComponent<HudScript>().HealthBar.transform.localScale.y < 1f);
            NoExceptions();
        }
    }
}
