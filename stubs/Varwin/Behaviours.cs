// Stand-in for Varwin's constructor behaviours, which logic adds to any object with GetBehaviour: interaction
// (its settings, and the events of the host's touches, uses and grabs), motion, rotation, scale, physics, light
// and label. They move, turn and scale the object's transform over simulated time.
using System;
using System.Collections;
using UnityEngine;
using Varwin.Public;

namespace Varwin.Core.Behaviours.ConstructorLib
{
    public class InteractionBehaviour : MonoBehaviour, ITouchStartInteractionAware, ITouchEndInteractionAware,
        IUseStartInteractionAware, IUseEndInteractionAware, IGrabStartInteractionAware, IGrabEndInteractionAware
    {
        public enum Using
        {
            WithoutRestrictions,
            NotUsable
        }

        public enum Touching
        {
            True,
            NotTouchable
        }

        private bool _touching;
        private bool _using;

        public Using UsingSetter { get; set; }
        public Touching TouchingSetter { get; set; }

        public event Action<Wrapper> OnObjectTouched;
        public event Action<object, Wrapper> OnObjectUsed;
        public event Action<object, Wrapper> OnObjectGrabbed;
        public event Action<object, Wrapper> OnObjectUnGrabbed;

        public bool IsTouching() => _touching;
        public bool IsUsing() => _using;

        // A touch or use is refused while its setting is disabled.
        public void OnTouchStart(TouchInteractionContext context)
        {
            if (TouchingSetter == Touching.True)
            {
                _touching = true;
                OnObjectTouched?.Invoke(gameObject.GetWrapper());
            }
        }

        public void OnTouchEnd(TouchInteractionContext context) => _touching = false;

        public void OnUseStart(UseInteractionContext context)
        {
            if (UsingSetter == Using.WithoutRestrictions)
            {
                _using = true;
                OnObjectUsed?.Invoke(context.InteractHand, gameObject.GetWrapper());
            }
        }

        public void OnUseEnd(UseInteractionContext context) => _using = false;
        public void OnGrabStart(GrabInteractionContext context) => OnObjectGrabbed?.Invoke(context.InteractHand, gameObject.GetWrapper());
        public void OnGrabEnd(GrabInteractionContext context) => OnObjectUnGrabbed?.Invoke(context.InteractHand, gameObject.GetWrapper());
    }

    public class MotionBehaviour : MonoBehaviour
    {
        public enum Axis
        {
            X,
            Y,
            Z
        }

        private Vector3 _velocity;

        public float PositionY => transform.position.y;

        public void TeleportTo(Wrapper target) => transform.position = target.GetGameObject().transform.position;

        // Moves on along the axis until stopped.
        public void MoveByAxisWithSpeed(Axis axis, float speed) => _velocity = Direction(axis) * speed;

        // Moves the distance along the axis in the given seconds.
        public IEnumerator MoveByAxisByTime(Axis axis, float time, float distance)
        {
            var start = transform.position;
            for (float t = 0f; t < time; )
            {
                yield return null;
                t += Time.deltaTime;
                transform.position = start + Direction(axis) * (distance * Mathf.Clamp01(t / time));
            }
        }

        public IEnumerator MoveToCoordinatesAtSpeed(Vector3 target, float speed)
        {
            while (transform.position != target)
            {
                yield return null;
                var way = target - transform.position;
                float step = speed * Time.deltaTime;
                transform.position = way.magnitude <= step ? target : transform.position + way / way.magnitude * step;
            }
        }

        internal static Vector3 Direction(Axis axis) => axis == Axis.X ? Vector3.right : axis == Axis.Y ? Vector3.up : Vector3.forward;

        private void Update() => transform.position += _velocity * Time.deltaTime;
    }

    public class RotateBehaviour : MonoBehaviour
    {
        public enum Axis
        {
            X,
            Y,
            Z
        }

        public enum RotationToObjectAroundAxis
        {
            AboutZ
        }

        private Vector3 _angularVelocity;

        public void SetRotation(Vector3 eulerAngles) => transform.rotation = Quaternion.Euler(eulerAngles);

        // Turns on about the axis, in degrees per second, until stopped.
        public void RotateAroundAxisWithSpeed(Axis axis, float speed) => _angularVelocity = Direction(axis) * speed;

        public void StopAnyRotation() => _angularVelocity = Vector3.zero;

        public IEnumerator RotateAroundAxisByAngleWithSpeed(Axis axis, float angle, float speed)
        {
            for (float turned = 0f; turned < angle; )
            {
                yield return null;
                float step = Mathf.Min(speed * Time.deltaTime, angle - turned);
                transform.rotation = Quaternion.AngleAxis(step, Direction(axis)) * transform.rotation;
                turned += step;
            }
        }

        // Turns the object about Z only, so that its up points at the target.
        public void RotateToObjectAtAxis(Wrapper target, RotationToObjectAroundAxis axis)
        {
            var way = target.GetGameObject().transform.position - transform.position;
            var euler = transform.eulerAngles;
            euler.z = Mathf.Atan2(-way.x, way.y) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(euler);
        }

        private static Vector3 Direction(Axis axis) => MotionBehaviour.Direction((MotionBehaviour.Axis)axis);

        private void Update()
        {
            if (_angularVelocity != Vector3.zero)
            {
                transform.rotation = Quaternion.Euler(_angularVelocity * Time.deltaTime) * transform.rotation;
            }
        }
    }

    public class ScaleBehaviour : MonoBehaviour
    {
        public void SetScale(Vector3 scale) => transform.localScale = scale;

        public IEnumerator ScaleUpToForTime(Vector3 scale, float time)
        {
            var start = transform.localScale;
            for (float t = 0f; t < time; )
            {
                yield return null;
                t += Time.deltaTime;
                transform.localScale = Vector3.Lerp(start, scale, t / time);
            }
        }
    }

    public class PhysicsBehaviour : MonoBehaviour
    {
        public enum Gravity
        {
            Enabled,
            Disabled
        }

        public enum Kinematic
        {
            Enabled,
            Disabled
        }

        private Rigidbody Body => GetComponent<Rigidbody>() ?? gameObject.AddComponent<Rigidbody>();

        public Gravity GravitySetter
        {
            set => Body.useGravity = value == Gravity.Enabled;
        }

        public Kinematic KinematicSetter
        {
            set => Body.isKinematic = value == Kinematic.Enabled;
        }
    }

    public class LightBehaviour : MonoBehaviour
    {
        public void ChangeColor(float r, float g, float b, float a)
        {
            foreach (var light in GetComponentsInChildren<Light>(true))
            {
                light.color = new Color(r, g, b, a);
            }
        }
    }

    public class LabelBehaviour : MonoBehaviour
    {
        // The text the object's label shows.
        public string Text { get; set; }
    }
}
