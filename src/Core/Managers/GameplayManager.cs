/*
 * Singleton that keeps the running score and routes score and life changes to the gameplay UI.
 * Each IncrementScore adds _scoreValue, 10 by default, and redraws the score. GameOver hands the
 * result and score to DataManager before loading scene index 1.
 */
using GameUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utility;

namespace Core.Managers
{
    public class GameplayManager : Singleton<GameplayManager>
    {
        [Header("Settings Score")]
        [Space]
        [SerializeField]
        private int _scoreValue = 10;

        private int _score;
        public int Score => _score;

        private GameplayUIManager _gameplayUIManager;

        private DataManager _dataManager;

        protected override void Awake()
        {
            base.Awake();
        }

        private void Start()
        {
            _gameplayUIManager = GameplayUIManager.GetInstance();
            _dataManager = DataManager.GetInstance();
        }

        public void GameOver(bool isLose)
        {
            _dataManager.GameOver(isLose, _score);

            SceneManager.LoadScene(1);
        }

        public void IncrementScore()
        {
            _score += _scoreValue;

            _gameplayUIManager.ShowScore(_score);
        }

        public void ShowLife(int hearts)
        {
            _gameplayUIManager.ShowLife(hearts);
        }
    }
}
