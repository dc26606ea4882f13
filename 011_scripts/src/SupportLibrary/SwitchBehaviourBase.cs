/*
 * Base behaviour that steps a switch through a fixed number of states when the configured input
 * event arrives. Touch-end, use-end and pointer-click callbacks each forward to one internal step
 * only when they match the selected control method. The step computes the next index by cycling or
 * bouncing, then hands it to the subclass through SetState. CanBeSwitched gates every step, and
 * StatesCount must hold the number of states before switching, because both modes treat
 * StatesCount - 1 as the last index.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Varwin.Public;

namespace SupportLibrary
{
    /// <summary>
    /// When this component is added, Unity requires a Collider on the same GameObject.
    /// </summary>
    [RequireComponent(typeof(Collider))]
    public abstract class SwitchBehaviourBase : MonoBehaviour, ITouchEndAware, IVarwinInputAware, IUseEndAware, IPointerClickAware
    {
        /// <summary>
        /// Selects which of the three input callbacks triggers a switch; the other two return
        /// without effect.
        /// </summary>
        [SerializeField] 
        private SwitchControlMethod _switchControlMethod;
        /// <summary>
        /// Selects whether the index wraps back to zero or reverses at each end.
        /// </summary>
        [SerializeField]
        private SwitchCycleBehaviour _switchCycleBehaviour;
        
        public UnityEvent<int> OnStateSwitched;
        public bool CanBeSwitched { get; set; } // Нужна, чтобы запретить свитчить с другой стороны
        public int StatesCount { get; internal set; }
        public int CurrentStateIndex { get; private set; } // Не может быть установлен из вне: начало цикла полностью конолируется методом SwitchState
        
        /// <summary>
        /// Starts as Forward, the first enum value, so ping-pong first moves upward.
        /// </summary>
        private PingPongDirection _pingPongDirection;
        public abstract void SetState(int stateIndex);
        private void SwitchState()
        {
            if (!CanBeSwitched)
            {
                return;
            }
            switch (_switchCycleBehaviour)
            {
                case SwitchCycleBehaviour.Cycle:
                    // With three states the index goes 0, 1, 2, 0.
                    CurrentStateIndex = CurrentStateIndex == StatesCount - 1 ? 0 : CurrentStateIndex + 1;
                    break;
                case SwitchCycleBehaviour.PingPong:
                    if (_pingPongDirection == PingPongDirection.Forward)
                    {
                        switch (CurrentStateIndex)
                        {
                            // Reaching the last index while going forward steps back one and
                            // reverses, so three states give 0, 1, 2, 1, 0, 1.
                            case var _ when CurrentStateIndex == StatesCount - 1 && _pingPongDirection == PingPongDirection.Forward:
                                CurrentStateIndex--;
                                _pingPongDirection = PingPongDirection.Backward;
                                break;
                            default:
                                CurrentStateIndex++;
                                break;
                        }
                    }
                    else
                    {
                        switch (CurrentStateIndex)
                        {
                            case 0:
                                CurrentStateIndex++;
                                _pingPongDirection = PingPongDirection.Forward;
                                break;
                            default:
                                CurrentStateIndex--;
                                break;
                        }
                    }
                    // The clamp keeps a single state valid: stepping back from index 0 gives -1,
                    // which is clamped to 0.
                    CurrentStateIndex = Mathf.Clamp(CurrentStateIndex, 0, StatesCount - 1);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // The subclass applies the new index; the index is stored before this call.
            SetState(CurrentStateIndex);
        }
        
        /// <summary>
        /// Проверка возможности сменить стейт на указанный
        /// </summary>
        protected bool CheckSwitchStateAbility(int stateIndex)
        {
            // An index inside 0 to StatesCount - 1 is accepted only while switching is allowed; an
            // out-of-range index is logged as an error and refused.
            if (stateIndex >= 0 && stateIndex <= StatesCount - 1)
            {
                return CanBeSwitched;
            }
            Debug.LogError($"[SwitchBehaviourBase] Can't set state with index {stateIndex}: index out of range");
            return false;
        }

        public void OnTouchEnd()
        {
            // Each callback ignores its event unless it matches the configured control method.
            if (_switchControlMethod != SwitchControlMethod.OnTouch)
            {
                return;
            }
            SwitchState();
        }

        public void OnUseEnd()
        {
            if (_switchControlMethod != SwitchControlMethod.OnUse)
            {
                return;
            }
            SwitchState();
        }
        
        public void OnPointerClick()
        {
            if (_switchControlMethod != SwitchControlMethod.OnPointer)
            {
                return;
            }
            SwitchState();
        }
        private enum PingPongDirection
        {
            Forward,
            Backward
        }
    }
}
