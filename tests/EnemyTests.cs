/*
 * Checks a freshly built game: the 36-enemy grid and its layout, the starting shooters and HUD
 * text, how the grid's container marches and speeds up, and that bottom-row shots fall downward
 * without being attached to the grid.
 */
using System.Linq;
using Core;
using Core.Managers;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EnemyTests : GameTest
    {
        [Fact]
        public void StartingAGameBuildsTheGridAndTheHud()
        {
            Assert.Equal(36, Enemies.Length);
            // The grid is 12 columns by 3 rows, spaced 1.28 apart; index 13, for example, is
            // column 1 of row 1, so x = -8.2 + 1.28 = -6.92 and y = 4 - 1.28 = 2.72.
            for (int i = 0; i < Enemies.Length; i++)
            {
                Assert.Equal(i, Enemies[i].EnemyIndex);
                Assert.Equal(-8.2f + 1.28f * (i % 12), Enemies[i].transform.position.x, 3);
                Assert.Equal(4f - 1.28f * (i / 12), Enemies[i].transform.position.y, 3);
            }

            // The shooters start as the bottom row, indexes 24 to 35, listed from the highest
            // down.
            Assert.Equal(new[] { 35, 34, 33, 32, 31, 30, 29, 28, 27, 26, 25, 24 }, Shooters());
            Assert.Equal(new[] { "LIVES LEFT: 3", "SCORE: 0" }, Labels());
        }

        [Fact]
        public void TheGridMarchesACycleAndSpeedsUp()
        {
            MoveShipAside();
            // Every enemy moves with this parent, so the container's position tracks the whole
            // grid.
            Transform container = Enemies[0].transform.parent;
            Run(1.5f);
            Assert.Equal(2.25f, container.position.x, 3);
            Run(4.5f);
            Assert.Equal(0f, container.position.x, 3);
            Assert.Equal(-1.2f, container.position.y, 3);
            // After a full cycle the grid is back at x 0 and one step lower, and the step duration
            // has dropped to 1.35 s.
            Assert.Equal(1.35f, Field<float>(SpawnEnemyManager.GetInstance(), "_movingEnemiesDuration"), 3);

            // 1.35 s later the next step right is done; at 1.5 s a step it would not be.
            Run(1.36f);
            Assert.Equal(2.25f, container.position.x, 3);
        }

        [Fact]
        public void ABottomRowEnemyShootsDownFromOutsideTheGrid()
        {
            MoveShipAside();
            Rigidbody2D shot = null;
            // The first enemy shot's timing is not fixed, so frames run until any bottom-row pool
            // has an active bullet, up to 200 frames.
            for (int frame = 0; frame < 200 && shot == null; frame++)
            {
                Host.RunFrame();
                shot = Enemies.Skip(24).SelectMany(Pool).FirstOrDefault(b => b.gameObject.activeSelf);
            }

            Assert.NotNull(shot);
            // The bullet's parent has no parent of its own, so the bullet is not carried along by
            // the marching grid.
            Assert.Null(shot.transform.parent.parent);
            float y = shot.transform.position.y;
            Run(0.1f);
            // About 1 unit down in 0.1 s means it falls at roughly 10 units per second.
            Assert.InRange(shot.transform.position.y, y - 1.1f, y - 0.9f);
            Assert.True(shot.transform.position.y < Enemies[24].transform.position.y);
        }
    }
}
