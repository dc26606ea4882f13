using UnityEngine;

namespace SupportLibrary
{
    /// <summary>
    /// Switch whose states are game objects: only the object of the current state is active.
    /// </summary>
    public class GameObjectSwitchBehaviour : SwitchBehaviourBase
    {
        public GameObject[] States;

        private void Awake()
        {
            // StatesCount is taken once here, so States must be assigned before Awake.
            StatesCount = States.Length;
        }

        public override void SetState(int stateIndex)
        {
            if (!CheckSwitchStateAbility(stateIndex))
                return;

            // Exactly the object at stateIndex stays active.
            for (var i = 0; i < States.Length; i++)
                States[i].SetActive(i == stateIndex);

            OnStateSwitched?.Invoke(stateIndex);
        }
    }
}
