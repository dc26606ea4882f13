/*
 * Turns a list of control points into dense SplineTransform samples and reads positions and
 * rotations along them by a value from 0 to 1. BuildByPoints has CreatePath walk the control
 * polyline with a TransformListTraversable, adding a sample about every Step units while heading
 * toward a look-ahead point TrackingOffset further along. SetRotationsAndSpeed then splits the
 * samples into one run per later control point and fills in swing, speed modifier and camera
 * rotation. For loops, both ends are trimmed near the second control point and repeatedly smoothed
 * to blend the seam. Evaluate and Length only read the finished Path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Debug = System.Diagnostics.Debug;
using static UnityEngine.Mathf;
using static UnityEngine.Vector3;
using static UnityEngine.Quaternion;

namespace SplinePathLibrary
{
    public class SplinePathContainer : MonoBehaviour
    {
        /// <summary>
        /// BuildByPoints replaces this with a new list, except with fewer than two points, where
        /// the existing list is cleared in place.
        /// </summary>
        public List<SplineTransform> Path { get; private set; } = new List<SplineTransform>();

        /// <summary>
        /// How far the look-ahead point runs ahead of each new sample in CreatePath, and the
        /// straight-line distance below which the sample step shrinks.
        /// </summary>
        public float TrackingOffset { get; set; } = 3.5f;

        /// <summary>
        /// Number of SmoothTails passes applied to a looped path.
        /// </summary>
        private const int TailSmoothFactor = 30;
        /// <summary>
        /// How many samples from each end SmoothTails blends, and the index where the smoothed run
        /// meets the untouched samples.
        /// </summary>
        private const int TailSmoothPoint = 20;
        /// <summary>
        /// Distance advanced per sample in CreatePath, also used as the tolerance for reaching the
        /// last control point.
        /// </summary>
        private const float Step = 0.05f;

        public float Length
        {
            get
            {
                float len = 0f;
                // Sums straight distances between consecutive samples, so it is 0 for zero or one
                // sample and is recomputed on every read.
                for (int i = 1; i < Path.Count; i++)
                {
                    len += (Path[i - 1].Position - Path[i].Position).magnitude;
                }

                return len;
            }
        }

        /// <summary>
        /// Evaluates the path based on the value of an input. 
        /// Using 0 corresponds to returning the first point on the path, while using 1 corresponds 
        /// to returning the last point on the path. Any values outside the range [0, 1] are 
        /// clamped to these bounds.
        /// </summary>
        public SplineTransform Evaluate(float value)
        {
            value = Clamp01(value);
            // Maps the value onto sample indices, not distance: with 5 samples, 0.6 gives 2.4, so
            // samples 2 and 3 are blended at 0.4. A non-empty Path is required.
            float relCoord = (Path.Count - 1) * value;
            int first = (int)Floor(relCoord);
            int second = first + 1;
            // Happens only at value 1 or on a one-sample path, where the last sample is returned
            // unblended.
            if (second > Path.Count - 1)
            {
                return Path[first];
            }

            return SplineTransform.Lerp(Path[first], Path[second], relCoord - first);
        }

        /// <summary>
        /// Builds the path based on path points.
        /// </summary>
        public void BuildByPoints(List<SplinePathPointSharedBehaviour> points, bool loop)
        {
            // With fewer than two control points there is no segment to walk, so the path is
            // emptied.
            if (points.Count < 2)
            {
                Path.Clear();
                return;
            }

            Path = CreatePath(points);
            SetRotationsAndSpeed(Path, points);
            // Open paths and loops of only two points keep the raw samples without trimming or
            // seam smoothing.
            if (!loop || points.Count < 3)
            {
                return;
            }

            // trim the front of the track so the beginning and end connect seamlessly
            var splinePoint = points[1].TargetPosition;
            var dist = (Path[0].Position - splinePoint).magnitude;
            // Walks forward while the distance to the second control point keeps shrinking. At the
            // first sample where it grows, the samples before it are dropped, along with the final
            // sample.
            for (int i = 0; i < Path.Count; i++)
            {
                float d = (Path[i].Position - splinePoint).magnitude;
                if (dist < d)
                {
                    Path = Path.GetRange(i, Path.Count - 1 - i);
                    break;
                }

                dist = d;
            }

            // also trim the back, in case we entered through the gate
            dist = (Path[Path.Count - 1].Position - splinePoint).magnitude;
            // Does the same walk backwards from the end. At the first growing distance, at index
            // i, only samples 0 to i-2 are kept.
            for (int i = Path.Count - 1; i > 0; i--)
            {
                float d = (Path[i].Position - splinePoint).magnitude;
                if (dist < d)
                {
                    Path = Path.GetRange(0, i - 1);
                    break;
                }

                dist = d;
            }

            // Each pass pulls the first and last samples together and evens out neighbours near
            // both ends, so repeated passes gradually merge the seam.
            for (int i = 0; i < TailSmoothFactor; i++)
            {
                SmoothTails();
            }

            // A last halfway blend at sample 20 and its mirror softens the step between smoothed
            // and unsmoothed samples. Paths of 21 samples or fewer skip it.
            if (Path.Count > TailSmoothPoint + 1)
            {
                Path[TailSmoothPoint] = SplineTransform.Lerp(Path[TailSmoothPoint], Path[TailSmoothPoint + 1],
                    0.5f);
                Path[Path.Count - TailSmoothPoint - 1] = SplineTransform.Lerp(Path[Path.Count - TailSmoothPoint - 1],
                    Path[Path.Count - TailSmoothPoint - 2], 0.5f);
            }
        }

        private void SmoothPointPair(int indexA, int indexB)
        {
            // Both samples move halfway toward their blended midpoint, ending closer together but
            // not equal. Repeated calls draw them further together.
            var avg = SplineTransform.Lerp(Path[indexA], Path[indexB], 0.5f);
            Path[indexA] = SplineTransform.Lerp(Path[indexA], avg, 0.5f);
            Path[indexB] = SplineTransform.Lerp(Path[indexB], avg, 0.5f);
        }

        private void SmoothTails()
        {
            SmoothPointPair(0, Path.Count - 1);
            // The run is capped at Count-2 so that i+1 and Count-i-2 stay in range. On short paths
            // the front and back runs overlap.
            int mid = Min(TailSmoothPoint, Path.Count - 2);
            for (int i = 0; i < mid; i++)
            {
                SmoothPointPair(i, i + 1);
                SmoothPointPair(Path.Count - i - 1, Path.Count - i - 2);
            }
        }

        // generates an evenly spaced path from a point list
        private List<SplineTransform> CreatePath(List<SplinePathPointSharedBehaviour> sourcePath)
        {
            var trackPath = new List<SplineTransform>();

            // The last control point acts as the gate. Walking stops once the traverser has
            // finished and the sample is within Step of it, and it is then appended as an exact
            // final sample.
            var gatePosition = sourcePath.Last().TargetPosition;
            var currentPosition = sourcePath.First().TargetPosition;
            var transformList = new TransformListTraversable(sourcePath);
            // The look-ahead starts TrackingOffset plus one Step along the polyline, and the first
            // rotation faces it.
            var lookPosition = transformList.Next(TrackingOffset + Step);
            var rotation = LookRotation((lookPosition - currentPosition).normalized);
            while (!transformList.IsDestinationReached || (currentPosition - gatePosition).magnitude > Step)
            {
                // The heading is taken toward the look-ahead before it advances, so each sample
                // steers at a point ahead on the polyline.
                var lookDirection = (lookPosition - currentPosition).normalized;

                lookPosition = transformList.Next(Step);
                float dist = (lookPosition - currentPosition).magnitude;
                // In the slow branch, with TrackingOffset 3.5 and the look-ahead 1.75 away in a
                // straight line, the sample moves Step*0.5 = 0.025 instead of 0.05.
                if (dist > TrackingOffset || transformList.IsDestinationReached)
                {
                    // compensate in case the next spline point is further than TrackingOffset
                    // or we've reached the destination
                    currentPosition += lookDirection * Step;
                }
                else
                {
                    // go slower if the next point is close
                    currentPosition += lookDirection * (Step * dist) / TrackingOffset;
                }

                // Rotation turns only halfway toward the new heading per sample, which damps
                // sudden turns. CameraRotation and SpeedModifier are placeholders until
                // SetRotationsAndSpeed sets them.
                rotation = Lerp(rotation, LookRotation(lookDirection, up), 0.5f);
                trackPath.Add(new SplineTransform(currentPosition, rotation, identity, 1f));
            }

            trackPath.Add(new SplineTransform(gatePosition, rotation, identity, 1f));

            return trackPath;
        }

        // simple sinusoidal interpolation to make sure rotations begin and end slowly
        private static float SinusoidalInterpolation(float t)
        {
            // Ease-in-out curve: t of 0 gives 0, 0.5 gives 0.5 and 1 gives 1, with zero slope at
            // both ends.
            return 0.5f * (1f - Sin(PI * (0.5f - Clamp01(t))));
        }

        // smooth rotations by averaging adjacent points
        private static SplineTransform SmoothPointRotation(SplineTransform sourcePoint, SplineTransform destPoint)
        {
            // Keeps the source position while the rest of the transform is blended halfway toward
            // destPoint.
            var pos = sourcePoint.Position;
            sourcePoint = SplineTransform.Lerp(sourcePoint, destPoint, 0.5f);
            sourcePoint.Position = pos;
            return sourcePoint;
        }

        // same as Quaternion.LookRotation, but the origin point is not Transform.position
        private static Quaternion LookAtFrom(Vector3 @from, Transform lookAt)
        {
            return Quaternion.LookRotation((-from + lookAt.position).normalized, up);
        }

        // takes all track points, and applies rotations/speeds as needed
        private static void SetRotationsAndSpeed(List<SplineTransform> path,
            IReadOnlyList<SplinePathPointSharedBehaviour> points)
        {
            // Runs start at index 1, so sample 0 belongs to none of them and keeps only the
            // starting camera rotation seeded below.
            int currentPathIndex = 1;
            var prevSwing = points[0].SwingRotation;
            var prevRotation =
                points[0].HasTarget
                    ? LookAtFrom(points[0].TargetPosition, points[0].TargetGameObject)
                    : points[0].SwingRotation * path[0].SplineRotation;
            float prevSpeedMod = points[0].SpeedModifier;
            var prevTarget = points[0].TargetGameObject;
            // Seeds every sample with the starting camera rotation before each run overwrites its
            // own samples.
            for (int i = 0; i < path.Count; i++)
            {
                var point = path[i];
                point.CameraRotation = prevRotation;
                path[i] = point;
            }

            for (int i = 1; i < points.Count; i++)
            {
                var point = points[i];
                // Each later control point claims the samples from currentPathIndex up to the one
                // found nearest to it. c counts them, so t runs from 0 to (c-1)/c and never
                // reaches 1.
                int nextPathIndex = SearchClosestIndexToPoint(path, currentPathIndex, point.TargetPosition);
                int c = nextPathIndex - currentPathIndex + 1;

                for (int p = currentPathIndex; p <= nextPathIndex; p++)
                {
                    float t = (float)(p - currentPathIndex) / c;
                    var swing = Lerp(prevSwing, point.SwingRotation, t);

                    var pPoint = path[p];
                    // Swing is eased from the previous point's swing and multiplied onto the
                    // heading, and the speed modifier is blended across the run in the same way.
                    pPoint.SplineRotation *= swing;
                    pPoint.SpeedModifier = Lerp(prevSpeedMod, point.SpeedModifier, t);
                    path[p] = pPoint;
                }

                if (prevTarget == point.TargetGameObject && prevTarget != null)
                {
                    // TargetGameObject is the same as in the previous point
                    // so here we skip interpolation and use look-at rotation all the way
                    for (int p = currentPathIndex; p <= nextPathIndex; p++)
                    {
                        float t = (float)(p - currentPathIndex) / c;
                        var swing = Lerp(prevSwing, point.SwingRotation, t);
                        var lookAt = LookAtFrom(path[p].Position, point.TargetGameObject);
                        var pPoint = path[p];
                        pPoint.CameraRotation = swing * lookAt;
                        path[p] = pPoint;
                    }
                }
                else
                {
                    // if there's a target, grab the rotation from it, otherwise use the spline direction
                    var lookAt = point.HasTarget
                        ? (point.SwingRotation * LookRotation(
                            (-path[nextPathIndex].Position + point.TargetGameObject.position).normalized, up))
                        : path[nextPathIndex].SplineRotation;

                    for (int p = currentPathIndex; p <= nextPathIndex; p++)
                    {
                        float t = (float)(p - currentPathIndex) / c;
                        // Eases from the rotation the previous run ended with toward the target
                        // rotation computed at this run's last sample.
                        var camRotation = Lerp(prevRotation, lookAt, SinusoidalInterpolation(t));

                        var pPoint = path[p];
                        pPoint.CameraRotation = camRotation;
                        path[p] = pPoint;
                    }
                }

                // Softens the joint between runs by giving the run's first sample the halfway
                // camera rotation of its two neighbours. The path's first and last samples are
                // excluded because one neighbour would be missing.
                if (currentPathIndex > 0 && currentPathIndex < path.Count - 1)
                {
                    // smooth one point between the last and the new one
                    var pPoint = path[currentPathIndex];
                    pPoint.CameraRotation = SmoothPointRotation(path[currentPathIndex - 1], path[currentPathIndex + 1])
                        .CameraRotation;
                    path[currentPathIndex] = pPoint;
                }

                currentPathIndex = nextPathIndex + 1;
                prevSwing = point.SwingRotation;
                // The next run continues from this run's last sample, whose rotation and speed
                // stop slightly short of this point's own settings because t never reached 1.
                prevRotation = path[nextPathIndex].CameraRotation;
                prevSpeedMod = path[nextPathIndex].SpeedModifier;
                prevTarget = point.TargetGameObject;
            }

            // The runs must cover the path to its end, which holds when the last control point
            // maps to the final sample.
            Debug.Assert(currentPathIndex == path.Count);
        }

        // matches a point position to an index on the path
        // the next index will always be larger or equal to the provided start index
        private static int SearchClosestIndexToPoint(IReadOnlyList<SplineTransform> path, int start, Vector3 point)
        {
            Debug.Assert(start >= 0);
            Debug.Assert(path.Count >= 1);
            // A start past the end yields the last index, which gives the caller an empty run.
            if (start >= path.Count)
            {
                return path.Count - 1;
            }

            // Walks forward while distances do not grow and returns the first local minimum, not
            // the global nearest. For example, distances 5, 3, 2, 4 from start return start+2.
            float dist = (point - path[start].Position).magnitude;
            int i = 1;

            for (; start + i < path.Count; i++)
            {
                float d = (point - path[start + i].Position).magnitude;
                if (d > dist)
                {
                    break;
                }

                dist = d;
            }

            if (i + start >= path.Count)
            {
                return path.Count - 1;
            }

            return i + start - 1;
        }
    }
}
