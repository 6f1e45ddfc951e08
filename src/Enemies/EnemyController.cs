/*
 * Enemy shooter carrying the grid index that SpawnEnemyManager assigns at spawn.
 */
using Core;
using UnityEngine;

namespace Enemies
{
    public class EnemyController : ShotObjectPooling
    {
        private int _enemyIndex;
        public int EnemyIndex { get => _enemyIndex; set => _enemyIndex = value; }

        protected override void Awake()
        {
            base.Awake();

            // Reparents the bullet container to its great-grandparent, so that transform must
            // exist when Awake runs.
            _bulletsSpawnContainer.SetParent(_bulletsSpawnContainer.parent.parent.parent);
        }

        public override void Shoot()
        {
            base.Shoot();
        }
    }
}
