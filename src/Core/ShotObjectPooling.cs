/*
 * Fixed pool of bullets used by both player and enemy shooters. Awake creates _maxNumberOfBullets
 * inactive bullets at the start point. Shoot walks the pool round-robin, reactivating the next
 * bullet at the start point and pushing it along the bullet's own up axis.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Core
{
    public class ShotObjectPooling : MonoBehaviour
    {
        [Header("Settings to Bullet")]
        [Space]
        [SerializeField]
        protected Rigidbody2D _bulletPrefab;

        [SerializeField]
        protected Transform _bulletsStartPosition;

        [SerializeField]
        protected Transform _bulletsSpawnContainer;

        [SerializeField]
        protected int _maxNumberOfBullets = 2;

        [SerializeField]
        protected float _speedToMoveBullet = 10f;

        protected List<Rigidbody2D> _bulletsPooling = new();

        protected int _currentShotIndex = 0;

        protected virtual void Awake()
        {
            for (int i = 0; i < _maxNumberOfBullets; i++)
            {
                Rigidbody2D bullet = Instantiate(_bulletPrefab, _bulletsSpawnContainer);

                bullet.transform.position = _bulletsStartPosition.position;

                bullet.gameObject.SetActive(false);

                _bulletsPooling.Add(bullet);
            }
        }

        public virtual void Shoot()
        {
            if (_currentShotIndex >= _bulletsPooling.Count)
            {
                _currentShotIndex = 0;
            }

            Rigidbody2D bullet = _bulletsPooling[_currentShotIndex];

            // If the next bullet is still in flight, the shot is dropped and the index stays. So
            // at most _maxNumberOfBullets bullets are out at once: with 2, a third press does
            // nothing until the first bullet is disabled.
            if (!bullet.gameObject.activeInHierarchy)
            {
                bullet.transform.position = _bulletsStartPosition.position;
                bullet.gameObject.SetActive(true);
                bullet.AddRelativeForce(Vector2.up * _speedToMoveBullet);

                _currentShotIndex++;
            }
        }
    }
}
