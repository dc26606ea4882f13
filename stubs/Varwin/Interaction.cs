// Stand-in for Varwin's interaction API: the interfaces an object's components implement to hear the
// player's grabs, touches, uses and pointer (current and legacy), their contexts, InteractableObjectBehaviour
// and the Detachable parts the hand holds.
using UnityEngine;
using UnityEngine.Events;
using Varwin.PlatformAdapter.ControllerInteraction;

namespace Varwin
{
    // The contexts of the legacy interaction API: the grabbing hand's object and which hand it is.
    public class GrabingContext
    {
        public GameObject GameObject;
        public ControllerHand Hand;
    }

    public class UsingContext
    {
    }

    // The parts of an object the player's hand holds on to, in VR and on the desktop.
    public class Detachable : MonoBehaviour
    {
        public bool IsGrabbable = true;
    }

    public class DesktopDetachable : MonoBehaviour
    {
        public bool IsGrabbable = true;
    }
}

namespace Varwin.Public
{
    public class InteractionContext
    {
        public GameObject InteractHand;
    }

    public class GrabInteractionContext : InteractionContext
    {
    }

    public class TouchInteractionContext : InteractionContext
    {
    }

    public class UseInteractionContext : InteractionContext
    {
    }

    public class PointerInteractionContext : InteractionContext
    {
    }

    public interface IVarwinInputAware
    {
    }

    public interface IGrabStartInteractionAware
    {
        void OnGrabStart(GrabInteractionContext context);
    }

    public interface IGrabEndInteractionAware
    {
        void OnGrabEnd(GrabInteractionContext context);
    }

    public interface ITouchStartInteractionAware
    {
        void OnTouchStart(TouchInteractionContext context);
    }

    public interface ITouchEndInteractionAware
    {
        void OnTouchEnd(TouchInteractionContext context);
    }

    public interface IUseStartInteractionAware
    {
        void OnUseStart(UseInteractionContext context);
    }

    public interface IUseEndInteractionAware
    {
        void OnUseEnd(UseInteractionContext context);
    }

    public interface IPointerDownInteractionAware
    {
        void OnPointerDown(PointerInteractionContext context);
    }

    public interface IPointerUpInteractionAware
    {
        void OnPointerUp(PointerInteractionContext context);
    }

    public interface IPointerInInteractionAware
    {
        void OnPointerIn(PointerInteractionContext context);
    }

    public interface IPointerOutInteractionAware
    {
        void OnPointerOut(PointerInteractionContext context);
    }

    public interface IPointerClickInteractionAware
    {
        void OnPointerClick(PointerInteractionContext context);
    }

    // The legacy interaction API: the same interactions, told without a context but for grab and use start.
    public interface IGrabStartAware
    {
        void OnGrabStart(GrabingContext context);
    }

    public interface IGrabEndAware
    {
        void OnGrabEnd();
    }

    public interface ITouchStartAware
    {
        void OnTouchStart();
    }

    public interface ITouchEndAware
    {
        void OnTouchEnd();
    }

    public interface IUseStartAware
    {
        void OnUseStart(UsingContext context);
    }

    public interface IUseEndAware
    {
        void OnUseEnd();
    }

    public interface IPointerDownAware
    {
        void OnPointerDown();
    }

    public interface IPointerUpAware
    {
        void OnPointerUp();
    }

    public interface IPointerInAware
    {
        void OnPointerIn();
    }

    public interface IPointerOutAware
    {
        void OnPointerOut();
    }

    public interface IPointerClickAware
    {
        void OnPointerClick();
    }

    public interface ISwitchModeSubscriber
    {
        void OnSwitchMode(GameMode newMode, GameMode oldMode);
    }

    // Whether the player may grab the object, and whether it is grabbed.
    public class InteractableObjectBehaviour : MonoBehaviour, IGrabStartInteractionAware, IGrabEndInteractionAware
    {
        public UnityEvent OnGrabStarted = new UnityEvent();
        public UnityEvent OnGrabEnded = new UnityEvent();

        public bool IsGrabbable { get; set; } = true;
        public bool IsGrabbed { get; private set; }

        public void OnGrabStart(GrabInteractionContext context)
        {
            IsGrabbed = true;
            OnGrabStarted.Invoke();
        }

        public void OnGrabEnd(GrabInteractionContext context)
        {
            IsGrabbed = false;
            OnGrabEnded.Invoke();
        }
    }
}
