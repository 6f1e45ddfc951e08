using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Core;
using Core.Managers;
using Enemies;
using Example;
using Players;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts each test on a fresh scene 0, built by example/'s scene code.
    /// </summary>
    public abstract class GameTest
    {
        protected GameTest()
        {
            Scenes.Start();
            Ship = Object.FindObjectOfType<Player>();
            Enemies = Object.FindObjectsOfType<Enemy>();
        }

        protected Player Ship { get; }
        protected Enemy[] Enemies { get; }

        protected static void Run(float seconds)
        {
            for (int i = (int)System.Math.Round(seconds / Time.fixedDeltaTime); i > 0; i--)
            {
                Host.RunFrame();
            }
        }

        /// <summary>
        /// Far left, where no enemy is above the ship and no enemy shot reaches it.
        /// </summary>
        protected void MoveShipAside() => Ship.transform.position = new Vector3(-9.2f, -4f, 0f);

        protected static void Fire()
        {
            Host.PressButton("Fire");
            Host.RunFrame();
        }

        protected static string[] Labels() => Object.FindObjectsOfType<TextMeshProUGUI>().Select(l => l.text).ToArray();

        protected static List<int> Shooters() => Field<List<int>>(SpawnEnemyManager.GetInstance(), "_indexesOfShotsAtEnemies");

        protected static List<Rigidbody2D> Pool(ShotObjectPooling shooter) => Field<List<Rigidbody2D>>(shooter, "_bulletsPooling");

        protected static T Field<T>(object owner, string name)
            => (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        /// <summary>
        /// Puts the object at (x, y) and turns it on, as a shot or a move would.
        /// </summary>
        protected static void Place(Component component, float x, float y)
        {
            component.transform.position = new Vector3(x, y, 0f);
            component.gameObject.SetActive(true);
        }
    }
}
