/*
 * Checks the spline path library by building containers through spawned points and reading back
 * samples, lengths, rotations, speeds and motion. PathThrough always spawns the container at the
 * origin, so sampled positions are compared directly with the world-space point positions. Motion
 * and point change detection only advance when a test steps or runs FrameLoop, so each assertion
 * follows the frames that should have produced it. Rebuilding an existing container is also
 * covered: a second BuildByPoints call replaces what the first one produced.
 */
using System.Collections.Generic;
using System.Linq;
using SplinePathLibrary;
using UnityEngine;
using Xunit;

namespace Parts.Tests
{
    public class SplinePathLibraryTests : FrameTest
    {
        /// <summary>
        /// Corners of a 5 by 5 square in the XZ plane, in visiting order. The open path covers
        /// three sides, 15 units as a polyline, and its ends are 5 apart, which gives the bounds of
        /// the length check below.
        /// </summary>
        private static readonly Vector3[] Corners =
            { new Vector3(0, 0, 0), new Vector3(0, 0, 5), new Vector3(5, 0, 5), new Vector3(5, 0, 0) };

        /// <summary>
        /// Names the points Point0, Point1 and so on in argument order, and keeps that order in the
        /// list, so the path visits them as given.
        /// </summary>
        private static List<SplinePathPointSharedBehaviour> Points(params Vector3[] positions) =>
            positions.Select((p, i) => Spawn<SplinePathPointSharedBehaviour>("Point" + i, p)).ToList();

        /// <summary>
        /// Always builds a new container; loop is passed to BuildByPoints unchanged.
        /// </summary>
        private static SplinePathContainer PathThrough(List<SplinePathPointSharedBehaviour> points, bool loop = false)
        {
            var container = Spawn<SplinePathContainer>("Path", Vector3.zero);
            container.BuildByPoints(points, loop);
            return container;
        }

        [Fact]
        public void PathRunsEvenlyFromFirstToLastPointFacingItsWay()
        {
            var path = PathThrough(Points(Corners));

            // The start only has to lie within 0.1 of the first corner, while Evaluate(1) must
            // land exactly on the last corner.
            Assert.True((path.Evaluate(0f).Position - Corners[0]).magnitude < 0.1f);
            Assert.Equal(Corners[3], path.Evaluate(1f).Position);
            // Gaps between consecutive samples must each be at most about 0.05, and their sum must
            // match Length to three decimals, so Length is expected to be the polyline length of
            // the samples.
            var steps = Enumerable.Range(1, path.Path.Count - 1)
                .Select(i => (path.Path[i].Position - path.Path[i - 1].Position).magnitude).ToList();
            Assert.All(steps, step => Assert.InRange(step, 0f, 0.0501f));
            Assert.Equal(steps.Sum(), path.Length, 3);
            Assert.InRange(path.Length, 5f, 15f);

            // The heading is the central difference of the middle sample's neighbours. A dot
            // product above 0.95 allows about 18 degrees between it and the sample's forward.
            var middle = path.Path.Count / 2;
            var heading = (path.Path[middle + 1].Position - path.Path[middle - 1].Position).normalized;
            Assert.True(Vector3.Dot(path.Path[middle].SplineRotation * Vector3.forward, heading) > 0.95f);
        }

        [Fact]
        public void EvaluateClampsAndTooFewPointsClearThePath()
        {
            var path = PathThrough(Points(Corners));
            // Parameters below 0 or above 1 must give the end positions.
            Assert.Equal(path.Evaluate(0f).Position, path.Evaluate(-1f).Position);
            Assert.Equal(path.Evaluate(1f).Position, path.Evaluate(2f).Position);
            var halfway = path.Evaluate(0.5f).Position;
            // 0.4 and 0.5 giving different positions shows that the parameter moves the point
            // inside the range.
            Assert.NotEqual(path.Evaluate(0.4f).Position, halfway);

            // Rebuilding the same container with a single point must clear every sample and zero
            // the length.
            path.BuildByPoints(Points(Vector3.zero), false);
            Assert.Empty(path.Path);
            Assert.Equal(0f, path.Length);
        }

        [Fact]
        public void LoopPathIsTrimmedAndItsTailsMeet()
        {
            // Five points with the first corner repeated at the end, so the polyline closes on
            // itself.
            var points = Points(Corners.Append(Corners[0]).ToArray());
            var open = PathThrough(points);
            var loop = PathThrough(points, loop: true);

            // The looped build is expected to have fewer samples than the open one and to start
            // more than 1 unit away from the open start. Its first and last samples must meet
            // within 0.5.
            Assert.True(loop.Path.Count < open.Path.Count);
            Assert.True((loop.Path[0].Position - open.Path[0].Position).magnitude > 1f);
            Assert.True((loop.Path[0].Position - loop.Path[loop.Path.Count - 1].Position).magnitude < 0.5f);
        }

        [Fact]
        public void TargetsSwingAndSpeedShapeTheRotationsAndSpeed()
        {
            var points = Points(Corners);
            var target = new GameObject("Target").transform;
            target.position = new Vector3(20, 0, 20);
            // Point 2 aims at a far target, and point 1 is rolled 30 degrees about Z with double
            // speed. Each effect is read at the sample closest to its own point.
            points[2].TargetGameObject = target;
            points[1].transform.rotation = Quaternion.Euler(0, 0, 30);
            points[1].SpeedModifier = 2f;
            var path = PathThrough(points);

            var atTarget = Closest(path, Corners[2]);
            var toTarget = (target.position - atTarget.Position).normalized;
            // CameraRotation near point 2 must look at the target, with a dot product above 0.99.
            Assert.True(Vector3.Dot(atTarget.CameraRotation * Vector3.forward, toTarget) > 0.99f);

            var atSwing = Closest(path, Corners[1]);
            // Near point 1 the roll must stay within 5 degrees of 30 and the speed between 1.9 and
            // 2. The last point, left unset, ends at speed 1.
            Assert.InRange(atSwing.SplineRotation.eulerAngles.z, 25f, 35f);
            Assert.InRange(atSwing.SpeedModifier, 1.9f, 2f);
            Assert.Equal(1f, path.Evaluate(1f).SpeedModifier, 3);
        }

        [Fact]
        public void TraversalCarriesAStepPastACornerOntoTheNextSegment()
        {
            // The polyline is made of four segments, each 1 unit long. Each Next call walks the
            // given distance from where the last call stopped. 0.75 lands at (0,0,0.75). The next
            // 0.5 spends 0.25 to reach the corner and 0.25 on the next segment, giving (0.25,0,1).
            // A step of 2 then spends 0.75 and 1 to pass two corners, leaving 0.25 on the last
            // segment: (1.25,0,2).
            var points = new TransformListTraversable(Points(Vector3.zero, Vector3.forward, new Vector3(1, 0, 1),
                new Vector3(1, 0, 2), new Vector3(2, 0, 2)));
            Assert.Equal(new Vector3(0, 0, 0.75f), points.Next(0.75f));
            Assert.Equal(new Vector3(0.25f, 0, 1), points.Next(0.5f));
            Assert.Equal(new Vector3(1.25f, 0, 2), points.Next(2f));
        }

        /// <summary>
        /// Returns the sample nearest the point by straight-line distance; on a tie the earlier
        /// sample wins because OrderBy is stable.
        /// </summary>
        private static SplineTransform Closest(SplinePathContainer path, Vector3 point) =>
            path.Path.OrderBy(p => (p.Position - point).magnitude).First();

        [Fact]
        public void MotionFollowsThePathForItsTimePausesAndEndsOnTheLastPoint()
        {
            var path = PathThrough(Points(Corners));
            var motion = Spawn<SplineMotionBehaviour>("Mover", Vector3.zero);
            motion.PathContainer = path;
            // A one-second run with false as the second argument. Halfway through, the mover must
            // be within 0.5 of Evaluate(0.5).
            motion.StartCoroutine(motion.MoveForTime(1f, false));

            FrameLoop.Run(0.5f);
            Assert.True(motion.IsMoving);
            var paused = motion.transform.position;
            Assert.True((paused - path.Evaluate(0.5f).Position).magnitude < 0.5f);

            // While StopMoving is set, a full second of frames must leave the mover in place, so
            // paused time does not count toward the run.
            motion.StopMoving = true;
            FrameLoop.Run(1f);
            Assert.Equal(paused, motion.transform.position);

            // The remaining half second plus 0.1 of slack ends the run exactly on the last corner.
            // With false, the expected final rotation is the end sample's SplineRotation; the
            // speed test passes true and expects CameraRotation.
            motion.StopMoving = false;
            FrameLoop.Run(0.6f);
            Assert.False(motion.IsMoving);
            Assert.Equal(Corners[3], motion.transform.position);
            Assert.Equal(path.Evaluate(1f).SplineRotation, motion.transform.rotation);
        }

        [Fact]
        public void MotionWithSpeedTakesLengthOverSpeedAndNothingForZero()
        {
            var path = PathThrough(Points(Corners));
            var motion = Spawn<SplineMotionBehaviour>("Mover", Vector3.zero);
            motion.PathContainer = path;

            // IsMoving is read right after StartCoroutine, which runs the coroutine up to its
            // first yield, so a speed of zero must be rejected before any frame.
            motion.StartCoroutine(motion.MoveWithSpeed(0f, true));
            Assert.False(motion.IsMoving);

            // Half the length per second gives a two-second run: still moving at 1.5 seconds, done
            // by 2.1.
            motion.StartCoroutine(motion.MoveWithSpeed(path.Length / 2f, true));
            FrameLoop.Run(1.5f);
            Assert.True(motion.IsMoving);
            FrameLoop.Run(0.6f);
            Assert.False(motion.IsMoving);
            Assert.Equal(path.Evaluate(1f).CameraRotation, motion.transform.rotation);

            // A one-point rebuild leaves an empty path, and motion on it must not start either.
            path.BuildByPoints(Points(Vector3.one), false);
            motion.StartCoroutine(motion.MoveWithSpeed(1f, false));
            Assert.False(motion.IsMoving);
        }

        [Fact]
        public void PointReportsMovesTurnsTargetAndSpeedButNotStillness()
        {
            var point = Points(Vector3.zero)[0];
            var target = new GameObject("Target").transform;
            int changes = 0;
            // Two idle frames right after subscribing must raise nothing.
            point.OnChange += () => changes++;
            FrameLoop.Step();
            FrameLoop.Step();
            Assert.Equal(0, changes);

            // A moved point is reported once, on the next frame, and not again on the frame after.
            point.transform.position = Vector3.one;
            FrameLoop.Step();
            FrameLoop.Step();
            Assert.Equal(1, changes);

            point.transform.rotation = Quaternion.Euler(0, 90, 0);
            FrameLoop.Step();
            Assert.Equal(2, changes);

            // Setting the target reports at once, without a frame, and an idle frame adds nothing.
            // Moving the target is reported on the next frame, and setting SpeedModifier reports
            // at once.
            point.TargetGameObject = target;
            Assert.Equal(3, changes);
            FrameLoop.Step();
            Assert.Equal(3, changes);
            target.position = new Vector3(0, 0, 3);
            FrameLoop.Step();
            Assert.Equal(4, changes);

            point.SpeedModifier = 0.5f;
            Assert.Equal(5, changes);
        }

        [Fact]
        public void ManagerRaisesUpdatesForHierarchyAndPointChanges()
        {
            var manager = Spawn<SplineManagerSharedBehaviour>("Manager", Vector3.zero);
            var updates = new List<bool>();
            // OnUpdated passes true for a hierarchy update and false for a point transform update,
            // in call order.
            manager.OnUpdated += rebuildHierarchy => updates.Add(rebuildHierarchy);

            manager.UpdateHierarchy();
            manager.UpdatePointTransform();

            Assert.Equal(new[] { true, false }, updates);
        }
    }
}
