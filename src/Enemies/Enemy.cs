/*
 * Enemy with a heart count that TakeLives lowers by the given amount; Bullet passes Life, which is
 * 1, so an enemy with the default 2 hearts falls on the second hit.
 */
using UnityEngine;

namespace Enemies
{
    public class Enemy : EnemyController, IHealthable
    {
        [Header("Settings to lives")]
        [SerializeField]
        private int _hearts = 2;
        
        private int _life = 1;

        public int Hearts { get => _hearts; set => _hearts = value; }
        public int Life => _life;

        protected override void Awake()
        {
            base.Awake();
        }

        public override void Shoot()
        {
            base.Shoot();
        }

        public void TakeLives(int life)
        {
            _hearts -= life;
        }
    }
}
