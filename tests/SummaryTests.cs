/*
 * Checks the end-of-game summary: the result and score lines after a loss or a win, the Restart
 * button bringing back a new scene with new manager instances and a fresh grid, and the Quit
 * button raising Application.quitting.
 */
using System.Linq;
using Core.Managers;
using GameUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SummaryTests : GameTest
    {
        [Fact]
        public void ALossShowsTheSummaryAndRestartBringsAFreshGame()
        {
            Component[] singletons = Singletons();
            // One hit on enemy 30 scores 10, and moving the ship onto that enemy then loses the
            // game.
            Ship.transform.position = new Vector3(Enemies[30].transform.position.x, 0f, 0f);
            Fire();
            Host.RunFrame();
            Ship.transform.position = Enemies[30].transform.position;
            // A short run lets the loss reach the summary screen.
            Run(0.04f);
            Assert.Equal(new[] { "YOU LOSE", "YOUR SCORE: 10" }, Labels());

            Click("Restart");
            Assert.Equal(new[] { "LIVES LEFT: 3", "SCORE: 0" }, Labels());
            Assert.Equal(36, Object.FindObjectsOfType<Enemies.Enemy>().Length);
            for (int i = 0; i < singletons.Length; i++)
            {
                // Each manager is a new instance after the restart, not the one from before.
                Assert.NotSame(singletons[i], Singletons()[i]);
                Assert.True(Singletons()[i].gameObject.activeInHierarchy);
            }

            Run(1.5f);
            // The march is back to its first-cycle speed, matching the fresh-game check.
            Assert.Equal(2.25f, Object.FindObjectOfType<Enemies.Enemy>().transform.parent.position.x, 3);
        }

        [Fact]
        public void KillsReachingTheMaximumWin()
        {
            // With a maximum of 1, killing enemy 30 with two hits is enough to win.
            SpawnEnemyManager.GetInstance().MaxNumberOfEnemies = 1;
            Ship.transform.position = new Vector3(Enemies[30].transform.position.x, 0f, 0f);
            Fire();
            Fire();
            Run(0.04f);
            Assert.Equal(new[] { "YOU WIN", "YOUR SCORE: 20" }, Labels());
        }

        [Fact]
        public void QuitCallsApplicationQuit()
        {
            bool quit = false;
            Application.quitting += () => quit = true;
            Ship.transform.position = Enemies[0].transform.position;
            Run(0.04f);
            Click("Quit");
            Assert.True(quit);
        }

        /// <summary>
        /// The order is fixed so the instances from before and after a restart can be compared pair
        /// by pair.
        /// </summary>
        private static Component[] Singletons()
            => new Component[] { GameplayManager.GetInstance(), DataManager.GetInstance(), GameplayUIManager.GetInstance(), SpawnEnemyManager.GetInstance() };

        private static void Click(string button)
        {
            // Single throws unless exactly one button has this name; the frame after the click
            // lets any scene load the click requested take effect.
            Object.FindObjectsOfType<Button>().Single(b => b.gameObject.name == button).onClick.Invoke();
            Host.RunFrame();
        }
    }
}
