/*
 * Coroutine-based easing that moves one transform onto another's pose. InterpolateForTime drives a
 * callback with a progress value that rises from 0 to 1 over a duration, and MoveTransformSmooth
 * feeds that progress through the sinusoidal curve to blend position and rotation.
 */
using System;
using System.Collections;
using UnityEngine;

namespace SupportLibrary
{
    /// <summary>
    /// Класс метода интерполяции, используемой при анимации.
    /// </summary>
     public static class InterpolationUtils
    {
     
        public static IEnumerator MoveTransformSmooth(Transform whereToMove, Transform whatToMove, float time = 1)
        {
            Vector3 posA = whatToMove.position;
            Vector3 posB = whereToMove.position;

            Quaternion rotA = whatToMove.rotation;
            Quaternion rotB = whereToMove.rotation;

            yield return InterpolateForTime(t =>
            {
                // While the target reports a change, its current pose becomes the new end point,
                // so a moving target is followed.
                if (whereToMove.hasChanged)
                {
                    posB = whereToMove.position;
                    rotB = whereToMove.rotation;
                }

                whatToMove.position = Vector3.Lerp(posA, posB, SinusoidalInterpolation(t));
                whatToMove.rotation = Quaternion.Lerp(rotA, rotB, SinusoidalInterpolation(t));
            }, time);
            
            // Snapping to the end pose makes the final pose exact after the last blended frame.
            whatToMove.position = posB;
            whatToMove.rotation = rotB;
        }
        
        /// <summary>
        /// Синусоидальная интерполяция.
        /// </summary>
        /// <param name="t">Параметр интерполяции [0,1].</param>
        /// <returns>Параметр после применения интерполяции.</returns>
        public static float SinusoidalInterpolation(float t)
        {
            // Ease in and out: t = 0 gives 0, t = 0.5 gives 0.5, t = 1 gives 1; input outside
            // [0,1] is clamped.
            return 0.5f * (1 - Mathf.Sin(Mathf.PI * (0.5f - Mathf.Clamp01(t))));
        }
        
        public static float ExponentialInterpolation(float t)
        {
            // Exponential ease in: t = 1 gives 1 and t = 0.5 gives 2^-5 = 0.03125.
            return t == 0 ? 0f : Mathf.Pow(2f, (10f * t) - 10f);
        }
        
        public static IEnumerator InterpolateForTime(Action<float> functor, float time)
        {
            var value = 0f;
            while (value < 1f && time > 0)
            {
                // Each frame adds deltaTime / time, so time = 2 at 60 frames per second takes
                // about 120 frames; a time of zero or less skips the loop and only the final call
                // runs.
                value = Mathf.Clamp01(value + (Time.deltaTime / time));
                functor(value);
                yield return null;
            }
            functor(1f);
            yield return null;
        }
    }
}
