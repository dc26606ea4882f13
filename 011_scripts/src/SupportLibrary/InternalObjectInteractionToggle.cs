/*
 * Switches all colliders under this object on or off together, and switches them on again whenever
 * the scene enters Edit mode.
 */
using UnityEngine;
using Varwin;
using Varwin.Public;

namespace SupportLibrary
{
    public class InternalObjectInteractionToggle : MonoBehaviour, ISwitchModeSubscriber
    {
        private bool _isInteractionEnabled;
        private Collider[] _colliders;

        private void Awake()
        {
            // Collected once, so colliders added to the hierarchy later are not toggled.
            _colliders = GetComponentsInChildren<Collider>();
        }

        public bool IsActive
        {
            get => _isInteractionEnabled;
            set
            {
                _isInteractionEnabled = value;
                // If the value is set before Awake has run, only the flag is stored.
                if (_colliders == null)
                {
                    return;
                }

                foreach (Collider col in _colliders)
                {
                    col.enabled = _isInteractionEnabled;
                }
            }
        }

        public void OnSwitchMode(GameMode newMode, GameMode oldMode)
        {
            if (newMode == GameMode.Edit)
            {
                IsActive = true;
            }
        }
    }
}
