// The example host's three levels, built in code as Unity would load their scenes: the scripted
// objects with their tags and references, the prefabs, and blank placeholders for the art.
using System.Reflection;
using UnityEngine;
using static Example.Build;

namespace Example
{
    public static class Levels
    {
        public static void Register()
        {
            Engine.RegisterLevel(Constants.SceneName.Menu, Menus);
            Engine.RegisterLevel(Constants.SceneName.Loading, Loading);
            Engine.RegisterLevel(Constants.SceneName.Gameplay, Gameplay);
        }

        /// <summary>UI sits far above the world, each screen apart from the others.</summary>
        static Vector3 Ui(int slot)
        {
            return new Vector3(slot * 100f, 1000f, 0f);
        }

        static void SetPrivate(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        static void Services()
        {
            Add<EnergyHandler>(Obj("EnergyHandler"));
            Add<UpsightAdmanager>(Obj("UpsightManager", null, default(Vector3), "UpsightManager"));
        }

        // ------------------------------------------------------------------ Menus

        static void Menus()
        {
            Services();
            Add<TapStreamManager>(Obj("TapStreamManager"));
            Shop shop = BuildShop(null);
            GameObject menuGo = Obj("Menu", null, Ui(0), Constants.T_MENU);
            MainMenu menu = Add<MainMenu>(menuGo);
            menu.StorePrefab = shop.store.gameObject;
            menu.levelMap = shop.map.gameObject;
            menu.topBar = shop.topBar;
            Fill(menu);
            menu.SigIn_Btn.SetActive(true);
            shop.topBar.MainMenu = menuGo;
            shop.store.menuScript = menu;
            shop.topBar.gameObject.SetActive(true);
        }

        static void Loading()
        {
            Add<SwitchScreenScript>(Obj("SwitchScreen"));
        }

        class Shop
        {
            public TopBarScript topBar;
            public StoreScript store;
            public LevelSelection map;
        }

        /// <summary>
        /// The screens both scenes share: top bar, store with its tutorial, level map, one-time
        /// offer and cash/gems panel. In the gameplay scene the result screen is handed in.
        /// </summary>
        static Shop BuildShop(GameObject result)
        {
            GameObject panelGo = Obj("CashCoinsPanel", null, Ui(1));
            InAppScreenHandler panel = Add<InAppScreenHandler>(panelGo);
            Fill(panel);

            GameObject topGo = Obj("TopBar", null, Ui(2));
            TopBarScript top = Add<TopBarScript>(topGo);
            Tween(topGo);

            GameObject storeGo = Obj("Store", null, Ui(3), Constants.T_STORE);
            StoreScript store = Add<StoreScript>(storeGo);
            GameObject tutGo = Obj("StoreTutorial", storeGo.transform);
            StoreTutorial tut = Add<StoreTutorial>(tutGo);

            GameObject mapGo = Obj("LevelMap", null, Ui(4));
            LevelSelection map = Add<LevelSelection>(mapGo);

            GameObject otoGo = Obj("OneTimeOffer", null, Ui(5));
            OneTimeScript oto = Add<OneTimeScript>(otoGo);

            top.Store = storeGo;
            top.LevelSelect = mapGo;
            top.CashCoinsPanel = panelGo;
            top.inAppScreen = panel;
            top.storeScript = store;
            top.levelComplete = result;
            Fill(top, "MainMenu", "levelComplete");
            top.txtCashCount.text = "0";
            top.txtGemCount.text = "0";
            top.energyBar.SetActive(true);
            top.xpBar.SetActive(true);

            // The store's buttons, which its tutorial turns on and off one by one.
            // Guns 1-4 on the first gun panel, guns 5-8 on the second, shown by the gun arrows.
            Transform s = storeGo.transform;
            store.GPanel1 = Obj("GPanel1", s);
            store.GPanel2 = Obj("GPanel2", s);
            tut.g1 = Button("g1", store.GPanel1.transform, storeGo, "OnGun1");
            tut.g2 = Button("g2", store.GPanel1.transform, storeGo, "OnGun2");
            tut.g3 = Button("g3", store.GPanel1.transform, storeGo, "OnGun3");
            tut.g4 = Button("g4", store.GPanel1.transform, storeGo, "OnGun4");
            for (int gun = 5; gun <= 8; gun++)
            {
                Button("g" + gun, store.GPanel2.transform, storeGo, "OnGun" + gun);
            }
            store.GPanel2.SetActive(false);
            tut.health_inc = Button("health_inc", s, storeGo, "OnHealth");
            tut.power_inc = Button("power_inc", s, storeGo, "OnPower");
            tut.power_airstrike = Button("power_airstrike", s, storeGo, "OnAirStrike");
            tut.power_invul = Button("power_invul", s, storeGo, "OnInvulnerability");
            tut.power_mine = Button("power_mine", s, storeGo, "OnMineBomb");
            tut.power_laser = Button("power_laser", s, storeGo, "OnLaserMissile");
            tut.play_1 = Button("play_1", s, storeGo, "OnBack");
            tut.play_2 = Button("play_2", s, storeGo, "OnBack");
            tut.next = Button("next", s, storeGo, "OnNext");
            tut.previous = Button("previous", s, storeGo, "OnPrevious");
            tut.back = Button("back", s, storeGo, "OnBack");
            tut.btnUpdate = Button("btnUpdate", s, storeGo, "OnUpdate");
            tut.gunNext = Button("gunNext", s, storeGo, "OnGunsRight");
            store.UpdateBtn = tut.btnUpdate.GetComponent<tk2dButton>();
            store.BtnPlay1 = tut.play_1;
            store.BtnPlay2 = tut.play_2;
            store.BtnNext = tut.next;
            store.BtnPrev = tut.previous;
            store.BtnBack = tut.back;
            store.btnRight = tut.gunNext;
            store.btnLeft = Button("btnLeft", s, storeGo, "OnGunsLeft", false);
            store.btnBuy = Button("btnBuy", s, storeGo, "OnBuy", false);
            store.Locks = new GameObject[8];
            store.Selected = new GameObject[8];
            for (int i = 0; i < 8; i++)
            {
                store.Locks[i] = Obj("Lock" + (i + 1), s);
                store.Selected[i] = Obj("Selected" + (i + 1), s);
            }
            store.EnergyWarningDialog = Obj("EnergyWarningDialog", s);
            Button("btnEnergyYes", store.EnergyWarningDialog.transform, storeGo, "EnergyWarningDialogYesButtonCallback");
            Button("btnEnergyNo", store.EnergyWarningDialog.transform, storeGo, "EnergyWarningDialogCancelButtonCallback");
            store.EnergyWarningDialog.SetActive(false);
            store.tutorial = tutGo;
            store.tutScript = tut;
            store.topBar = top;
            store.oneTimeDialog = otoGo;
            Fill(store, "menuScript");

            Fill(tut);
            Button("btnContinue", tut.welcomeDialog.transform, tutGo, "OnWelcomeContinuePressed");
            Button("btnContinue", tut.upgradeGunDialog.transform, tutGo, "OnUpgradeGuNContinuePressed");
            Button("btnContinue", tut.powerUpgradePanel.transform, tutGo, "onPowerUpgradeContinuePressed");
            Button("btnContinue", tut.tutorialCompletePanel.transform, tutGo, "onCompleteContinue");

            map.levels = new GameObject[15];
            for (int i = 0; i < 15; i++)
            {
                map.levels[i] = Button("Level" + (i + 1), mapGo.transform, mapGo, "onLevelButton");
                map.levels[i].transform.localPosition = new Vector3(i * 2f, 0f, 0f);
                Add<tk2dSprite>(map.levels[i]);
            }
            map.store = store;
            map.levelCompletefail = result;
            map.tweenTime = 0.5f;
            Fill(map, "levelCompletefail");

            GameObject[] guns = new GameObject[Constants.TOTAL_GUNS];
            for (int i = 0; i < guns.Length; i++)
            {
                guns[i] = Obj("OfferGun" + (i + 1), otoGo.transform);
            }
            SetPrivate(oto, "Guns", guns);
            SetPrivate(oto, "CoinBuyPanel", panelGo);
            oto.topBar = top;
            Fill(oto);
            Button("btnBuy", otoGo.transform, otoGo, "OnBuy");
            Button("btnClose", otoGo.transform, otoGo, "OnClose");
            GameObject warning = (GameObject)typeof(OneTimeScript).GetField("warningDialog", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oto);
            Button("btnYes", warning.transform, otoGo, "OnCloseYes");
            Button("btnNo", warning.transform, otoGo, "OnCloseNo");
            GameObject bought = (GameObject)typeof(OneTimeScript).GetField("boughtDialog", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oto);
            Button("btnContinue", bought.transform, otoGo, "OnContinue");

            panelGo.SetActive(false);
            topGo.SetActive(false);
            storeGo.SetActive(false);
            tutGo.SetActive(false);
            mapGo.SetActive(false);
            otoGo.SetActive(false);
            return new Shop { topBar = top, store = store, map = map };
        }

        // ------------------------------------------------------------------ Gameplay

        static void Gameplay()
        {
            Services();
            GameObject resGo = Obj("ResultScreen", null, Ui(12));
            Shop shop = BuildShop(resGo);

            Bullet bullet = BulletPrefab();

            GameObject playerGo = Obj("Player", null, Vector3.zero, Constants.T_PLAYER);
            PlayerScript player = Add<PlayerScript>(playerGo);
            Add<NavMeshAgent>(playerGo).speed = 8f;
            Sphere(playerGo, 1f);
            GameObject camGo = Obj("Camera", playerGo.transform, Vector3.zero, "MainCamera");
            Add<Camera>(camGo);
            MouseLook look = Add<MouseLook>(camGo);
            Add<CameraShake>(camGo);
            GameObject gunsGo = Obj("Guns", camGo.transform, new Vector3(0f, -0.3f, -0.028f));
            Fill(Add<GunAnimScript>(gunsGo));
            look.bulletPrefab = bullet;
            look.Player = playerGo;
            look.firePoints = new[] { Obj("FirePointLeft", camGo.transform, new Vector3(-0.3f, -0.2f, 1f)).transform, Obj("FirePointRight", camGo.transform, new Vector3(0.3f, -0.2f, 1f)).transform };
            Fill(look);
            ArtWithoutColliders(camGo.transform);

            GameObject hudGo = Obj("Hud", null, Ui(10), Constants.T_HUD);
            HudScript hud = Add<HudScript>(hudGo);
            GameObject items = Obj("hudItems", hudGo.transform);
            hud.hudItems = items;

            GameObject tutGo = Obj("Tutorial", null, Ui(11));
            TutorialScript tut = Add<TutorialScript>(tutGo);
            tut.btnAirstrike = Button("btnAirstrike", items.transform, hudGo, "OnAirStrikePressed");
            tut.btnInVul = Button("btnInVul", items.transform, hudGo, "OnInvulPressed");
            tut.btnMines = Button("btnMines", items.transform, hudGo, "OnMinesPressed");
            tut.btnLaser = Button("btnLaser", items.transform, hudGo, "OnLaserMissilePressed");
            tut.btnHealthUp = Button("btnHealthUp", items.transform, hudGo, "OnHealthBtnPressed");
            tut.btnPowerUp = Button("btnPowerUp", items.transform, hudGo, "OnPowerUpBtnPressed");
            hud.pausePanel = Obj("pausePanel", hudGo.transform);
            Button("btnYes", hud.pausePanel.transform, hudGo, "onPauseYes");
            Button("btnNo", hud.pausePanel.transform, hudGo, "onPauseNo");
            hud.pausePanel.SetActive(false);

            LevelCompleteFailScript res = Add<LevelCompleteFailScript>(resGo);
            GameObject levelUpGo = Obj("LevelUp", null, Ui(13));
            Add<LevelUpScript>(levelUpGo);
            Tween(levelUpGo);
            Button("btnOk", levelUpGo.transform, levelUpGo, "OnYes");
            GameObject rateGo = Obj("RateUs", null, Ui(14));
            RateUsScript rate = Add<RateUsScript>(rateGo);
            Button("btnRate", rateGo.transform, rateGo, "OnRate");
            Button("btnLater", rateGo.transform, rateGo, "OnLater");
            GameObject newUnitGo = Obj("NewUnit", null, Ui(15));
            Fill(Add<NewUnitsScript>(newUnitGo));
            Button("btnOk", newUnitGo.transform, newUnitGo, "onYes");
            GameObject totalGo = Obj("TotalUnits", null, Ui(16));
            Fill(Add<TotalUnitsScript>(totalGo));
            Button("btnOk", totalGo.transform, totalGo, "onYes");

            res.rateUs = rate;
            res.hud = hud;
            res.player = player;
            res.levelUpScreen = levelUpGo;
            res.LevelMap = shop.map.gameObject;
            res.topBar = shop.topBar;
            res.EnemiesStats = new AnimateTweenUsingPositionArray[6];
            for (int i = 0; i < res.EnemiesStats.Length; i++)
            {
                res.EnemiesStats[i] = Tween(Obj("StatRow" + (i + 1), resGo.transform, new Vector3(0f, -i, 0f)));
            }
            res.NextButton = Tween(Obj("NextButton", resGo.transform));
            res.btnContinue = Button("btnContinue", res.NextButton.transform, resGo, "OnNext");
            res.btnRetry = Button("btnRetry", resGo.transform, resGo, "OnRetry", false);
            Fill(res);

            GameObject airGo = Obj("AirStrike");
            AirStrikeScript air = Add<AirStrikeScript>(airGo);
            air.player = playerGo;
            air.jet = Obj("jet", airGo.transform, new Vector3(0f, 30f, -30f));
            air.jet.SetActive(false);
            air.bombPrefab = BombPrefab();
            air.SPEED = 20f;
            Fill(air);

            PowerMineScript mines = Add<PowerMineScript>(Obj("Mines"));
            mines.minePrefab = MinePrefab();
            PowerLaserMissile laser = Add<PowerLaserMissile>(Obj("LaserMissile"));
            laser.misslesPrefab = LaserPrefab();
            laser.missileTransform = Obj("missileLaunch", playerGo.transform, new Vector3(0f, 2f, 0f)).transform;
            PoolHandler pools = Add<PoolHandler>(Obj("PoolHandler"));
            pools.enemyRocketPrefab = RocketPrefab();
            pools.fireEffectPrefab = Prefab(Add<FireEffectParticleScript>(Obj("FireEffect")));
            ArtWithoutColliders(pools.fireEffectPrefab.transform);

            hud.player = player;
            hud.airstrike = air;
            hud.mine = mines;
            hud.laserMissile = laser;
            hud.levelFailComplete = res;
            hud.store = shop.store;
            hud.TutorialPanel = tutGo;
            hud.newUnitDialogue = newUnitGo;
            Fill(hud);

            player.hudScript = hud;
            player.controlScript = look;
            player.guns = gunsGo;
            player.HUDItems = items;
            player.TotalUnitsDialogue = totalGo;
            Fill(player);

            GameObject stagesGo = Obj("Stages");
            LevelSwitchHandler stages = Add<LevelSwitchHandler>(stagesGo);
            stages.player = player;
            stages.hud = hud;
            stages.levelStartingPositions = new Transform[2];
            stages.levelSpawnManagers = new EnemySpawnManager[2];
            Enemies enemies = EnemyPrefabs();
            for (int k = 0; k < 2; k++)
            {
                Vector3 start = new Vector3(0f, 0f, 5f + 60f * k);
                stages.levelStartingPositions[k] = Obj("Stage" + (k + 1) + "Start", null, start).transform;
                stages.levelSpawnManagers[k] = Spawner("Stage" + (k + 1) + "Spawner", start, enemies);
            }

            tut.player = player;
            tut.hud = hud;
            tut.spawnManager = stages.levelSpawnManagers[0];
            Fill(tut);
            Button("btnContinue", tut.welcomeDialog.transform, tutGo, "OnWelcomeContinuePressed");
            Button("btnContinue", tut.moveDialog.transform, tutGo, "OnTouchContinuePressed");
            Button("btnContinue", tut.fireDialogue.transform, tutGo, "OnFireContinuePressed");
            Button("btnContinue", tut.moveLeftDialog.transform, tutGo, "moveLeftShootDialogContinue");
            Button("btnContinue", tut.airstrikeDialog.transform, tutGo, "OnAirstrikeContinuePressed");
            Button("btnContinue", tut.refillDialog.transform, tutGo, "OnRefillContinuePressed");
            Button("btnContinue", tut.tutorialCompleteDialog.transform, tutGo, "onTutorialContinuePressed");

            GameObject turretGo = Obj("Turret", null, new Vector3(20f, -1f, 0f));
            Turret turret = Add<Turret>(turretGo);
            turret.bulletPrefab = bullet;
            turret.gun = Obj("gun", turretGo.transform, new Vector3(0f, 1f, 1.5f)).transform;
            Cannon("Cannon", new Vector3(-20f, 1f, 0f), bullet, Constants.Bullet_Pattern.STRAIGHT, true);
            Cannon("HomingCannon", new Vector3(-20f, 1f, 10f), bullet, Constants.Bullet_Pattern.FOLLOW, false);
            GameObject debugCam = Obj("DebugCamera", null, new Vector3(0f, 10f, -20f));
            Add<Camera>(debugCam);
            Add<CameraMove>(debugCam);

            items.SetActive(false);
            tutGo.SetActive(false);
            resGo.SetActive(false);
            levelUpGo.SetActive(false);
            rateGo.SetActive(false);
            newUnitGo.SetActive(false);
            totalGo.SetActive(false);
        }

        static void Cannon(string name, Vector3 position, Bullet bullet, Constants.Bullet_Pattern pattern, bool byPlayer)
        {
            GameObject go = Obj(name, null, position);
            Canon canon = Add<Canon>(go);
            canon.bulletPrefab = bullet;
            canon.mBulletPattern = pattern;
            canon.isFiredByPlayer = byPlayer;
            canon.isPlayerBullet = byPlayer;
            canon.mBulletDamage = 5f;
            canon.rateOfFire = 1f;
            Obj(name + "Muzzle", go.transform, new Vector3(0f, 0f, 1.5f));
        }

        class Enemies
        {
            public EnemySoldierScript soldier;
            public EnemyCommandoScript commando;
            public EnemyMGJeepScript mgJeep;
            public EnemyRocketJeepScript rocketJeep;
            public EnemyCopterScript copter;
            public EnemyTankScript tank;
            public EnemyPlaneScript plane;
            public EnemyBossScript boss;
        }

        /// <summary>
        /// A stage's spawner at its start point: spawn points ahead (ground, vehicles, copters,
        /// planes) and five tutorial points, three of them where the tutorial turns the view.
        /// </summary>
        static EnemySpawnManager Spawner(string name, Vector3 at, Enemies e)
        {
            GameObject go = Obj(name, null, at, Constants.T_SPAWNMANAGER);
            EnemySpawnManager sm = Add<EnemySpawnManager>(go);
            sm.simpleSoldierPrefab = e.soldier;
            sm.commandoPrefab = e.commando;
            sm.enemyMgJeepPrefab = e.mgJeep;
            sm.enemyRocktJeepPrefab = e.rocketJeep;
            sm.helicopterPrefab = e.copter;
            sm.tankPrefab = e.tank;
            sm.enemyPlanePrefab = e.plane;
            sm.enemyBossPrefab = e.boss;
            sm.levelCompleteOrBossShowDelay = 1f;
            sm.SpawnPointParent = Points("SpawnPoints", go, new Vector3(-4f, 0f, 35f), new Vector3(0f, 0f, 35f), new Vector3(4f, 0f, 35f));
            sm.TankSpawnPointParent = Points("TankSpawnPoints", go, new Vector3(-6f, 0f, 45f), new Vector3(6f, 0f, 45f));
            sm.CopterSpawnPointParent = Points("CopterSpawnPoints", go, new Vector3(0f, 55f, 100f));
            sm.PlaneSpawnPointParent = Points("PlaneSpawnPoints", go, new Vector3(0f, 20f, 150f));
            sm.tutorialPoints = new Transform[5];
            float[] bearings = { -60f, 20f, -23f, -20f, -26f };
            for (int i = 0; i < 5; i++)
            {
                float rad = bearings[i] * Mathf.Deg2Rad;
                sm.tutorialPoints[i] = Obj("TutorialPoint" + i, go.transform, new Vector3(Mathf.Sin(rad), 0f, Mathf.Cos(rad)) * 25f).transform;
            }
            Fill(sm);
            go.SetActive(false);
            return sm;
        }

        static GameObject Points(string name, GameObject parent, params Vector3[] points)
        {
            GameObject go = Obj(name, parent.transform);
            for (int i = 0; i < points.Length; i++)
            {
                Obj(name + i, go.transform, points[i]);
            }
            return go;
        }

        // ------------------------------------------------------------------ prefabs

        static Bullet BulletPrefab()
        {
            GameObject go = Obj("Bullet");
            Bullet bullet = Add<Bullet>(go);
            Sphere(go, 0.3f, true);
            Add<MeshRenderer>(go);
            GameObject ex = Obj("Explosion");
            Explosion explosion = Add<Explosion>(ex);
            explosion.animationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            explosion.duration = 0.5f;
            bullet.explosionPrefab = Prefab(explosion);
            return Prefab(bullet);
        }

        static T Enemy<T>(string name, bool ground, float fireRate, float fireDamage) where T : EnemyScript
        {
            GameObject go = Obj(name, null, Vector3.zero, Constants.T_ENEMY);
            T e = Add<T>(go);
            Sphere(go, 1f);
            Add<Rigidbody>(go);
            Add<MeshRenderer>(go);
            Add<AudioSource>(go);
            Fill(Add<HealthScript>(go));
            if (ground)
            {
                Add<NavMeshAgent>(go);
            }
            e.Head = Obj("Head", go.transform, new Vector3(0f, 1.5f, 0f));
            Sphere(e.Head, 0.4f);
            e.firePosition = Obj("firePosition", go.transform, new Vector3(0f, 1f, 1.2f)).transform;
            e.fireRate = fireRate;
            e.fireDamage = fireDamage;
            e.startDelay = 1f;
            e.recycleDelay = 2f;
            e.rotationSpeed = 1f;
            e.moveSpeed = 8f;
            return e;
        }

        static SoldierAnimScript Anim(GameObject enemy)
        {
            GameObject go = Obj("anim", enemy.transform);
            Add<Animator>(go);
            return Add<SoldierAnimScript>(go);
        }

        static Enemies EnemyPrefabs()
        {
            Enemies e = new Enemies();
            e.soldier = Enemy<EnemySoldierScript>("Soldier", true, 3f, 1f);
            e.soldier.anim = Anim(e.soldier.gameObject);
            e.commando = Enemy<EnemyCommandoScript>("Commando", true, 4f, 3f);
            e.commando.anim = Anim(e.commando.gameObject);
            e.commando.isRocket = true;
            e.mgJeep = Enemy<EnemyMGJeepScript>("MGJeep", true, 2f, 2f);
            e.mgJeep.GetComponent<NavMeshAgent>().speed = 6f;
            e.rocketJeep = Enemy<EnemyRocketJeepScript>("RocketJeep", true, 4f, 4f);
            e.rocketJeep.GetComponent<NavMeshAgent>().speed = 6f;
            e.rocketJeep.isRocket = true;
            e.tank = Enemy<EnemyTankScript>("Tank", true, 4f, 5f);
            e.copter = Enemy<EnemyCopterScript>("Copter", false, 3f, 2f);
            e.copter.isCopter = true;
            e.plane = Enemy<EnemyPlaneScript>("Plane", false, 2f, 3f);
            e.plane.isPlane = true;
            e.plane.movementSpeed = 20f;
            e.plane.planeFireDistance = 60f;
            e.plane.planeReturnDistance = 90f;
            e.plane.planeLookBackTime = 2f;
            e.boss = Enemy<EnemyBossScript>("Boss", true, 3f, 5f);
            Prefab(e.soldier);
            Prefab(e.commando);
            Prefab(e.mgJeep);
            Prefab(e.rocketJeep);
            Prefab(e.tank);
            Prefab(e.copter);
            Prefab(e.plane);
            Prefab(e.boss);
            foreach (EnemyScript unit in new EnemyScript[] { e.soldier, e.commando, e.mgJeep, e.rocketJeep, e.tank, e.copter, e.plane, e.boss })
            {
                ArtWithoutColliders(unit.transform, unit.Head);
            }
            return e;
        }

        /// <summary>
        /// The blank art under an object (sounds, effects, decals) carries no collider, as in a
        /// real scene: shots pass through muzzle effects and blood, and an enemy is touched through
        /// its body and head only, so a fallen body, whose own collider is off, sets off nothing.
        /// </summary>
        static void ArtWithoutColliders(Transform owner, GameObject keep = null)
        {
            foreach (Transform child in owner)
            {
                if (child.gameObject != keep && child.collider != null)
                {
                    child.collider.enabled = false;
                }
            }
        }

        static EnemyRocketScript RocketPrefab()
        {
            GameObject go = Obj("EnemyRocket", null, Vector3.zero, "Rocket");
            EnemyRocketScript rocket = Add<EnemyRocketScript>(go);
            Sphere(go, 1f, true);
            Add<AudioSource>(go);
            rocket.rotationSpeed = 8f;
            rocket.movementSpeed = 15f;
            rocket.blastTime = 0.5f;
            return Prefab(rocket);
        }

        static MineItemScript MinePrefab()
        {
            GameObject go = Obj(Constants.N_MINE);
            MineItemScript mine = Add<MineItemScript>(go);
            Sphere(go, 2f, true);
            Add<MeshRenderer>(go);
            Add<AudioSource>(go);
            return Prefab(mine);
        }

        static AirStrikeBomb BombPrefab()
        {
            GameObject go = Obj("Bomb");
            AirStrikeBomb bomb = Add<AirStrikeBomb>(go);
            Add<MeshRenderer>(go);
            Add<AudioSource>(go);
            GameObject blast = Obj(Constants.N_A_EXPLOSION, go.transform);
            bomb.particles = Add<ParticleEmitter>(blast);
            // The blast reaches the units that hold around the player (vehicles and the boss at 20).
            Sphere(blast, 25f, true).enabled = false;
            return Prefab(bomb);
        }

        static LaserMissile LaserPrefab()
        {
            GameObject go = Obj("LaserMissileRocket");
            LaserMissile missile = Add<LaserMissile>(go);
            Add<AudioSource>(go);
            GameObject blast = Obj(Constants.L_M_EXPLOSION, go.transform);
            BoxCollider box = Add<BoxCollider>(blast);
            box.size = new Vector3(12f, 12f, 12f);
            box.isTrigger = true;
            box.enabled = false;
            missile.collider = box;
            missile.rotationSpeed = 5f;
            missile.movementSpeed = 25f;
            missile.blastTime = 0.5f;
            return Prefab(missile);
        }
    }
}
