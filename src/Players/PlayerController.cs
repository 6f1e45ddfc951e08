/*
 * Reads input every frame and moves the ship with physics. Update stores the horizontal axis and
 * fires on a "Fire" press. FixedUpdate applies the stored axis as an impulse, so input is read at
 * frame rate and applied at physics rate.
 */
using Core;
using UnityEngine;

namespace Players
{
    [RequireComponent(typeof(Rigidbody2D))]
    public class PlayerController : ShotObjectPooling
    {
        [Header("Settings to Movement")]
        [Space]
        [SerializeField]
        private float _speedToMove = 1f;

        private Rigidbody2D _shipRigidbody2D;
        private float _horizontal;
        private bool _fire;

        protected override void Awake()
        {
            base.Awake();
            _shipRigidbody2D = GetComponent<Rigidbody2D>();
        }

        private void Update()
        {
            _horizontal = Input.GetAxisRaw("Horizontal") * _speedToMove;
            _fire = Input.GetButtonDown("Fire");

            if (_fire)
            {
                Shoot();

            }
        }

        private void FixedUpdate()
        {
            Moving();
        }

        private void Moving()
        {
            // Scaling by fixedDeltaTime keeps each impulse proportional to the physics step
            // length.
            Vector2 force = new Vector2(_horizontal * Time.fixedDeltaTime, 0);

            _shipRigidbody2D.AddForce(force, ForceMode2D.Impulse);
        }
    }
}
