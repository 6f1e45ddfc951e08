/*
 * Plain holder for the final score and the result text shown after a game ends.
 */
using UnityEngine;

namespace Core
{
    public class GameplayData
    {
        private int _score;

        public int Score { get => _score; set => _score = value; }
        
        private string _resultGame;

        public string ResultGame { get => _resultGame; set => _resultGame = value; }
    
    }
}
