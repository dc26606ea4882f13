using System.Collections.Generic;
using UnityEngine;
using Varwin;
using Varwin.Public;

namespace SupportLibrary.Physics
{
    /// <summary>
    /// Отключает определение коллизий у линков (Rigidbody), находящихся внутри объекта, если включен режим, НЕ предназначенный для редактирования.
    /// </summary>
    public class EditorOnlyCollisionDetection : MonoBehaviour, ISwitchModeSubscriber
    {
        private Rigidbody[] _rigidbodies;
        /// <summary>
        /// Collected once, so rigidbodies added later are not affected.
        /// </summary>
        private IEnumerable<Rigidbody> Rigidbodies => _rigidbodies ?? (_rigidbodies = GetComponentsInChildren<Rigidbody>());

        private void OnEnable()
        {
            UpdateRigidbodies();
        }

        public void OnSwitchMode(GameMode newMode, GameMode oldMode)
        {
            UpdateRigidbodies();
        }

        private void UpdateRigidbodies()
        {
            foreach (var rigidbody in Rigidbodies)
            {
                // Collisions stay on only in the desktop editor. This is rechecked on every enable
                // and every mode switch.
                rigidbody.detectCollisions = ProjectData.IsDesktopEditor;
            }
        }
    }
}
