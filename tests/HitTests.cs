/*
 * Drives collisions directly by placing the ship or pooled bullets and then running single frames.
 * Two ship hits kill an enemy, add 10 points each, and hand its shooter role to the enemy above
 * it. Bullets from the ship and from another enemy cancel each other, while bullets from the same
 * pool, and enemy bullets over enemies, have no effect. Enemy bullets take lives until the game is
 * lost, and touching an enemy loses the game at once.
 */
using System.Collections.Generic;
using Core.Managers;
using Enemies;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test ends before the first enemy shot, which comes 0.5 s after the start at the soonest.
    /// </summary>
    public class HitTests : GameTest
    {
        [Fact]
        public void TwoHitsScoreAndKillAnEnemyAndHandItsShotUp()
        {
            Enemy enemy = Enemies[30];
            // The ship is lined up under enemy 30, which is bottom row, column 6, so its shot
            // reaches that enemy before any other.
            Ship.transform.position = new Vector3(enemy.transform.position.x, 0f, 0f);

            Fire();
            Host.RunFrame();
            Assert.Equal(1, enemy.Hearts);
            Assert.True(enemy.gameObject.activeSelf);
            // The bullet that hit is turned off, while the enemy, with one heart left, stays on.
            Assert.False(Pool(Ship)[0].gameObject.activeSelf);
            Assert.Equal("SCORE: 10", Labels()[1]);

            Fire();
            Host.RunFrame();
            Assert.Equal(0, enemy.Hearts);
            Assert.False(enemy.gameObject.activeSelf);
            Assert.False(Pool(Ship)[1].gameObject.activeSelf);
            Assert.Equal("SCORE: 20", Labels()[1]);
            Assert.Equal(1, Field<int>(SpawnEnemyManager.GetInstance(), "_destroyedEnemies"));
            // Enemy 18 sits directly above 30 (30 - 12), so it takes over the shooter slot.
            Assert.Contains(18, Shooters());
            Assert.DoesNotContain(30, Shooters());
            // The dead, inactive enemy is no longer found, although the Enemies array cached at
            // start still holds all 36.
            Assert.Equal(35, Object.FindObjectsOfType<Enemy>().Length);

            // A top-row enemy that is not a shooter dies as well, and leaves the shooters be.
            for (int hit = 0; hit < 2; hit++)
            {
                // Place reuses both ship bullets on enemy 6 in the top row, one per frame, which
                // uses up its two hearts.
                Place(Pool(Ship)[hit], Enemies[6].transform.position.x, Enemies[6].transform.position.y);
                Host.RunFrame();
            }

            Assert.False(Enemies[6].gameObject.activeSelf);
            Assert.Equal(12, Shooters().Count);
        }

        [Fact]
        public void BulletsOfOtherColoursCancelAndEnemyBulletsPassEnemies()
        {
            List<Rigidbody2D> enemyBullets = Pool(Enemies[35]);
            Rigidbody2D shipBullet = Pool(Ship)[0];
            Rigidbody2D otherEnemyBullet = Pool(Enemies[34])[0];

            // Two overlapping bullets from enemy 35's own pool both survive, but the ship's bullet
            // and one from enemy 34 meet and both turn off.
            Place(enemyBullets[0], 5f, -2f);
            Place(enemyBullets[1], 5f, -2f);
            Place(shipBullet, -5f, -2f);
            Place(otherEnemyBullet, -5f, -2f);
            // An enemy bullet placed on enemy 20 neither stops nor damages it.
            Place(Pool(Enemies[33])[0], Enemies[20].transform.position.x, Enemies[20].transform.position.y);
            Host.RunFrame();

            Assert.True(enemyBullets[0].gameObject.activeSelf && enemyBullets[1].gameObject.activeSelf);
            Assert.False(shipBullet.gameObject.activeSelf || otherEnemyBullet.gameObject.activeSelf);
            Assert.True(Pool(Enemies[33])[0].gameObject.activeSelf);
            Assert.Equal(2, Enemies[20].Hearts);
            Assert.Equal("SCORE: 0", Labels()[1]);
        }

        [Fact]
        public void EnemyBulletsCostLivesUntilTheGameIsLost()
        {
            Rigidbody2D enemyBullet = Pool(Enemies[35])[0];
            // The same bullet can be reused each round because every hit on the ship turns it off;
            // the label counts lives down from 3 to 2 to 1.
            for (int lives = 2; lives > 0; lives--)
            {
                Place(enemyBullet, 0f, -4f);
                Host.RunFrame();
                Assert.False(enemyBullet.gameObject.activeSelf);
                Assert.Equal($"LIVES LEFT: {lives}", Labels()[0]);
                Assert.Equal(36, Enemies.Length);
            }

            // The third hit ends the game with LOSE and leaves no Enemy in the scene.
            Place(enemyBullet, 0f, -4f);
            Host.RunFrame();
            Assert.Equal("LOSE", DataManager.GetInstance().GameplayData.ResultGame);
            Assert.Null(Object.FindObjectOfType<Enemy>());
        }

        [Fact]
        public void TouchingAnEnemyLosesAtOnce()
        {
            Ship.transform.position = Enemies[0].transform.position;
            Host.RunFrame();
            Assert.Equal("LOSE", DataManager.GetInstance().GameplayData.ResultGame);
            Assert.Null(Object.FindObjectOfType<Enemy>());
        }
    }
}
