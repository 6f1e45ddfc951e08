/*
 * Pooled projectile that switches itself off after a set time and resolves hits against enemies
 * and other bullets. On an enemy hit it raises the score and takes one life from the enemy. If the
 * enemy still has hearts, only the bullet is disabled. Otherwise it reports the kill to the spawn
 * manager, hands the firing slot to the enemy above, and disables both objects. A bullet with
 * "Variant" in its object name ignores enemies. Two bullets that meet cancel each other unless
 * their sprite colours match exactly.
 */
using Core.Managers;
using Enemies;
using Extensions;
using UnityEngine;
using Utility;

namespace Core
{
    [RequireComponent(typeof(Rigidbody2D), typeof(SpriteRenderer))]
    public class Bullet : MonoBehaviour
    {
        [SerializeField]
        private float _timeToDisable = 1.8f;

        private SpriteRenderer _bulletSpriteRenderer;
        private GameplayManager _gameplayManager;
        private SpawnEnemyManager _spawnEnemyManager;

        private readonly string _bulletVariant = "Variant";

        private void OnEnable()
        {
            // Each activation schedules its own shutdown, and OnDisable cancels it, so a bullet
            // that is disabled early and reused later starts a fresh timer.
            Invoke(nameof(TurnOffObject), _timeToDisable);
        }

        private void TurnOffObject()
        {
            gameObject.SetActive(false);
        }

        private void Start()
        {
            _gameplayManager = GameplayManager.GetInstance();
            _spawnEnemyManager = SpawnEnemyManager.GetInstance();
            _bulletSpriteRenderer = GetComponent<SpriteRenderer>();
        }

        private void OnDisable()
        {
            CancelInvoke();
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            GameObject gameObject = collision.gameObject;

            if (gameObject.CompareTag(TagsUtility.Enemy))
            {
                if (this.gameObject.name.Contains(_bulletVariant))
                {
                    return;
                }    

                _gameplayManager.IncrementScore();

                Enemy enemy = gameObject.GetComponentInChildren<Enemy>();

                enemy.TakeLives(enemy.Life);

                if (enemy.Hearts > 0)
                {
                    this.gameObject.SetActive(false);
                }
                else
                {
                    _spawnEnemyManager.IncrementNumberOfEnemies();
                    _spawnEnemyManager.ChangeEnemyShotIndex(enemy.EnemyIndex);
                    
                    gameObject.SetActive(false);
                    this.gameObject.SetActive(false);
                }
            }

            if (gameObject.CompareTag(TagsUtility.Bullet))
            {
                if(gameObject.TryGetComponent(out SpriteRenderer spriteRenderer))
                {
                    if (spriteRenderer.color.IsEqualToColor(_bulletSpriteRenderer.color))
                        return;
                }

                gameObject.SetActive(false);
                this.gameObject.SetActive(false);
            }
        }
    }
}
