/*
 * A 2D collider that Init switches off and Activate switches on. Activate acts only while the
 * collider is off, and it also moves the object 0.75 along world z, so a second call neither
 * enables nor moves it again.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Activables
{
    [RequireComponent(typeof(Collider2D))]
    public class ActivableCollider : MonoBehaviour, IActivable
    {
        private Collider2D target;

        private void Awake()
        {
            target = GetComponent<Collider2D>();
        }

        public void Init()
        {
            target.enabled = false;
        }

        public void Activate()
        {
            if (!target.enabled)
            {
                target.enabled = true;
                target.transform.position += Vector3.forward * 0.75f;
            }
        }
    }
}
