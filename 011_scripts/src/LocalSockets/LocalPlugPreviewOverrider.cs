/*
 * Maps socket keys to preview objects through two parallel lists on a component that requires a
 * LocalPlug.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LocalSockets
{
    [RequireComponent(typeof(SupportLibrary.LocalSockets.LocalPlug))]
    public class LocalPlugPreviewOverrider : MonoBehaviour
    {
        [field: SerializeField] public List<String> SocketKeys { get; set; } = new List<string>();
        [field: SerializeField] public List<GameObject> PreviewGameObjects { get; set; } = new List<GameObject>();

        public GameObject GetOverrideByKey(string key)
        {
            // A key's position in SocketKeys indexes PreviewGameObjects, so the lists must stay
            // aligned. A duplicate key resolves to its first entry.
            int index = SocketKeys.IndexOf(key);
            if (index != -1)
            {
                return PreviewGameObjects[index];
            }

            Debug.LogWarning("Cant find local socket preview override for " + key + " in " + gameObject.name);
            return null;
        }
    }
}
