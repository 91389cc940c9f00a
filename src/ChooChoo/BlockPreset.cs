/*
 * Serializable data for one environment block: its prefab, flags for the second and third spawn
 * rows, the second-row objects and a ground temperature.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChooChoo
{
    [Serializable]
    public class BlockPreset
    {
        public GameObject EnvironmentBlock;

        public bool SecondSpawnRow;

        public bool ThirdSpawnRow;

        public List<GameObject> SecondRowObjects;

        public GroundTemperature Temperature;
    }
}
