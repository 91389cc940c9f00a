/*
 * Turns the offset from pos1 to pos2 into signed degrees from the +z axis, dividing the z offset
 * by the full 3D distance.
 */
using UnityEngine;

namespace ChooChoo {
    public class AngleHelper {
        public static float DegreeBetween (Vector3 pos1, Vector3 pos2) {
            float directionChange = (pos2.x < pos1.x) ? 1 : -1;

            float opposite = pos2.z - pos1.z;
            float hypotenuse = Vector3.Distance(pos1, pos2);
            // Coincident points return 0 rather than dividing by zero.
            if (hypotenuse == 0) {
                return 0;
            }
            var sine = opposite / hypotenuse;
            float angleInRadians = Mathf.Asin(sine);
            var angle = Mathf.Rad2Deg * angleInRadians;

            // For example, one unit along -x gives 90, along +x gives -90, and straight along +z
            // gives 0.
            return (90 - angle) * directionChange;
        }
    }
}
