/*
 * Wraps the object horizontally: once x passes ±_visibilityPlayer it moves to the opposite side,
 * pulled in by _offset so it lands just inside the bound, e.g. 9.35 becomes -9.33.
 */
using UnityEngine;

namespace Core
{
    public class InfiniteScreen : MonoBehaviour
    {
        [SerializeField]
        private float _visibilityPlayer = 9.3f;

        private float _offset = 0.02f;

        private void Update()
        {
            if(transform.position.x > _visibilityPlayer)
            {
                transform.position = new Vector3(-Mathf.Abs(transform.position.x) + _offset, transform.position.y, transform.position.z);
            }else if(transform.position.x < -_visibilityPlayer)
            {
                transform.position = new Vector3(Mathf.Abs(transform.position.x) - _offset, transform.position.y, transform.position.z);
            }            
        }
    
    }
}
