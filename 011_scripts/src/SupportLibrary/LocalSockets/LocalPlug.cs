/*
 * Holds a plug's settings (a serialized key list, a disconnect flag and a constraint transform)
 * and finds or creates the constraint on its root object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Animations;

namespace SupportLibrary.LocalSockets
{
    public class LocalPlug : LocalSocketBase
    {
        [field: SerializeField] public List<string> ConnectionKeys { get; set; } = new List<string>();

        public bool CanDisconnect { get; set; } = true;

        public Transform ConstraintTransform { get; set; }

        /// <summary>
        /// Constraint of the plug's root object, holds it at the sockets it is connected to.
        /// </summary>
        public ParentConstraint ParentConstraint
        {
            get
            {
                // transform.root is the plug's own transform when it has no parent; plugs under
                // one root all get the same component.
                var rootGameObject = transform.root.gameObject;
                var parentConstraint = rootGameObject.GetComponent<ParentConstraint>();
                if (parentConstraint == null)
                    parentConstraint = rootGameObject.AddComponent<ParentConstraint>();

                return parentConstraint;
            }
        }
    }
}
