using System.Reflection;
using Core;
using Core.Managers;
using Enemies;
using GameUI;
using Players;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utility;

namespace Example
{
    /// <summary>
    /// Builds scene 0 (the game) and scene 1 (the summary) from the real classes, as Unity loads
    /// them from scene and prefab data: private serialized fields are set on inactive objects that
    /// are then activated.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Registers both scenes and loads scene 0, as the game starts.
        /// </summary>
        public static void Start()
        {
            Host.RegisterScene(0, BuildGame);
            Host.RegisterScene(1, BuildSummary);
            SceneManager.LoadScene(0);
            Host.RunFrame();
        }

        private static void BuildGame()
        {
            Make<GameplayManager>("GameplayManager").gameObject.SetActive(true);
            Make<DataManager>("DataManager").gameObject.SetActive(true);

            GameplayUIManager hud = Make<GameplayUIManager>("HUD");
            Set(hud, "_lifeText", Label(hud, "LIVES LEFT: 3"));
            Set(hud, "_scoreText", Label(hud, "SCORE: 0"));
            hud.gameObject.SetActive(true);

            // Templates only: this object stays inactive.
            Transform prefabs = Make("Prefabs").transform;
            Rigidbody2D bullet = BulletTemplate(prefabs, "Bullet", new Color(1f, 1f, 1f, 1f));
            Rigidbody2D bulletVariant = BulletTemplate(prefabs, "Bullet Variant", new Color(1f, 0.3f, 0.2f, 1f));

            GameObject enemy = Make("Enemy", prefabs, 0f, TagsUtility.Enemy);
            enemy.AddComponent<Collider2D>();
            Enemy enemyShooter = enemy.AddComponent<Enemy>();
            Gun(enemyShooter, bulletVariant, -0.8f, Make("Bullets", enemy.transform).transform);
            Set(enemyShooter, "_speedToMoveBullet", -10f);

            Transform enemiesSpawnContainer = Make("EnemiesSpawnContainer").transform;
            enemiesSpawnContainer.gameObject.SetActive(true);

            Transform playerBullets = Make("PlayerBullets").transform;
            playerBullets.gameObject.SetActive(true);

            GameObject ship = Make("Player", null, -4f, TagsUtility.Player);
            ship.AddComponent<Rigidbody2D>();
            ship.AddComponent<Collider2D>();
            Gun(ship.AddComponent<Player>(), bullet, 0.8f, playerBullets);
            ship.AddComponent<InfiniteScreen>();
            ship.SetActive(true);

            SpawnEnemyManager spawnEnemyManager = Make<SpawnEnemyManager>("SpawnEnemyManager");
            Set(spawnEnemyManager, "_enemyPrefab", enemy);
            Set(spawnEnemyManager, "_enemiesSpawnContainer", enemiesSpawnContainer);
            spawnEnemyManager.gameObject.SetActive(true);
        }

        private static void BuildSummary()
        {
            GameOverUI gameOverUI = Make<GameOverUI>("GameOverUI");
            Set(gameOverUI, "_restart", Make("Restart", gameOverUI.transform).AddComponent<Button>());
            Set(gameOverUI, "_quit", Make("Quit", gameOverUI.transform).AddComponent<Button>());
            Set(gameOverUI, "_resultGame", Label(gameOverUI, ""));
            Set(gameOverUI, "_score", Label(gameOverUI, ""));
            gameOverUI.gameObject.SetActive(true);
        }

        /// <summary>
        /// A bullet of one colour; its mass makes a push of 10 about 10 units a second.
        /// </summary>
        private static Rigidbody2D BulletTemplate(Transform prefabs, string name, Color color)
        {
            GameObject bullet = Make(name, prefabs, 0f, TagsUtility.Bullet);
            Rigidbody2D body = bullet.AddComponent<Rigidbody2D>();
            body.mass = 0.02f;
            bullet.AddComponent<Collider2D>().size = new Vector2(0.2f, 0.4f);
            bullet.AddComponent<SpriteRenderer>().color = color;
            bullet.AddComponent<Bullet>();
            return body;
        }

        /// <summary>
        /// Gives a shooter its bullet, a muzzle child muzzleY above it and its bullet container.
        /// </summary>
        private static void Gun(ShotObjectPooling shooter, Rigidbody2D bullet, float muzzleY, Transform bulletsSpawnContainer)
        {
            Set(shooter, "_bulletPrefab", bullet);
            Set(shooter, "_bulletsStartPosition", Make("Muzzle", shooter.transform, shooter.transform.position.y + muzzleY).transform);
            Set(shooter, "_bulletsSpawnContainer", bulletsSpawnContainer);
        }

        private static TextMeshProUGUI Label(Component owner, string text)
        {
            TextMeshProUGUI label = Make("Label", owner.transform).AddComponent<TextMeshProUGUI>();
            label.text = text;
            return label;
        }

        private static T Make<T>(string name) where T : Component, new() => Make(name).AddComponent<T>();

        /// <summary>
        /// A root object starts inactive, until its builder activates it; a child at (0, y) is active
        /// and follows its parent.
        /// </summary>
        private static GameObject Make(string name, Transform parent = null, float y = 0f, string tag = "Untagged")
        {
            GameObject gameObject = new GameObject(name) { tag = tag };
            gameObject.SetActive(parent != null);
            gameObject.transform.SetParent(parent);
            gameObject.transform.position = new Vector3(0f, y, 0f);
            return gameObject;
        }

        private static void Set(Component component, string field, object value)
            => component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }
}
