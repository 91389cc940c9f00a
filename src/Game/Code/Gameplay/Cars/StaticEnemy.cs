/*
 * Obstacle enemy that reacts to a hit IsCriticalHit accepts. It stops its movement coroutine,
 * hides its shadow, frees its rigidbody constraints and is replaced by a pooled obstacle
 * explosion.
 */
using Game.Code.Core;
using Game.Code.Pool;
using Game.Code.Sound;
using Game.Code.Utilities;
using UnityEngine;

namespace Game.Code.Gameplay.Cars
{
    public class StaticEnemy : Enemy
    {
        protected override void OnCollisionEnter(Collision other)
        { 
            base.OnCollisionEnter(other);

            if (IsCriticalHit(other.gameObject.layer))
            {
                StopCoroutine(moveCoroutine);
                shadow.gameObject.SetActive(false);
                rbody.constraints = RigidbodyConstraints.None;
                DestroyObstacle();
            }
        }

        private void DestroyObstacle()
        {
            SoundController.Instance.PlaySound(SoundType.ObstacleExplosion);
            // The explosion is placed at the obstacle's position before Despawn runs.
            Transform explosion = ObjectPool.Instance.Spawn<Transform>(
                GameplayCore.Particles.ObstacleExplosion.gameObject);
            explosion.transform.position = transform.position;
            Despawn();
        }
    }
}
