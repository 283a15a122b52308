/*
 * Checks the game's rule calculations directly, without menu commands. The tests cover each
 * level's enemy plan and boss, enemy health before and after the tutorial, the stage bonus, XP
 * thresholds and level-ups, and store costs before and after upgrades. Each test inherits Play's
 * fresh start, so saved values begin at their defaults.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The game's rules: level plan, enemy health, XP, store costs.</summary>
    public class RulesTests : Play
    {
        [Theory]
        [InlineData(1, new[] { 7, -1, -1, -1, -1, -1, -1 }, false)]
        [InlineData(3, new[] { 6, 2, -1, -1, -1, -1, -1 }, false)]
        [InlineData(5, new[] { 9, 6, 3, -1, -1, -1, -1 }, true)]
        [InlineData(7, new[] { 5, 4, 3, 3, -1, -1, -1 }, false)]
        [InlineData(10, new[] { 5, 5, 4, 4, 4, -1, -1 }, true)]
        [InlineData(13, new[] { 5, 5, 5, 5, 5, 5, 1 }, false)]
        public void LevelPlanCountsUnitsAndBosses(int level, int[] counts, bool boss)
        {
            // Seven enemy types are queried; -1 marks a type absent from the level.
            AsLevelManager plan = new AsLevelManager(level);
            Assert.Equal(counts, Enumerable.Range(0, 7).Select(plan.getEnemyCount).ToArray());
            // The total adds only positive counts, so the -1 entries don't subtract.
            Assert.Equal(counts.Where(c => c > 0).Sum(), plan.getTotalEnemies());
            Assert.Equal(boss, plan.IsBossLevel());
            // Boss health grows by 50 a level from 300 at level 5; level 10 gives 550.
            Assert.Equal(boss ? 300f + (level - 5) * 50f : 0f, plan.getBossHealth());
            // Drawing as many ids as the total yields only non-negative ones. One more draw
            // returns -1 once the plan is used up.
            int[] order = Enumerable.Range(0, plan.getTotalEnemies()).Select(i => plan.generateEnemyId()).ToArray();
            Assert.Equal(plan.getTotalEnemies(), order.Count(id => id >= 0));
            Assert.Equal(-1, plan.generateEnemyId());
        }

        [Fact]
        public void EnemyHealthIsFlatInTheTutorialAndGrowsWithTheLevelAfter()
        {
            // Before the tutorial flag is saved, health is 30 whatever the level.
            Assert.Equal(30f, new AsLevelManager(11).getEnemyHealth(0));
            PreferenceManager.setGameTutorialShown();
            // After the flag is saved, level 1 gives 50.4 and level 11 gives 51.2, a rise of 0.8
            // over ten levels.
            Assert.Equal(50.4f, new AsLevelManager(1).getEnemyHealth(0), 3);
            Assert.Equal(51.2f, new AsLevelManager(11).getEnemyHealth(0), 3);
            Assert.Equal(4, new AsLevelManager(5).calculateStagebonus(70f));
            Assert.Equal(1, new AsLevelManager(4).calculateStagebonus(69f));
        }

        [Fact]
        public void XpLevelsUpOnePerResultAtTheQuadraticThreshold()
        {
            Assert.Equal(100, STATCONSTANTS.getCurrentMaxXp());
            // From 0 XP this result is worth 90, just under the first threshold of 100.
            STATCONSTANTS.calculateAndSaveXp(5, 2);
            Assert.Equal(90, PreferenceManager.getPlayerXP());
            Assert.False(STATCONSTANTS.updateXpLevel());
            int gems = PreferenceManager.getPlayerCoins();
            STATCONSTANTS.calculateAndSaveXp(1, 0);
            // One more result passes 100: the level rises to 1 and pays one gem. A second call
            // without new XP returns false.
            Assert.True(STATCONSTANTS.updateXpLevel());
            Assert.Equal(1, PreferenceManager.getXpLevel());
            Assert.Equal(gems + 1, PreferenceManager.getPlayerCoins());
            // The thresholds go from 100 to 400 after the first level-up.
            Assert.Equal((100, 400), (STATCONSTANTS.getPrevMaxXp(), STATCONSTANTS.getCurrentMaxXp()));
            Assert.False(STATCONSTANTS.updateXpLevel());
        }

        [Fact]
        public void StoreCostsRiseWithEachUpgrade()
        {
            // Takes the first StoreScript among the loaded scene's objects.
            StoreScript store = Engine.SceneObjects().Select(go => go.GetComponent<StoreScript>()).First(s => s != null);
            Assert.Equal((50, 10, 9, 11, 13, 15), (store.getHealthCost(), store.getPowerCost(), store.getAirstrikeCost(), store.getMineCost(), store.getInvulCost(), store.getLaserCost()));
            Assert.Equal(100, store.getGunUpgradePrice(1));
            PreferenceManager.UpdatePlayerHealth(30);
            PreferenceManager.UpdatePlayerPower(60);
            PreferenceManager.upgradeAirStrikeLevel(5);
            PreferenceManager.upgradeMinesLevel(11);
            PreferenceManager.upgradeAirGunRate1(1);
            // Each upgrade raises its cost: health from 50 to 200, power from 10 to 40, air strike
            // from 9 to 25, mines from 11 to 57 and the gun from 100 to 200.
            Assert.Equal((200, 40, 25, 57), (store.getHealthCost(), store.getPowerCost(), store.getAirstrikeCost(), store.getMineCost()));
            Assert.Equal(200, store.getGunUpgradePrice(1));
        }
    }
}
