/*
 * Keeps a humanoid bot's movement state (forward input, rotation and jumping) in step across the
 * network. On spawn, the server copies the bot's current values into network variables, while
 * clients subscribe to changes. Each fixed step, the server pushes the bot's values into those
 * variables. Each client handler writes the received value back into its local bot, so clients
 * follow the server's bot. Clients remove their handlers when the object is destroyed.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;
using Varwin;
using Varwin.Public;
using Random = System.Random;
 #pragma warning disable 0067 
using Action = Varwin.Public.Action;
namespace Varwin.Types.SKHumanoidBot_18f3e676d54141b0919f5795d6513bb4
{
    public class SKHumanoidBotNetwork: Unity.Netcode.NetworkBehaviour
    {
        public Unity.Netcode.NetworkVariable<float> Forward = new Unity.Netcode.NetworkVariable<float>(0);
        public Unity.Netcode.NetworkVariable<float> Rotation = new Unity.Netcode.NetworkVariable<float>(0);
        public Unity.Netcode.NetworkVariable<bool> Jumping = new Unity.Netcode.NetworkVariable<bool>(false);

        private SKHumanoidBot _humanoidBot;
        /// <summary>
        /// Float changes this small are not written. For example, a bot Forward of 0.5004 against a
        /// stored 0.5 differs by 0.0004, so the stored value stays.
        /// </summary>
        private const float FloatTolerance = 0.001f;

        public override void OnNetworkSpawn()
        {
            _humanoidBot = GetComponent<SKHumanoidBot>();

            // Only the server seeds values. Clients take theirs from the change events.
            if (IsServer)
            {
                Forward.Value = _humanoidBot.Forward;
                Rotation.Value = _humanoidBot.Rotation;
                Jumping.Value = _humanoidBot.Jumping;
            }
            else
            {
                Forward.OnValueChanged += OnForwardChanged;
                Rotation.OnValueChanged += OnRotationChanged;
                Jumping.OnValueChanged += OnJumpingChanged;
            }
        }

        private void OnForwardChanged(float oldValue, float newValue)
        {
            _humanoidBot.Forward = Forward.Value;
        }
        private void OnRotationChanged(float oldValue, float newValue)
        {
            _humanoidBot.Rotation = Rotation.Value;
        }

        private void OnJumpingChanged(bool oldValue, bool newValue)
        {
            _humanoidBot.Jumping = newValue;
        }

        private void FixedUpdate()
        {
            // Clients never write these variables. They only read them through the handlers.
            if (!IsServer) return;

            if (Mathf.Abs(Forward.Value - _humanoidBot.Forward) > FloatTolerance)
            {
                Forward.Value = _humanoidBot.Forward;
            }
            if (Mathf.Abs(Rotation.Value - _humanoidBot.Rotation) > FloatTolerance)
            {
                Rotation.Value = _humanoidBot.Rotation;
            }
            Jumping.Value = _humanoidBot.Jumping;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // The server never subscribed, so it has no handlers to remove.
            if (IsServer)
            {
                return;
            }

            Forward.OnValueChanged -= OnForwardChanged;
            Rotation.OnValueChanged -= OnRotationChanged;
            Jumping.OnValueChanged -= OnJumpingChanged;
        }
    }
}
