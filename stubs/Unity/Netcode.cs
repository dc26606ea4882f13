// Stand-in for Unity Netcode: no transport. The host spawns a network object as the server or as a
// client; a value set on a network variable raises its change, as a received update would.
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Netcode
{
    public class NetworkObject : MonoBehaviour
    {
        // The host's call: the object appears on the network, here on the server or on a client.
        public void Spawn(bool asServer)
        {
            foreach (var behaviour in GetComponents<NetworkBehaviour>())
            {
                behaviour.IsServer = asServer;
                behaviour.OnNetworkSpawn();
            }
        }
    }

    public abstract class NetworkBehaviour : MonoBehaviour
    {
        public bool IsServer { get; internal set; }

        public virtual void OnNetworkSpawn()
        {
        }

        public virtual void OnDestroy()
        {
        }
    }

    public class NetworkVariable<T>
    {
        public delegate void OnValueChangedDelegate(T previousValue, T newValue);

        private T _value;

        public NetworkVariable(T value = default)
        {
            _value = value;
        }

        public OnValueChangedDelegate OnValueChanged;

        public T Value
        {
            get => _value;
            // Any caller may set it here; Netcode by default lets only the server write.
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value))
                {
                    return;
                }

                var previous = _value;
                _value = value;
                OnValueChanged?.Invoke(previous, value);
            }
        }
    }
}
