// Stand-in for Unity's UnityEngine.MonoBehaviour: the messages Unity sends by name (Awake, OnEnable,
// Start incl. IEnumerator Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy) and coroutines.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity's MonoBehaviour also has Invoke, InvokeRepeating, CancelInvoke and the string
    /// overloads of StartCoroutine and StopCoroutine; none of them exist in this stub.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        private static readonly ConcurrentDictionary<(Type, string, int), MethodInfo> Messages =
            new ConcurrentDictionary<(Type, string, int), MethodInfo>();

        private bool _awoken;
        private bool _onEnableCalled;

        internal bool Started { get; private set; }

        // Sends a message as Unity does: any visibility, declared here or in a base class; with one argument
        // when a value is given (SendMessage), else with none.
        internal object Send(string message, object value = null)
        {
            var parameters = value == null ? Type.EmptyTypes : new[] { value.GetType() };
            var method = Messages.GetOrAdd((GetType(), message, parameters.Length), key => FindMessage(key.Item1, key.Item2, parameters));
            if (method == null)
            {
                return null;
            }

            try
            {
                return method.Invoke(this, value == null ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        private static MethodInfo FindMessage(Type type, string message, Type[] parameters)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                    BindingFlags.DeclaredOnly, null, parameters, null);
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
