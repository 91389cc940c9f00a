/*
 * Serialized curve settings: an end point, a stiffness, and start and end angles.
 */
using System;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Data.Segments
{
    [Serializable]
    public class CurveData
    {
        public Vector3 End;
        public float Stiffness;
        public float StartAngle;
        public float EndAngle;
    }
}
