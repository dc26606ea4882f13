// Stand-in for Unity's coroutines and yield instructions: a coroutine runs to its first yield when started,
// then resumes in the frame loop when what it waits for has come (next frame, simulated seconds, the end
// of the frame, another coroutine, or a nested IEnumerator run to its end).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // Unity runs these as nested IEnumerators that go on while keepWaiting is true.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;
        public bool MoveNext() => keepWaiting;

        public void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting => !_predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitWhile(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting => _predicate();
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float _seconds;
        private float _until = -1f;

        public WaitForSecondsRealtime(float time)
        {
            _seconds = time;
        }

        public override bool keepWaiting
        {
            get
            {
                if (_until < 0f)
                {
                    _until = Time.realtimeSinceStartup + _seconds;
                }

                // Time.realtimeSinceStartup follows simulated time in this stub, so this waits
                // simulated seconds, not the wall-clock seconds Unity's version waits.
                return Time.realtimeSinceStartup + FrameLoop.TimeTolerance < _until;
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            Frame,
            Seconds,
            EndOfFrame,
            Coroutine
        }

        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private int _resumeFrame;
        private double _resumeTime;
        private Coroutine _waiter;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Root = routine;
            _stack.Push(routine);
        }

        internal MonoBehaviour Owner { get; }
        internal IEnumerator Root { get; }
        internal bool Done { get; private set; }
        internal Wait Waiting { get; private set; }

        internal void Stop() => Done = true;

        internal bool IsDue()
        {
            switch (Waiting)
            {
                case Wait.Frame:
                    return Time.frameCount >= _resumeFrame;
                case Wait.Seconds:
                    return Time.timeAsDouble + FrameLoop.TimeTolerance >= _resumeTime;
                default:
                    return true;
            }
        }

        // Runs the coroutine until it yields something to wait for, or ends.
        internal void Advance()
        {
            while (!Done)
            {
                if (_stack.Count == 0)
                {
                    Done = true;
                    // a coroutine that waits for this one goes on in the same frame
                    var waiter = _waiter;
                    _waiter = null;
                    waiter?.Advance();
                    return;
                }

                var top = _stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Done = true;
                    return;
                }

                if (Done)
                {
                    return;
                }

                if (!moved)
                {
                    _stack.Pop();
                    continue;
                }

                switch (top.Current)
                {
                    case WaitForSeconds wait:
                        Waiting = Wait.Seconds;
                        _resumeTime = Time.timeAsDouble + wait.Seconds;
                        return;
                    case WaitForEndOfFrame _:
                        Waiting = Wait.EndOfFrame;
                        return;
                    case Coroutine other:
                        if (other.Done)
                        {
                            continue;
                        }

                        Waiting = Wait.Coroutine;
                        other._waiter = this;
                        return;
                    case IEnumerator nested:
                        _stack.Push(nested);
                        continue;
                    default:
                        Waiting = Wait.Frame;
                        _resumeFrame = Time.frameCount + 1;
                        return;
                }
            }
        }
    }
}
