/*
 * Builds the enemy grid, moves it as one block and drives enemy fire. Awake spawns the enemies row
 * by row under one container and records which indexes may shoot. It then starts two endless
 * coroutines: one tweens the container right, down, left, down, faster each pass, and the other
 * fires a random allowed shooter at random intervals. Bullet reports each kill through
 * IncrementNumberOfEnemies and ChangeEnemyShotIndex. The game is lost when the container falls to
 * _offsetToGameOver and won when the kill count reaches the total.
 */
using DG.Tweening;
using Enemies;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utility;

namespace Core.Managers
{
    public class SpawnEnemyManager : Singleton<SpawnEnemyManager>
    {
        [Header("Settings to Enemy")]
        [Space]
        [SerializeField]
        private GameObject _enemyPrefab;

        [SerializeField]
        private int _maxNumberOfEnemies = 36;

        [SerializeField]
        private Transform _enemiesSpawnContainer;

        [SerializeField]
        private int _offsetOfEnemies = 12;

        [SerializeField]
        private float _maxRandomValueWaitingShot = 2f;

        /// <summary>
        /// Indexed by EnemyIndex, so entry i is the enemy with index i.
        /// </summary>
        private List<Enemy> _enemies;
        /// <summary>
        /// Indexes allowed to fire; it starts as the last _offsetOfEnemies indexes, the bottom row.
        /// </summary>
        private List<int> _indexesOfShotsAtEnemies;

        [SerializeField]
        private float _initX = -8.2f;

        [SerializeField]
        private float _initY = 4f;

        [SerializeField]
        private float _offsetXY = 1.28f;

        [Header("Settings to Moving Enemy")]
        [Space]
        [SerializeField]
        private float _movingEnemiesAxisX = 2.25f;

        [SerializeField]
        private float _movingEnemiesAxisY = 0.6f;

        [SerializeField]
        private float _movingEnemiesDuration = 1.5f;

        [SerializeField]
        private float _movingEnemiesFrameRate = 0.15f;

        [SerializeField]
        private float _offsetToGameOver = -9.4f;


        private int _destroyedEnemies;
        public int MaxNumberOfEnemies { get => _maxNumberOfEnemies; set => _maxNumberOfEnemies = value; }

        private GameplayManager _gameplayManager;


        protected override void Awake()
        {
            base.Awake();
            _enemies = new();
            _indexesOfShotsAtEnemies = new();

            // The lists must be filled before ShootEnemy starts, since it indexes them before its
            // first wait.
            GenerateEnemies();

            StartCoroutine(nameof(MovingEnemies));
            StartCoroutine(nameof(ShootEnemy));
        }

        private void Start()
        {
            _gameplayManager = GameplayManager.GetInstance();
        }

        private void GenerateEnemies()
        {
            float startX = _initX;
            float startY = _initY;

            // i starts at 1 so that i % _offsetOfEnemies is zero after each full row. With 12 per
            // row and 1.28 spacing, enemy 12 sits at x = -8.2 + 11 × 1.28 = 5.88, and enemy 13
            // starts the next row at -8.2, 1.28 lower.
            for (int i = 1; i <= _maxNumberOfEnemies; i++)
            {
                GameObject enemiesGameObject = Instantiate(_enemyPrefab, _enemiesSpawnContainer);
                enemiesGameObject.transform.position = new Vector3(startX, startY, 0f);

                startX += _offsetXY;

                if (i % _offsetOfEnemies == 0)
                {
                    startY -= _offsetXY;
                    startX = _initX;
                }

                Enemy enemy = enemiesGameObject.GetComponentInChildren<Enemy>();
                enemy.EnemyIndex = i - 1;

                _enemies.Add(enemy);
            }

            // Counts down from the last index; with 36 enemies and 12 per row this adds 35 down to
            // 24.
            int range = 0;
            for (int i = _maxNumberOfEnemies - 1; i >= 0; i--)
            {
                if (_offsetOfEnemies == range) break;

                _indexesOfShotsAtEnemies.Add(i);
                range++;
            }
        }


        private void FinishGameWhenExitRange()
        {
            if (_enemiesSpawnContainer.transform.position.y <= _offsetToGameOver)
            {
                _gameplayManager.GameOver(true);
            }
        }

        private IEnumerator MovingEnemies()
        {
            while (true)
            {
                // Each step starts in the previous step's OnComplete, from the container's
                // position at that moment, and the loss check runs after each downward step.
                _enemiesSpawnContainer.DOMoveX(_enemiesSpawnContainer.transform.position.x + _movingEnemiesAxisX, _movingEnemiesDuration)
                                      .OnComplete(() =>
                                      {
                                          _enemiesSpawnContainer.DOMoveY(_enemiesSpawnContainer.transform.position.y - _movingEnemiesAxisY, _movingEnemiesDuration)
                                                               .OnComplete(() =>
                                                               {
                                                                   FinishGameWhenExitRange();
                                                                   _enemiesSpawnContainer.DOMoveX(_enemiesSpawnContainer.transform.position.x - _movingEnemiesAxisX, _movingEnemiesDuration)
                                                                                        .OnComplete(() =>
                                                                                        {
                                                                                            _enemiesSpawnContainer.DOMoveY(_enemiesSpawnContainer.transform.position.y - _movingEnemiesAxisY, _movingEnemiesDuration)
                                                                                                                 .OnComplete(FinishGameWhenExitRange);
                                                                                        });
                                                               });
                                      });


                // Waits out all four steps, then shortens the step time so the next pass is
                // faster: 1.5, 1.35, 1.2 and so on with the defaults.
                yield return new WaitForSeconds(_movingEnemiesDuration * 4);
                _movingEnemiesDuration -= _movingEnemiesFrameRate;
            }
        }

        private IEnumerator ShootEnemy()
        {
            while (true)
            {
                // The float Random.Range includes both ends, giving 0.5 to 3 seconds with the
                // default maximum of 2.
                float numberOfSecondsWaiting = Random.Range(0.5f, _maxRandomValueWaitingShot+1);

                // The shooter is chosen before the wait and may die meanwhile, which the active
                // check below catches.
                int randomEnemyIndex = _indexesOfShotsAtEnemies[Random.Range(0, _indexesOfShotsAtEnemies.Count)];

                yield return new WaitForSeconds(numberOfSecondsWaiting);

                if (_enemies[randomEnemyIndex].gameObject.activeInHierarchy)
                {
                    _enemies[randomEnemyIndex].Shoot();
                }
            }
        }

        /// <summary>
        /// The dead enemy's firing slot passes to the enemy one row up, index - _offsetOfEnemies,
        /// e.g. 30 hands over to 18. In the top row the slot is dropped, and an index that is not a
        /// shooter leaves the list unchanged.
        /// </summary>
        public void ChangeEnemyShotIndex(int index)
        {
            int topIndex = index - _offsetOfEnemies;

            int currentIndex = _indexesOfShotsAtEnemies.FindIndex(0, _indexesOfShotsAtEnemies.Count, i => i == index);

            if (topIndex < 0)
            {
                if (currentIndex >= 0) _indexesOfShotsAtEnemies.RemoveAt(currentIndex);
                return;
            }

            if(currentIndex >= 0 && currentIndex < _indexesOfShotsAtEnemies.Count)
            {
                _indexesOfShotsAtEnemies[currentIndex] = topIndex;
            }
            
        }

        public void IncrementNumberOfEnemies()
        {
            _destroyedEnemies++;

            // Reaching _maxNumberOfEnemies reported kills ends the game as a win.
            if(_destroyedEnemies == _maxNumberOfEnemies)
            {
                _gameplayManager.GameOver(false);
            }
        }
    }
}
