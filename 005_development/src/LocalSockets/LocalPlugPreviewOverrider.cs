/*
 * Maps local socket keys to preview objects through two parallel lists on an object that also
 * carries a LocalPlug.
 */
using System.Collections.Generic;
using SupportLibrary.LocalSockets;
using UnityEngine;

namespace LocalSockets
{
    [RequireComponent(typeof(LocalPlug))]
    public class LocalPlugPreviewOverrider: MonoBehaviour
    {
        [field: SerializeField] public List<string> SocketKeys { get; set; } = new List<string>();
        [field: SerializeField] public List<GameObject> PreviewGameObjects { get; set; } = new List<GameObject>();

        public GameObject GetOverrideByKey(string key)
        {
            // IndexOf returns the first match, so with duplicate keys only the first entry counts,
            // and PreviewGameObjects must keep the same order and be at least as long as
            // SocketKeys.
            var index = SocketKeys.IndexOf(key);
            if (index != -1)
            {
                return PreviewGameObjects[index];
            }
            Debug.LogWarning($"Cant find local socket preview override for {key} in {gameObject.name}");
            // An unknown key logs a warning and returns null instead of throwing.
            return null;
        }
    }
    
}
