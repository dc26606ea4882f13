/*
 * Moves its GameObject along the sampled path of a SplinePathContainer as a Unity coroutine,
 * setting position and either camera or spline rotation from Evaluate every frame. MoveWithSpeed
 * turns a speed into a duration and runs MoveForTime nested inside itself, StopMoving pauses the
 * loop between frames, and IsMoving is true while a move is running.
 */
using System.Collections;
using UnityEngine;

namespace SplinePathLibrary
{
    public class SplineMotionBehaviour : MonoBehaviour
    {
        public bool StopMoving { get; set; }
        public bool IsMoving { get; private set; }

        public SplinePathContainer PathContainer { get; set; }

        public IEnumerator MoveForTime(float time, bool useCameraRotation)
        {
            if (time <= 0f || PathContainer == null || PathContainer.Path.Count == 0)
            {
                yield break;
            }

            IsMoving = true;

            var selfTransform = transform;
            float interpolation = 0f;
            float speedMod = 1f;
            while (interpolation < 1f)
            {
                // Each frame's advance is scaled by the SpeedModifier of the previously evaluated
                // sample, so at modifier 2 the path is covered twice as fast as at 1.
                interpolation += Time.deltaTime * speedMod / time;
                var newPoint = PathContainer.Evaluate(interpolation);
                selfTransform.position = newPoint.Position;
                selfTransform.rotation = useCameraRotation ? newPoint.CameraRotation :
                    newPoint.SplineRotation;

                speedMod = newPoint.SpeedModifier;

                yield return null;

                // The pause starts only after a frame has already been written, and the loop
                // resumes once StopMoving is false again.
                if (StopMoving)
                {
                    yield return new WaitWhile(() => StopMoving);
                }
            }

            var lastPoint = PathContainer.Evaluate(1f);
            selfTransform.position = lastPoint.Position;
            selfTransform.rotation = useCameraRotation ? lastPoint.CameraRotation : lastPoint.SplineRotation;

            IsMoving = false;
        }

        public IEnumerator MoveWithSpeed(float speed, bool useCameraRotation)
        {
            if (PathContainer == null)
            {
                yield break;
            }

            float length = PathContainer.Length;
            if (length == 0f || speed <= 0f)
            {
                yield break;
            }

            // The duration is length over speed: length 10 at speed 2 gives 5 seconds before speed
            // modifiers.
            yield return MoveForTime(length / speed, useCameraRotation);
        }
    }
}
