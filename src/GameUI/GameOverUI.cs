/*
 * Result screen: on Start it wires the restart and quit buttons and writes the result and score
 * kept by DataManager, e.g. "YOU LOSE" and "YOUR SCORE: 120". Restart loads scene 0
 * asynchronously, logging progress each frame until done; quit exits the application.
 */
using Core;
using Core.Managers;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Utility;

namespace GameUI
{
    public class GameOverUI : MonoBehaviour
    {
        [SerializeField]
        private Button _restart;

        [SerializeField]
        private Button _quit;

        [SerializeField]
        private TextMeshProUGUI _resultGame;

        [SerializeField]
        private string _resultGameHeader = "YOU";

        [SerializeField]
        private TextMeshProUGUI _score;

        [SerializeField]
        private string _scoreHeader = "YOUR SCORE";
        
        private void Start()
        {
            Initialization();
            ShowSummaryData();
        }

        private void Initialization()
        {
            _restart.onClick.AddListener(() =>
            {
                // The coroutine runs on this component, so the load proceeds frame by frame while
                // the listener returns at once.
                StartCoroutine(LoadSceneAsyncButton());
            });

            _quit.onClick.AddListener(() =>
            {
                Application.Quit();
            });
        }

        private IEnumerator LoadSceneAsyncButton()
        {
            AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(0);

            while (!asyncOperation.isDone)
            {
                Debug.Log($"Loading... {asyncOperation.progress}");
                yield return null;
            }
        }

        private void ShowSummaryData()
        {
            // Needs a DataManager instance when this screen starts, and shows whatever its last
            // GameOver call stored.
            GameplayData gameplayData = DataManager.GetInstance().GameplayData;
            _resultGame.text = $"{_resultGameHeader} {gameplayData.ResultGame}";
            _score.text = $"{_scoreHeader}: {gameplayData.Score}";
        }

    }
}
