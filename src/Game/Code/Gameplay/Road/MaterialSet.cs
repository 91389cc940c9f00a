/*
 * Serializable pair of solid and transparent versions of one material.
 */
using System;
using UnityEngine;

namespace Game.Code.Gameplay.Road
{
    [Serializable]
    public class MaterialSet
    {
        public Material solidMaterial;
        public Material alphaMaterial;
    }
}
