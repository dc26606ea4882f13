/*
 * Holds a plug's settings and gives the ParentConstraint of its hierarchy's root object, adding
 * one to the root when it has none.
 */
namespace SupportLibrary.LocalSockets
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Animations;

    public class LocalPlug : LocalSocketBase
    {
        /// <summary>
        /// The attribute serializes the backing field, so only this list is saved with the object;
        /// the other properties start from their defaults.
        /// </summary>
        [field: SerializeField]
        public List<string> ConnectionKeys { get; set; } = new List<string>();

        public bool CanDisconnect { get; set; } = true;

        public Transform ConstraintTransform { get; set; }

        // Holds the plug's object at the sockets it is connected to.
        public ParentConstraint ParentConstraint
        {
            get
            {
                var root = transform.root.gameObject;
                var parentConstraint = root.GetComponent<ParentConstraint>();
                if (parentConstraint == null)
                    parentConstraint = root.AddComponent<ParentConstraint>();

                return parentConstraint;
            }
        }
    }
}
