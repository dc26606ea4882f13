/*
 * Raises OnUpdated for its listeners: UpdateHierarchy passes rebuildHierarchy as true, and
 * UpdatePointTransform passes false. With no subscribers, both calls do nothing.
 */
using UnityEngine;

namespace SplinePathLibrary
{
    public class SplineManagerSharedBehaviour : MonoBehaviour
    {
        public delegate void UpdateEventHandler(bool rebuildHierarchy);

        public event UpdateEventHandler OnUpdated;

        public void UpdateHierarchy()
        {
            OnUpdated?.Invoke(rebuildHierarchy: true);
        }

        public void UpdatePointTransform()
        {
            OnUpdated?.Invoke(rebuildHierarchy: false);
        }
    }
}
