/*
 * Spawns like Spawnable, then moves sideways by a random offset within ±1.4625 units (0.75 ×
 * ±1.95).
 */
using UnityEngine;

namespace Game.Code.Gameplay.Props
{
    public class DynamicSpawnables : Spawnable
    {
        public override void Spawn(Vector3 position)
        {
            base.Spawn(position);
            var side = 0.75f * Random.Range(-1.95f, 1.95f);
            transform.position = position + Vector3.right * side;
        }
    }
}
