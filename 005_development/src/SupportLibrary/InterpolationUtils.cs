/*
 * Coroutine helpers for timed interpolation: InterpolateForTime feeds a callback progress from 0
 * to 1 across frames, and MoveTransformSmooth uses it with the sinusoidal curve to move and rotate
 * one transform toward another's pose.
 */
using System;
using System.Collections;
using UnityEngine;

namespace SupportLibrary
{
    public static class InterpolationUtils
    {
        public static IEnumerator MoveTransformSmooth(Transform whereToMove, Transform whatToMove, float time = 1f)
        {
            var posA = whatToMove.position;
            var posB = whereToMove.position;
            var rotA = whatToMove.rotation;
            var rotB = whereToMove.rotation;

            yield return InterpolateForTime((t) =>
            {
                // This code never resets hasChanged, so once it is set the target pose is re-read
                // every frame.
                if (whereToMove.hasChanged)
                {
                    posB = whereToMove.position;
                    rotB = whereToMove.rotation;
                }
                
                whatToMove.position = Vector3.Lerp(posA, posB, SinusoidalInterpolation(t));
                whatToMove.rotation = Quaternion.Lerp(rotA, rotB, SinusoidalInterpolation(t));
            }, time);
            
            whatToMove.position = posB;
            whatToMove.rotation = rotB;
        }
        
        public static float SinusoidalInterpolation(float t)
        {
            // Eases in and out: t=0 gives 0.5*(1-sin(π/2))=0, t=0.5 gives 0.5, t=1 gives
            // 0.5*(1-sin(-π/2))=1; input is clamped to 0..1.
            return 0.5f * (1f - Mathf.Sin(Mathf.PI * (0.5f - Mathf.Clamp01(t))));
        }
        
        public static float ExponentialInterpolation(float t)
        {
            // t=1 gives 2^0=1 and t=0.5 gives 2^-5≈0.031; zero is special-cased because the
            // formula alone would give 2^-10.
            return t == 0 ? 0 : Mathf.Pow(2, 10 * t - 10);
        }

        public static IEnumerator InterpolateForTime(Action<float> functor, float time)
        {
            var i = 0f;
        
            // Each frame adds deltaTime/time, so time 2 at 0.02 s frames takes 100 steps; a time
            // of zero or less skips the loop and the callback gets only 1.
            while (i < 1f && time > 0)
            {
                i = Mathf.Clamp01(i + Time.deltaTime / time);
            
                functor(i);
                yield return null;
            }
            
            functor(1f);

            yield return null;
        }
    }
}
