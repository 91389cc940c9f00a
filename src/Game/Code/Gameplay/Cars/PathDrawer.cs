/*
 * Editor-time preview that draws a spline from this object through its control points whenever
 * inspector values change, reusing one Vectrosity line across validations.
 */
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

namespace Game.Code.Gameplay.Cars
{
    [ExecuteInEditMode]
    public class PathDrawer : MonoBehaviour
    {
        private const int PATH_DENSITY = 250;
        [SerializeField] private List<Transform> controlPoints = null;
        private VectorLine line;

        private void OnValidate()
        {
            // The path starts at this object's own position, then follows controlPoints in list
            // order.
            List<Vector3> path = GetPath(controlPoints);
            if (line == null)
            {
                // The capacity is PATH_DENSITY + 1 because 250 spline segments need 251 points.
                line = new VectorLine("Spline", 
                    new List<Vector3>(PATH_DENSITY + 1), 5.0f, LineType.Continuous);
            }
            line.MakeSpline(path.ToArray(), PATH_DENSITY, false);
            line.Draw3D();
        }

        private List<Vector3> GetPath(List<Transform> pathTransforms)
        {
            List<Vector3> path = new List<Vector3>();
            path.Add(transform.position);
            foreach (Transform pathTransform in pathTransforms)
            {
                path.Add(pathTransform.position);
            }
            return path;
        }
    }
}
