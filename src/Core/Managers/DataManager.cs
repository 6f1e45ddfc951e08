/*
 * Singleton that keeps one GameplayData and fills it when a game ends. GameOver stores the lose or
 * win header as the result text, plus the final score, for the result screen to read.
 */
using UnityEngine;
using Utility;

namespace Core.Managers
{
    public class DataManager : Singleton<DataManager>
    {
        [SerializeField]
        private string _loseHeader = "LOSE";
        
        [SerializeField]
        private string _winHeader = "WIN";

        private GameplayData _gameplayData;

        public GameplayData GameplayData { get => _gameplayData; set => _gameplayData = value; }

        protected override void Awake()
        {
            base.Awake();
            _gameplayData = new GameplayData();
        }

        public void GameOver(bool isLose, int score)
        {
            if (isLose)
            {
                _gameplayData.ResultGame = _loseHeader;
            }
            else
            {
                _gameplayData.ResultGame = _winHeader;
            }

            _gameplayData.Score = score;
        }
    }
}
