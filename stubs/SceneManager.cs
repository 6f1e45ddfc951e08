// Stand-in for UnityEngine.SceneManagement.SceneManager: the host registers a builder a build
// index, and a load replaces every object of the scene at the end of the frame, as
// shared/DESIGN.md describes. It is not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly List<GameObject> Objects = new();
        internal static readonly Dictionary<int, Action> Builders = new();

        private static int? _pendingIndex;
        private static AsyncOperation _operation;

        public static void LoadScene(int sceneBuildIndex) => _pendingIndex = sceneBuildIndex;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex);
            return _operation = new AsyncOperation();
        }

        /// <summary>
        /// Destroys every object of the scene (OnDisable; coroutines and tweens stop), then builds
        /// the new one.
        /// </summary>
        internal static void LoadPending()
        {
            if (_pendingIndex is not int index)
            {
                return;
            }

            _pendingIndex = null;
            foreach (GameObject gameObject in Objects.ToArray())
            {
                if (!gameObject._destroyed)
                {
                    gameObject.DestroyNow();
                }
            }

            Builders[index]();

            if (_operation != null)
            {
                _operation.isDone = true;
                _operation = null;
            }
        }
    }
}
