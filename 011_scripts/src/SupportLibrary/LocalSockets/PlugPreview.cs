/*
 * Shows or hides the preview by toggling its own GameObject's active state.
 */
using UnityEngine;

namespace SupportLibrary.LocalSockets
{
    public class PlugPreview : MonoBehaviour
    {
        public bool IsShown
        {
            get => gameObject.activeSelf;
            set => gameObject.SetActive(value);
        }
    }
}
