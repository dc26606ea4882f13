/*
 * Base component for multi-state switches that advance one state per player interaction.
 * Serialized fields choose which interaction triggers a switch (touch end, use end or pointer
 * click) and whether states wrap or bounce; SwitchState computes the next index and passes it to
 * the derived SetState. Derived classes must set StatesCount and CanBeSwitched, and can call
 * CheckSwitchStateAbility to validate an index before applying it.
 */
using System;
using UnityEngine;
using Varwin;
using Varwin.Public;

namespace SupportLibrary
{
    [RequireComponent(typeof(Collider))]
    public abstract class SwitchBehaviourBase : MonoBehaviour, ITouchEndInteractionAware, IVarwinInputAware, IUseEndInteractionAware, IPointerClickInteractionAware
    {
        [SerializeField] private SwitchControlMethod _switchControlMethod;
        [SerializeField] private SwitchCycleBehaviour _switchCycleBehaviour = SwitchCycleBehaviour.Cycle;

        public UnityEngine.Events.UnityEvent<int> OnStateSwitched;
        
        public bool CanBeSwitched { get; set; }
        public int StatesCount { get; internal set; }
        public int CurrentStateIndex { get; private set; }

        /// <summary>
        /// Kept between switches so PingPong mode remembers which way it was moving.
        /// </summary>
        private PingPongDirection _pingPongDirection = PingPongDirection.Forward;
        
        public abstract void SetState(int stateIndex);
        
        private void SwitchState()
        {
            // When switching is disabled, the index, direction and state all stay unchanged.
            if (!CanBeSwitched)
            {
                return;
            }

            switch (_switchCycleBehaviour)
            {
                case SwitchCycleBehaviour.Cycle:
                    // With 3 states the index runs 0, 1, 2, 0, 1 and so on.
                    CurrentStateIndex = CurrentStateIndex == StatesCount - 1 ? 0 : CurrentStateIndex + 1;
                    break;
                case SwitchCycleBehaviour.PingPong:
                    // With 3 states starting at 0 the sequence is 1, 2, 1, 0, 1: at either end the
                    // direction flips and the index steps away at once, so an end state is not
                    // repeated. Max and Min keep a single-state switch at index 0.
                    if (_pingPongDirection == PingPongDirection.Forward)
                    {
                        if (CurrentStateIndex == StatesCount - 1)
                        {
                            CurrentStateIndex = Math.Max(CurrentStateIndex - 1, 0);
                            _pingPongDirection = PingPongDirection.Backward;
                        }
                        else
                        {
                            CurrentStateIndex++;
                        }
                    }
                    else
                    {
                        // ReSharper disable once MergeIntoPattern
                        if (CurrentStateIndex == 0)
                        {
                            CurrentStateIndex = Math.Min(CurrentStateIndex + 1, StatesCount - 1);
                            _pingPongDirection = PingPongDirection.Forward;
                        }
                        else
                        {
                            CurrentStateIndex--;
                        }
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // SetState is called after every permitted switch, even when the index is unchanged,
            // as with a single state.
            SetState(CurrentStateIndex);
        }
        
        private enum PingPongDirection
        {
            Forward,
            Backward
        }
        
        protected bool CheckSwitchStateAbility(int stateIndex)
        {
            // Indexes outside 0 to StatesCount-1 are logged as errors and rejected; an index in
            // range is accepted only while CanBeSwitched is true.
            if (stateIndex < 0 || stateIndex > StatesCount - 1)
            {
                Debug.LogError($"[SwitchBehaviourBase] Can't set state with index {stateIndex}: index out of range");
                return false;
            }

            return CanBeSwitched;
        }

        public void OnTouchEnd(TouchInteractionContext context)
        {
            // Each handler ignores its event unless it matches the configured control method, so
            // only one interaction kind can switch the object.
            if (_switchControlMethod != SwitchControlMethod.OnTouch)
            {
                return;
            }
            
            SwitchState();
        }

        public void OnUseEnd(UseInteractionContext context)
        {
            if (_switchControlMethod != SwitchControlMethod.OnUse)
            {
                return;
            }
            
            SwitchState();
        }

        public void OnPointerClick(PointerInteractionContext context)
        {
            if (_switchControlMethod != SwitchControlMethod.OnPointer)
            {
                return;
            }

            SwitchState();
        }
    }
}
