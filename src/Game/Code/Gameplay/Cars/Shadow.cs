/*
 * Moves a shadow to follow the target passed to SetTarget on each LateUpdate, in edit mode as
 * well.
 */
using UnityEngine;

namespace Game.Code.Gameplay.Cars
{
    [ExecuteInEditMode]
    public class Shadow : MonoBehaviour
    { 
        [SerializeField] private Vector3 offset;

        private Transform target;
        
        public void SetTarget(Transform target)
        {
            this.target = target;
        }
        
        private void LateUpdate()
        {
            if (target != null)
            {
                transform.position = target.position + GetOffsetByScale();
                transform.rotation = Quaternion.Euler(target.rotation.eulerAngles + new Vector3(90,0,0));
            }
        }

        private Vector3 GetOffsetByScale()
        {
            // Vector3.Lerp clamps its factor to 0..1, so a target x scale of 0.5 gives half the
            // offset and any scale of 1 or more gives the full offset.
            return Vector3.Lerp(Vector3.zero, offset, target.localScale.x);
        }
    }
}
