/*
 * Tutorial enemy that, after the base collision handling, is killed by any contact with an object
 * on the Cursor layer.
 */
using UnityEngine;
using Game.Code.Core;
using Game.Code.Utilities;

namespace Game.Code.Gameplay.Cars
{
    public class TutorialEnemy : Enemy
    {
        protected override void OnCollisionEnter(Collision other)
        {
            base.OnCollisionEnter(other);

            if (other.gameObject.layer == LayerConverter.GetLayerId(LayerType.Cursor))
            {
                KillEnemy();
            }
        }
        
    }
}
