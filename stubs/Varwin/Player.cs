// Stand-in for Varwin's player: the rig, head and hands, and the hands' controllers through which the
// host (a test, an example) grabs, touches, uses and points at objects. A grabbed object follows its
// hand in each physics step, as on a joint.
using System;
using System.Linq;
using UnityEngine;
using Varwin.PlatformAdapter.ControllerInteraction;
using Varwin.Public;

namespace Varwin.PlatformAdapter.ControllerInteraction
{
    public enum ControllerHand
    {
        None,
        Left,
        Right
    }
}

// Imported by the parts, nothing used from it; C# needs a type for the namespace to exist.
namespace Varwin.PlatformAdapter.VideoStreaming
{
    internal static class Namespace
    {
    }
}

namespace Varwin.PlatformAdapter
{
    public class InputAdapter
    {
        public static InputAdapter Instance { get; } = new InputAdapter();

        // None until the host creates the player.
        public PlayerController PlayerController { get; set; }
    }

    public class PlayerController
    {
        public PlayerController()
        {
            var rig = new GameObject("PlayerRig").transform;
            Nodes = new PlayerNodes
            {
                Rig = new PlayerNode(rig),
                Head = new PlayerNode(Child(rig, "Head")),
                LeftHand = new PlayerNode(Child(rig, "LeftHand"), true),
                RightHand = new PlayerNode(Child(rig, "RightHand"), true)
            };
        }

        public PlayerNodes Nodes { get; }

        private static Transform Child(Transform rig, string name)
        {
            var child = new GameObject(name).transform;
            child.SetParent(rig, false);
            return child;
        }
    }

    public class PlayerNodes
    {
        public PlayerNode Rig { get; internal set; }
        public PlayerNode Head { get; internal set; }
        public PlayerNode LeftHand { get; internal set; }
        public PlayerNode RightHand { get; internal set; }
    }

    public class PlayerNode
    {
        internal PlayerNode(Transform transform, bool isHand = false)
        {
            Transform = transform;
            if (isHand)
            {
                Controller = transform.gameObject.AddComponent<HandController>();
            }
        }

        public Transform Transform { get; }
        public HandController Controller { get; }
    }

    public class HandController : MonoBehaviour
    {
        private GameObject _grabbed;
        private Vector3 _grabbedLocalPosition;
        private Quaternion _grabbedLocalRotation;

        public GameObject GetGrabbedObject() => _grabbed;

        // Grabs the object unless its InteractableObjectBehaviour says it is not grabbable.
        public bool Grab(GameObject target)
        {
            var interactable = target.GetComponent<InteractableObjectBehaviour>();
            if (_grabbed || (interactable && !interactable.IsGrabbable))
            {
                return false;
            }

            _grabbed = target;
            _grabbedLocalPosition = transform.InverseTransformPoint(target.transform.position);
            _grabbedLocalRotation = Quaternion.Inverse(transform.rotation) * target.transform.rotation;
            Send<IGrabStartInteractionAware, GrabInteractionContext>(target, (c, x) => c.OnGrabStart(x));
            return true;
        }

        public void ForceDropObject()
        {
            var dropped = _grabbed;
            _grabbed = null;
            if (dropped)
            {
                Send<IGrabEndInteractionAware, GrabInteractionContext>(dropped, (c, x) => c.OnGrabEnd(x));
            }
        }

        public void TouchStart(GameObject target) =>
            Send<ITouchStartInteractionAware, TouchInteractionContext>(target, (c, x) => c.OnTouchStart(x));

        public void TouchEnd(GameObject target) =>
            Send<ITouchEndInteractionAware, TouchInteractionContext>(target, (c, x) => c.OnTouchEnd(x));

        public void UseStart(GameObject target) =>
            Send<IUseStartInteractionAware, UseInteractionContext>(target, (c, x) => c.OnUseStart(x));

        public void UseEnd(GameObject target) =>
            Send<IUseEndInteractionAware, UseInteractionContext>(target, (c, x) => c.OnUseEnd(x));

        public void PointerIn(GameObject target) =>
            Send<IPointerInInteractionAware, PointerInteractionContext>(target, (c, x) => c.OnPointerIn(x));

        public void PointerDown(GameObject target) =>
            Send<IPointerDownInteractionAware, PointerInteractionContext>(target, (c, x) => c.OnPointerDown(x));

        public void PointerUp(GameObject target) =>
            Send<IPointerUpInteractionAware, PointerInteractionContext>(target, (c, x) => c.OnPointerUp(x));

        public void PointerClick(GameObject target) =>
            Send<IPointerClickInteractionAware, PointerInteractionContext>(target, (c, x) => c.OnPointerClick(x));

        public void PointerOut(GameObject target) =>
            Send<IPointerOutInteractionAware, PointerInteractionContext>(target, (c, x) => c.OnPointerOut(x));

        private void Send<T, TContext>(GameObject target, Action<T, TContext> call) where TContext : InteractionContext, new()
        {
            var context = new TContext { InteractHand = gameObject };
            foreach (var component in target.GetComponents<MonoBehaviour>().Where(c => c.isActiveAndEnabled).OfType<T>())
            {
                call(component, context);
            }
        }

        private void FixedUpdate()
        {
            if (_grabbed)
            {
                _grabbed.transform.position = transform.TransformPoint(_grabbedLocalPosition);
                _grabbed.transform.rotation = transform.rotation * _grabbedLocalRotation;
            }
        }
    }
}
