/*
 * Switches every Collider found under the object at Awake on or off together through IsActive, and
 * turns them back on whenever the mode changes to View.
 */
using System;
using UnityEngine;
using Varwin;
using Varwin.Public;

namespace SupportLibrary
{
    [Obsolete("Use Wrapper.DisableXXXForGameObject")]
    public class InternalObjectInteractionToggle : MonoBehaviour, ISwitchModeSubscriber
    {
        private bool _isInteractionEnabled;
        private Collider[] _colliders;

        private void Awake()
        {
            _colliders = GetComponentsInChildren<Collider>();
        }

        public bool IsActive
        {
            get => _isInteractionEnabled;
            set
            {
                _isInteractionEnabled = value;

                // When set before Awake, only the flag is stored; colliders added to children
                // after Awake are not affected.
                if (_colliders == null)
                {
                    return;
                }

                foreach (var collider in _colliders)
                {
                    collider.enabled = _isInteractionEnabled;
                }
            }
        }


        public void OnSwitchMode(GameMode newMode, GameMode oldMode)
        {
            // Switching to any other mode leaves the colliders as they are.
            if (newMode == GameMode.View)
            {
                IsActive = true;
            }
        }
    }
}
