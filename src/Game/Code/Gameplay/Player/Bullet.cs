/*
 * Pooled projectile that flies along its local up axis. When it collides or leaves the view, it
 * leaves a hit effect and returns itself to the pool.
 */
using Game.Code.Pool;
using Game.Code.Sound;
using Game.Code.Utilities;
using UnityEngine;


namespace Game.Code.Gameplay.Player
{
    public class Bullet : MonoBehaviour, IPoolObject
    {
        [SerializeField] private float bulletSpeed;
        [SerializeField] private GameObject bulletHit;
        
        private bool isActive;
        
        private void Update()
        {
            // The bullet's own speed is added on top of the player's speed.
            transform.Translate(Vector3.up 
                                * (PlayerController.Instance.Speed + bulletSpeed)
                                * Time.deltaTime);
        }

        private void OnCollisionEnter(Collision other)
        {
            Despawn();
            
            if (other.gameObject.layer != LayerConverter.GetLayerId(LayerType.Enemy))
            { 
                // The explosion sound plays only for hits on layers other than Enemy.
                SoundController.Instance.PlaySound(SoundType.CarExplosion);
            }
        }

        private void OnBecameInvisible()
        {
            Despawn();
        }

        private void Despawn()
        {
            // isActive stops a second call, such as a collision followed by going off screen, from
            // spawning another hit effect or despawning twice. Refresh re-arms it.
            if (isActive)
            {
                GameObject particle = ObjectPool.Instance.Spawn<GameObject>(bulletHit);
                particle.transform.position = transform.position;
                isActive = false;
                ObjectPool.Instance.Despawn(gameObject);
            }
        }

        public void Refresh()
        {
            isActive = true;
        }
    }
}
