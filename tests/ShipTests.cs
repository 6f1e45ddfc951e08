/*
 * Checks the ship's movement and its two-bullet pool. The ship wraps at the x edges and keeps
 * drifting after the axis is released. Shots alternate between the two bullets, a shot is skipped
 * while the next bullet is still flying, and bullets turn off after a timeout.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ShipTests : GameTest
    {
        [Fact]
        public void TheShipWrapsAtTheEdgesAndDriftsWhenPushed()
        {
            Ship.transform.position = new Vector3(9.31f, -4f, 0f);
            Host.RunFrame();
            // 9.31 is past the edge and wraps by 18.6 to -9.29; the next check mirrors this on the
            // left side.
            Assert.Equal(-9.29f, Ship.transform.position.x, 4);

            Ship.transform.position = new Vector3(-9.31f, -4f, 0f);
            Host.RunFrame();
            Assert.Equal(9.29f, Ship.transform.position.x, 4);

            Ship.transform.position = new Vector3(0f, -4f, 0f);
            Host.SetAxis("Horizontal", 1f);
            Run(1f);
            Host.SetAxis("Horizontal", 0f);
            float x = Ship.transform.position.x;
            // One second of full right input builds up about 0.5 units of travel.
            Assert.InRange(x, 0.4f, 0.6f);

            Run(1f);
            // With the axis back at 0, the ship keeps moving at about 1 unit per second.
            Assert.InRange(Ship.transform.position.x - x, 0.9f, 1.1f);

            Host.SetAxis("Horizontal", -1f);
            Run(1f);
            Host.SetAxis("Horizontal", 0f);
            float back = Ship.transform.position.x;
            Run(0.5f);
            // An equal push the other way cancels the drift, so the ship stays put.
            Assert.Equal(back, Ship.transform.position.x, 2);
        }

        [Fact]
        public void FiringTakesThePoolInTurnDropsShotsInFlightAndTimesOut()
        {
            MoveShipAside();
            List<Rigidbody2D> pool = Pool(Ship);
            Transform muzzle = Field<Transform>(Ship, "_bulletsStartPosition");
            Assert.Equal(2, pool.Count);
            Assert.All(pool, b => Assert.False(b.gameObject.activeSelf));

            Fire();
            Assert.True(pool[0].gameObject.activeSelf);
            Run(0.5f);
            // About 5 units in 0.5 s means the bullet flies at 10 units per second.
            Assert.InRange(pool[0].transform.position.y - muzzle.position.y, 4.5f, 5.5f);

            // A hit turns the bullet off before its timeout; the old timer must not reach its reuse.
            pool[0].gameObject.SetActive(false);
            Fire();
            Fire();
            Assert.True(pool[1].gameObject.activeSelf);
            Assert.Equal(muzzle.position.y, pool[0].transform.position.y);
            // The reused bullet is reset to the muzzle with no speed yet; it gets its 10 units per
            // second upward on the next frame.
            Assert.Equal(0f, pool[0].velocity.y);

            float inFlight = pool[1].transform.position.y;
            Fire();
            Assert.True(pool[1].transform.position.y > inFlight);
            // pool[1] is still in flight, so this shot launches nothing and the index stays at 1.
            Assert.Equal(1, Field<int>(Ship, "_currentShotIndex"));

            Host.RunFrame();
            Assert.Equal(10f, pool[0].velocity.y, 3);
            Run(1.5f);
            // The first timer on pool[0] started more than 2 s ago, so pool[0] still being on
            // shows that only the new timer counts; both bullets are off by about 1.9 s.
            Assert.True(pool[0].gameObject.activeSelf);
            Run(0.4f);
            Assert.All(pool, b => Assert.False(b.gameObject.activeSelf));
        }
    }
}
