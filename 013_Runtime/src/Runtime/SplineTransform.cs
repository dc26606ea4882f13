/*
 * Holds one sampled spline pose: position, spline and camera orientation, and a speed multiplier.
 * Lerp blends two poses field by field.
 */
using UnityEngine;
using static UnityEngine.Mathf;
using static UnityEngine.Vector3;
using static UnityEngine.Quaternion;

namespace SplinePathLibrary
{
    public struct SplineTransform
    {
        public Vector3 Position { get; set; }
        public Quaternion SplineRotation { get; set; }
        public Quaternion CameraRotation { get; set; }

        public float SpeedModifier { get; set; }

        public SplineTransform(Vector3 position, Quaternion splineRotation, Quaternion cameraRotation,
            float speedModifier)
        {
            Position = position;
            SplineRotation = splineRotation;
            CameraRotation = cameraRotation;
            SpeedModifier = speedModifier;
        }

        /// <summary>
        /// Unity's Lerp methods clamp t to [0, 1], so t outside that range returns a or b.
        /// Quaternion.Lerp gives a normalized result. With t = 0.5 and speed modifiers 1 and 3,
        /// SpeedModifier comes out as 2.
        /// </summary>
        internal static SplineTransform Lerp(SplineTransform a, SplineTransform b, float t)
        {
            return new SplineTransform()
            {
                Position = Vector3.Lerp(a.Position, b.Position, t),
                SplineRotation = Quaternion.Lerp(a.SplineRotation, b.SplineRotation, t),
                CameraRotation = Quaternion.Lerp(a.CameraRotation, b.CameraRotation, t),
                SpeedModifier = Mathf.Lerp(a.SpeedModifier, b.SpeedModifier, t)
            };
        }
    }
}
