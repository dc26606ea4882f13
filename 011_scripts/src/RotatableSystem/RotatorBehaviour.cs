/*
 * Turns the tool's solid child colliders into triggers while it is grabbed and back to solid when
 * released, and raises RotateEvent when a rotatable reports a turn. It hooks the grab events in
 * Awake and unhooks them in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace RotatableSystem
{
    public class RotatorBehaviour : RotatableSystemObject
    {
        public UnityEvent<bool> RotateEvent;

        /// <summary>
        /// Only colliders that were solid at Awake are kept, so colliders that were triggers from
        /// the start stay triggers through grab and release.
        /// </summary>
        private readonly List<Collider> _colliders = new List<Collider>();
        
        private void Awake()
        {
            Collider[] allColliders = GetComponentsInChildren<Collider>();
            foreach (Collider childCollider in allColliders)
            {
                //We shouldn't work with trigger colliders, because them become unblockable and object slides.
                if (!childCollider.isTrigger)
                {
                    _colliders.Add(childCollider);
                }
            }
            InteractableObjectBehaviour.OnGrabStarted.AddListener(OnGrabStartListener);
            InteractableObjectBehaviour.OnGrabEnded.AddListener(OnGrabEndListener);
        }

        private void OnGrabStartListener()
        {
            foreach (Collider childCollider in _colliders)
            {
                childCollider.isTrigger = true;
            }
        }

        private void OnGrabEndListener()
        {
            foreach (Collider childCollider in _colliders)
            {
                childCollider.isTrigger = false;
            }
        }
        
        private void OnDestroy()
        {
            InteractableObjectBehaviour.OnGrabStarted.RemoveListener(OnGrabStartListener);
            InteractableObjectBehaviour.OnGrabEnded.RemoveListener(OnGrabEndListener);
        }
        
        /// <summary>
        /// screwing is the state the rotatable is moving toward; subclasses can override this to
        /// react to it.
        /// </summary>
        public virtual void OnRotate(RotatableBehaviour rotatableBehaviour, bool screwing)
        {
            RotateEvent.Invoke(screwing);
        }
    }
}
