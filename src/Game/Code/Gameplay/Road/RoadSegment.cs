/*
 * A marker component that identifies a pooled road segment object.
 */
using UnityEngine;

namespace Game.Code.Gameplay.Road
{
    public class RoadSegment : MonoBehaviour
    {
    }
}
