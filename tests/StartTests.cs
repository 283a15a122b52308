/*
 * Checks the first path a new player takes: menu, map and level 1 load the gameplay scene with the
 * tutorial's welcome dialog, and the player starts at the stage 1 start.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests : Play
    {
        [Fact]
        public void MenuMapAndLevelReachTheGameplayTutorial()
        {
            Do("press Menu OnPlayButtonPressed", "wait 1", "press LevelMap onLevelButton", "wait 8");
            Assert.Equal(Constants.SceneName.Gameplay, Application.loadedLevelName);
            Assert.NotNull(Active("Tutorial"));
            Assert.NotNull(Active("welcomeDialog"));
            Assert.True(Vector3.Distance(Active("Player").transform.position, Active("Stage1Start").transform.position) <= 3f);
            NoExceptions();
        }
    }
}
