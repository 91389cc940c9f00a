/*
 * A ScriptableObject asset, made from the Choo Choo/Environment Preset menu. It lists a run of
 * environment block prefabs, along with spawn-row flags and second-row objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChooChoo
{
    [CreateAssetMenu(menuName = "Choo Choo/Environment Preset")]
    public class EnvironmentPreset : ScriptableObject
    {
        public List<GameObject> EnvironmentBlocks;

        public bool SecondSpawnRow;

        public bool ThirdSpawnRow;

        public List<GameObject> SecondRowObjects;
    }
}
