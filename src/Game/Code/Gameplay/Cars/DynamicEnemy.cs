/*
 * Enemy variant that reacts to hard hits from the cursor, the player or another enemy. It stops
 * the scripted movement, hides the shadow, releases the rigidbody's rotation lock, then either
 * explodes the car or knocks it aside. The car explodes only if it hasn't passed the player and a
 * random roll against ExplosionChance succeeds; an explosion caused by the cursor also pays the
 * cash bonus.
 */
using Game.Code.Core;
using Game.Code.Gameplay.Player;
using Game.Code.Pool;
using Game.Code.Sound;
using Game.Code.Utilities;
using UnityEngine;

namespace Game.Code.Gameplay.Cars
{
    public class DynamicEnemy : Enemy
    {
        protected override void OnCollisionEnter(Collision other)
        {
            base.OnCollisionEnter(other);

            // The base call has already handled powerup hits; the powerup layer isn't one of the
            // critical layers, so the two branches never both run.
            if (IsCriticalHit(other.gameObject.layer))
            {
                StopCoroutine(moveCoroutine);
                shadow.gameObject.SetActive(false);
                rbody.constraints = RigidbodyConstraints.None;

                if (IsCarPassed() == false && Mathematics.IsInPercentRange(GameplayCore.Instance.GameConfig.ExplosionChance))
                {
                    ExplodeCar(other.contacts[0].point);
                    if (other.gameObject.layer == LayerConverter.GetLayerId(LayerType.Cursor))
                    {
                        PayCash();
                    }
                }
                else
                {
                    StopCar(other.contacts[0].point);
                }
            }
        }

        /// <summary>
        /// The car counts as passed when the player is at Bottom and the car's z is lower, or at
        /// Top and the car's z is higher.
        /// </summary>
        private bool IsCarPassed()
        {
            var playerCar = PlayerController.Instance.Car;
            return IsEnemyBehindPlayer(playerCar) || IsEnemyBeforePlayer(playerCar);
        }

        private bool IsEnemyBeforePlayer(PlayerCar playerCar)
        {
            return playerCar.CurrentPosition == Road.PositionType.Top && transform.position.z > playerCar.transform.position.z;
        }

        private bool IsEnemyBehindPlayer(PlayerCar playerCar)
        {
            return playerCar.CurrentPosition == Road.PositionType.Bottom && transform.position.z < playerCar.transform.position.z;
        }

        private void StopCar(Vector3 hitPosition)
        {
            SoundController.Instance.PlaySound(SoundType.BasicHit);
            var effect = ObjectPool.Instance.Spawn<Transform>(GameplayCore.Particles.BasicHit.gameObject);
            // The effect sits at ground height (y 0) below the contact point.
            effect.transform.position = new Vector3(hitPosition.x, 0f, hitPosition.z);

            // Scaling the force by mass keeps the push comparable across car weights; the radius
            // is 2.
            rbody.AddExplosionForce(rbody.mass * 250f, hitPosition, 2f);
        }

        private void ExplodeCar(Vector3 hitPosition)
        {
            SoundController.Instance.PlaySound(SoundType.CarExplosion);
            var effect = ObjectPool.Instance.Spawn<Transform>(GameplayCore.Particles.CarExplosion.gameObject);
            effect.transform.position = new Vector3(hitPosition.x, 0f, hitPosition.z);

            // Fixed force with radius 5, so lighter cars are thrown further than heavy ones.
            rbody.AddExplosionForce(1500f, hitPosition, 5f);
        }
    }
}
