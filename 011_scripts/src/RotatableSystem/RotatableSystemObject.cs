/*
 * Holds the pairing key and a lazily found interactable component shared by rotatable objects and
 * rotators.
 */
using UnityEngine;
using Varwin.Public;

namespace RotatableSystem
{
    public class RotatableSystemObject : MonoBehaviour
    {
        [SerializeField]
        protected string _key = "base_key";

        [SerializeField]
        private InteractableObjectBehaviour _interactableObjectBehaviour;

        /// <summary>
        /// Searches this object and its parents on first use and caches the result; if nothing is
        /// found, each access searches again.
        /// </summary>
        public InteractableObjectBehaviour InteractableObjectBehaviour => _interactableObjectBehaviour
            ? _interactableObjectBehaviour
            : _interactableObjectBehaviour = GetComponentInParent<InteractableObjectBehaviour>();

        /// <summary>
        /// The match uses exact, case-sensitive string equality.
        /// </summary>
        public bool MatchKey(string key)
        {
            return _key == key;
        }
    }
}
