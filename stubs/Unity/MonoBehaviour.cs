// Stand-in for Unity's UnityEngine.MonoBehaviour: the messages Unity sends by name (Awake, OnEnable,
// Start incl. IEnumerator Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy) and coroutines.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private static readonly ConcurrentDictionary<(Type, string), MethodInfo> Messages =
            new ConcurrentDictionary<(Type, string), MethodInfo>();

        private bool _awoken;
        private bool _onEnableCalled;

        internal bool Started { get; private set; }

        // Sends a message that takes no argument, as Unity does: any visibility, declared here or in a base class.
        internal object Send(string message)
        {
            var method = Messages.GetOrAdd((GetType(), message), key => FindMessage(key.Item1, key.Item2));
            if (method == null)
            {
                return null;
            }

            try
            {
                return method.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        private static MethodInfo FindMessage(Type type, string message)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                    BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    return method;
                }
            }

            return null;
        }

        // The object became active in the hierarchy, or this behaviour was enabled.
        internal void Activate()
        {
            if (!_awoken)
            {
                _awoken = true;
                Send("Awake");
            }

            if (enabled && !_onEnableCalled && !IsDestroyed && gameObject.activeInHierarchy)
            {
                _onEnableCalled = true;
                Send("OnEnable");
                FrameLoop.ScheduleStart(this);
            }
        }

        internal void Deactivate(bool stopCoroutines)
        {
            if (_onEnableCalled)
            {
                _onEnableCalled = false;
                Send("OnDisable");
            }

            if (stopCoroutines)
            {
                StopAllCoroutines();
            }
        }

        internal void Destroyed()
        {
            if (_awoken)
            {
                Send("OnDestroy");
            }
        }

        internal void RunStart()
        {
            if (Started || IsDestroyed || !isActiveAndEnabled)
            {
                return;
            }

            Started = true;
            if (Send("Start") is IEnumerator routine)
            {
                StartCoroutine(routine);
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }

            var coroutine = new Coroutine(this, routine);
            FrameLoop.AddCoroutine(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine?.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            FrameLoop.StopCoroutines(c => c.Owner == this && c.Root == routine);
        }

        public void StopAllCoroutines()
        {
            FrameLoop.StopCoroutines(c => c.Owner == this);
        }
    }
}
