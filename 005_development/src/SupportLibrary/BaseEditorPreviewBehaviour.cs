/*
 * An empty MonoBehaviour; on an object it adds no behaviour of its own.
 */
using UnityEngine;

namespace SupportLibrary
{
    public class BaseEditorPreviewBehaviour : MonoBehaviour
    {
    }
}
