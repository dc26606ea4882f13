/*
 * Makes a rotator's solid colliders non-blocking while an interactable object is grabbed and
 * forwards rotation notices through a UnityEvent. Awake collects the colliders and subscribes to
 * the grab start and end events, and OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

namespace RotatableSystem
{
    public class RotatorBehaviour : RotatableSystemObject
    {
        public UnityEvent<bool> RotateEvent;

        private List<Collider> _colliders = new List<Collider>();

        private void Awake()
        {
            // Only colliders that are solid when Awake runs, on this object and its children, are
            // collected, so colliders that start as triggers are never changed by the grab
            // handlers.
            foreach (var col in GetComponentsInChildren<Collider>())
            {
                if (!col.isTrigger)
                {
                    _colliders.Add(col);
                }
            }
            InteractableObjectBehaviour.OnGrabStarted.AddListener(OnGrabStartListener);
            InteractableObjectBehaviour.OnGrabEnded.AddListener(OnGrabEndListener);
        }

        private void OnGrabStartListener()
        {
            foreach (var col in _colliders)
            {
                // Turning them into triggers stops them from physically blocking for the duration
                // of a grab.
                col.isTrigger = true;
            }
        }

        private void OnGrabEndListener()
        {
            foreach (var col in _colliders)
            {
                col.isTrigger = false;
            }
        }

        private void OnDestroy()
        {
            InteractableObjectBehaviour.OnGrabStarted.RemoveListener(OnGrabStartListener);
            InteractableObjectBehaviour.OnGrabEnded.RemoveListener(OnGrabEndListener);
        }

        public virtual void OnRotate(RotatableBehaviour rotatableBehaviour, bool screwing)
        {
            // The base version ignores rotatableBehaviour and passes only the screwing flag to
            // listeners.
            RotateEvent.Invoke(screwing);
        }

    }

}
