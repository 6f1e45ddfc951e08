/*
 * Singleton that formats the gameplay HUD: ShowLife and ShowScore each rewrite one label as
 * header, colon and value, e.g. "LIVES LEFT: 2" or "SCORE: 30".
 */
using TMPro;
using UnityEngine;
using Utility;

namespace GameUI
{
    public class GameplayUIManager : Singleton<GameplayUIManager>
    {
        [SerializeField]
        private TextMeshProUGUI _lifeText;

        [SerializeField]
        private string _lifeHeader = "LIVES LEFT";

        [SerializeField]
        private TextMeshProUGUI _scoreText;

        [SerializeField]
        private string _scoreHeader = "SCORE";


        protected override void Awake()
        {
            base.Awake();
        }

        public void ShowLife(int hearts)
        {
            _lifeText.text = $"{_lifeHeader}: {hearts}";
        }

        public void ShowScore(int score)
        {
            _scoreText.text = $"{_scoreHeader}: {score}";
        }
    
    }
}
