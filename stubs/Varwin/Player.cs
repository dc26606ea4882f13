// Stand-in for Varwin's player: the rig, head and hands, and the hands' controllers through which the
// host (a test, an example) grabs, touches, uses and points at objects, telling both interface generations.
// A grabbed object follows its hand in each physics step, as on a joint.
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
                LeftHand = new PlayerNode(Child(rig, "LeftHand"), ControllerHand.Left),
                RightHand = new PlayerNode(Child(rig, "RightHand"), ControllerHand.Right)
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
        internal PlayerNode(Transform transform, ControllerHand hand = ControllerHand.None)
        {
            Transform = transform;
            if (hand != ControllerHand.None)
            {
                Controller = transform.gameObject.AddComponent<HandController>();
                Controller.Hand = hand;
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

        // Which hand this is, told to the legacy interfaces.
        public ControllerHand Hand { get; internal set; }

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
            var context = new GrabingContext { GameObject = gameObject, Hand = Hand };
            Send<IGrabStartAware>(target, c => c.OnGrabStart(context));
            return true;
        }

        public void ForceDropObject()
        {
            var dropped = _grabbed;
            _grabbed = null;
            if (dropped)
            {
                Send<IGrabEndInteractionAware, GrabInteractionContext>(dropped, (c, x) => c.OnGrabEnd(x));
                Send<IGrabEndAware>(dropped, c => c.OnGrabEnd());
            }
        }

        public void TouchStart(GameObject target)
        {
            Send<ITouchStartInteractionAware, TouchInteractionContext>(target, (c, x) => c.OnTouchStart(x));
            Send<ITouchStartAware>(target, c => c.OnTouchStart());
        }

        public void TouchEnd(GameObject target)
        {
            Send<ITouchEndInteractionAware, TouchInteractionContext>(target, (c, x) => c.OnTouchEnd(x));
            Send<ITouchEndAware>(target, c => c.OnTouchEnd());
        }

        public void UseStart(GameObject target)
        {
            Send<IUseStartInteractionAware, UseInteractionContext>(target, (c, x) => c.OnUseStart(x));
            Send<IUseStartAware>(target, c => c.OnUseStart(new UsingContext()));
        }

        public void UseEnd(GameObject target)
        {
            Send<IUseEndInteractionAware, UseInteractionContext>(target, (c, x) => c.OnUseEnd(x));
            Send<IUseEndAware>(target, c => c.OnUseEnd());
        }

        public void PointerIn(GameObject target)
        {
            Send<IPointerInInteractionAware, PointerInteractionContext>(target, (c, x) => c.OnPointerIn(x));
            Send<IPointerInAware>(target, c => c.OnPointerIn());
        }

        public void PointerDown(GameObject target)
        {
            Send<IPointerDownInteractionAware, PointerInteractionContext>(target, (c, x) => c.OnPointerDown(x));
            Send<IPointerDownAware>(target, c => c.OnPointerDown());
        }

        public void PointerUp(GameObject target)
        {
            Send<IPointerUpInteractionAware, PointerInteractionContext>(target, (c, x) => c.OnPointerUp(x));
            Send<IPointerUpAware>(target, c => c.OnPointerUp());
        }

        public void PointerClick(GameObject target)
        {
            Send<IPointerClickInteractionAware, PointerInteractionContext>(target, (c, x) => c.OnPointerClick(x));
            Send<IPointerClickAware>(target, c => c.OnPointerClick());
        }

        public void PointerOut(GameObject target)
        {
            Send<IPointerOutInteractionAware, PointerInteractionContext>(target, (c, x) => c.OnPointerOut(x));
            Send<IPointerOutAware>(target, c => c.OnPointerOut());
        }

        private void Send<T, TContext>(GameObject target, Action<T, TContext> call) where TContext : InteractionContext, new()
        {
            var context = new TContext { InteractHand = gameObject };
            Send<T>(target, c => call(c, context));
        }

        // The host calls both generations of interfaces on the same objects: each call goes to both.
        private static void Send<T>(GameObject target, Action<T> call)
        {
            foreach (var component in target.GetComponents<MonoBehaviour>().Where(c => c.isActiveAndEnabled).OfType<T>())
            {
                call(component);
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
