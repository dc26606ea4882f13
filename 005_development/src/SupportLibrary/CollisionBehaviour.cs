/*
 * Turns trigger-stay callbacks into enter, stay and exit events for each wrapped object
 * overlapping this collider. OnTriggerStay records each object with a frame countdown, and
 * FixedUpdate counts it down, raising exit once the object has gone past the countdown without
 * another trigger callback.
 */
using System.Collections.Generic;
using System.Linq;
using Varwin;
using Varwin.Public;
using UnityEngine;

namespace SupportLibrary
{
    [RequireComponent(typeof(Collider))]
    public class CollisionBehaviour : MonoBehaviour
    {
        public event EventDelegate.WrapperEventHandler OnCollisionStay;
        public event EventDelegate.WrapperEventHandler OnCollisionEnter;
        public event EventDelegate.WrapperEventHandler OnCollisionExit;

        /// <summary>
        /// Builds a new list on each read.
        /// </summary>
        public List<Wrapper> Collided => _collidedWrappers.Keys.Select(a => a.GetWrapper()).ToList();
        public int ExitFramesCount { get; set; } = 5;

        /// <summary>
        /// Keys are the root game objects of overlapping wrappers, and values are the fixed steps
        /// left before exit fires.
        /// </summary>
        private readonly Dictionary<GameObject, int> _collidedWrappers = new Dictionary<GameObject, int>();

        private bool _triggerContainsPlayer;
        private Wrapper _playerWrapper;

        private void OnTriggerStay(Collider other)
        {
            // Uses the collider's root, so every child collider of one object maps to a single
            // entry.
            var wrapper = other.transform.root.gameObject.GetWrapper();
            if (wrapper.GetType() == typeof(NullWrapper)) return;

            if (wrapper.GetGameObject() == gameObject.GetWrapper().GetGameObject()) return;
            var wrapperGameObject = wrapper.GetGameObject();
            if (_collidedWrappers.ContainsKey(wrapperGameObject) == false)
            {
                OnCollisionEnter?.Invoke(wrapper);
                // The countdown starts at ExitFramesCount, and each later stay call resets it.
                _collidedWrappers.Add(wrapperGameObject, ExitFramesCount);
            }
            else
            {
                OnCollisionStay?.Invoke(wrapper);
                _collidedWrappers[wrapperGameObject] = ExitFramesCount;
            }
        }

        private void FixedUpdate()
        {
            // Keys are copied to an array because entries are removed inside the loop.
            var toRemove = _collidedWrappers.Keys.ToArray();
            foreach (var obj in toRemove)
            {
                _collidedWrappers[obj]--;
                // With ExitFramesCount 5, the value runs 5, 4, 3, 2, 1, 0, and exit fires on the
                // sixth step, when it reaches -1.
                if (_collidedWrappers[obj] >= 0) continue;
                OnCollisionExit?.Invoke(obj.GetWrapper());
                _collidedWrappers.Remove(obj);
            }
        }
    }
}
