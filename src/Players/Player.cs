/*
 * The player's ship, adding health and collision rules to PlayerController. Each bullet that
 * touches it costs one heart and is disabled, and touching an enemy ends the game at once.
 */
using Core.Managers;
using UnityEngine;
using Utility;

namespace Players
{
    public class Player : PlayerController, IHealthable
    {
        [Header("Settings to lives")]
        [SerializeField]
        private int _hearts = 3;
        
        private int _life = 1;
        private GameplayManager _gameplayManager;

        public int Hearts { get => _hearts; set => _hearts = value; }
        public int Life => _life;

        protected override void Awake()
        {
            base.Awake();
        }

        private void Start()
        {
            _gameplayManager = GameplayManager.GetInstance();
        }

        public void TakeLives(int life)
        {
            // Once hearts reach zero, further hits are ignored, so GameOver is not raised again by
            // later bullets.
            if(_hearts == 0)
            {
                return;
            }

            _hearts -= life;

            _gameplayManager.ShowLife(_hearts);

            // Each hit removes Life, which is 1, so with 3 hearts the third hit brings this to
            // zero and ends the game.
            if (_hearts == 0)
            {
                _gameplayManager.GameOver(true);
            }
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            GameObject gameObject = collision.gameObject;
            if (gameObject.CompareTag(TagsUtility.Bullet))
            {
                TakeLives(_life);
                gameObject.SetActive(false);
            }

            if(gameObject.CompareTag(TagsUtility.Enemy))
            {
                _gameplayManager.GameOver(true);
            }
        }
    }
}
