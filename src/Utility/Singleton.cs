/*
 * Keeps the first instance of T that wakes and destroys the whole GameObject of any later one.
 * GetInstance returns null until that first Awake runs.
 */
using UnityEngine;

namespace Utility
{
    public class Singleton<T> : MonoBehaviour where T: Component
    {
        private static T _instance;
        public static T GetInstance() => _instance;
        protected virtual void Awake()
        {
            if (_instance == null)
            {
                _instance = this as T;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
