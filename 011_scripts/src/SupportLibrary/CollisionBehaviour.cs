using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Varwin;
using Varwin.Public;

namespace SupportLibrary
{
    [RequireComponent(typeof(Collider))]
    public class CollisionBehaviour : MonoBehaviour
    {
        /// <summary>
        /// On every physics step while an object stays in the trigger
        /// </summary>
        public event EventDelegate.WrapperEventHandler OnCollisionStay;
        /// <summary>
        /// When an object is first detected in the trigger
        /// </summary>
        public event EventDelegate.WrapperEventHandler OnCollisionEnter;
        /// <summary>
        /// OnCollisionExit, handled in FixedUPDATE
        /// </summary>
        public event EventDelegate.WrapperEventHandler OnCollisionExit;

        /// <summary>
        /// Collision exit delay on frames count, default = 5
        /// </summary>
        public int ExitFramesCount { get; set; } = 5;

        /// <summary>
        /// Dictionary of collided objects, with exit timeout frames.
        /// </summary>
        private readonly Dictionary<GameObject, int> _collidedWrappers = new Dictionary<GameObject, int>();

        private bool _triggerContainsPlayer;
        private Wrapper _playerWrapper;

        /// <summary>
        /// Get Wrapper list of current collided.
        /// </summary>
        public List<Wrapper> Collided
        {
            get { return _collidedWrappers.Keys.Select(a => a.GetWrapper()).ToList(); }
        }

        private void OnTriggerStay(Collider other)
        {
            // The root object's wrapper is used, so every collider under one root counts as one
            // entry.
            Wrapper wrapper = other.transform.root.gameObject.GetWrapper();

            if (wrapper.GetType() == typeof(NullWrapper))
                return;

            // Contacts with this object's own wrapper are ignored.
            if (wrapper.GetGameObject() == gameObject.GetWrapper().GetGameObject())
                return;

            GameObject go = wrapper.GetGameObject();

            if (!_collidedWrappers.ContainsKey(go))
            {
                OnCollisionEnter?.Invoke(wrapper);
                _collidedWrappers.Add(go, ExitFramesCount);
            }
            else
            {
                OnCollisionStay?.Invoke(wrapper);
                _collidedWrappers[go] = ExitFramesCount;
            }
        }

        /// <summary>
        /// Counts down each entry once per physics step. A target not refreshed by OnTriggerStay
        /// gets OnCollisionExit once its count drops below zero, which takes ExitFramesCount + 1
        /// steps (6 with the default 5).
        /// </summary>
        private void FixedUpdate()
        {
            // Keys are copied because entries are changed and removed inside the loop.
            foreach (GameObject key in _collidedWrappers.Keys.ToArray())
            {
                _collidedWrappers[key]--;

                if (_collidedWrappers[key] >= 0) continue;
                
                OnCollisionExit?.Invoke(key.GetWrapper());
                _collidedWrappers.Remove(key);
            }
        }
    }
}
