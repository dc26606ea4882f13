/*
 * Walks along the straight segments between the control points' TargetPosition values by a given
 * distance per call, carrying leftover distance into the next segment. CreatePath drives it
 * through Next and polls IsDestinationReached. Once the last point is reached, every further call
 * returns that point. At least two points are needed, since Reset reads the first two.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SplinePathLibrary
{
    public class TransformListTraversable
    {
        private Vector3 _direction;
        private Vector3 _end;
        /// <summary>
        /// Index of the next control point to load as a segment end, so CurrentSegment reports one
        /// past the current end point.
        /// </summary>
        private int _index;
        private readonly List<SplinePathPointSharedBehaviour> _points;
        private Vector3 _pos;
        /// <summary>
        /// Distance to the segment end after the previous call, used to detect moving past the end.
        /// </summary>
        private float _prevDist;
        private Vector3 _start;

        public int CurrentSegment => _index;

        public TransformListTraversable(List<SplinePathPointSharedBehaviour> points)
        {
            _points = points;
            Reset();
        }

        public bool IsDestinationReached { get; set; }

        private void Reset()
        {
            _index = 0;
            IsDestinationReached = false;
            _start = _points[_index].TargetPosition;
            _index++;
            _end = _points[_index].TargetPosition;
            _index++;
            _direction = (_end - _start).normalized;
            _pos = _start;
            _prevDist = (_end - _pos).magnitude;
        }

        // returns the next point seperated by step from the previous and updates internal positions
        public Vector3 Next(float step)
        {
            float dist = (_end - _pos).magnitude;
            float stepDist = (_direction * step).magnitude;
            // Switches segment when the step reaches the end, when the segment has zero length, or
            // when the distance to the end has grown since the last call.
            if (stepDist >= dist || _direction.magnitude == 0f || _prevDist < dist)
            {
                if (_index < _points.Count)
                {
                    // grab the next point once we've reached the end of the current segment
                    float remainder = stepDist - dist;
                    _start = _end;
                    _end = _points[_index].TargetPosition;
                    _index++;
                    _direction = (_end - _start).normalized;
                    _pos = _start;
                    _prevDist = (_end - _pos).magnitude;
                    return Next(remainder);
                }
                else
                {
                    // signal that we're at the end of the list and return the final point
                    IsDestinationReached = true;
                    return _end;
                }
            }
            else
            {
                _pos += _direction * step;
            }

            _prevDist = dist;
            return _pos;
        }
    }
}
