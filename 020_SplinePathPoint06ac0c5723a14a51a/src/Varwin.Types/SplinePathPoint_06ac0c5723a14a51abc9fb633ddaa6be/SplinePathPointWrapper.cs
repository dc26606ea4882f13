/*
 * Gives typed access to a spline path point object's parts: the constructor reads the
 * VarwinObjectDescriptor from the GameObject, then fills each readonly field once by name lookup
 * or hierarchy search.
 */
using System.Linq;
using UnityEngine;
using Varwin.Public;
using Varwin.Types.SplinePathPoint_06ac0c5723a14a51abc9fb633ddaa6be;

namespace Varwin.Types.SplinePathPoint_06ac0c5723a14a51abc9fb633ddaa6be
{
    public class SplinePathPointWrapper : Wrapper
    {
        public readonly VarwinObjectDescriptor VarwinObjectDescriptor;
        public readonly SplinePathLibrary.SplinePathPointSharedBehaviour SplinePathTargetTransform_0;
        public readonly SplinePathPoint SplinePathPoint_0;
        public readonly SupportLibrary.BaseEditorPreviewBehaviour BaseEditorPreviewBehaviour_0;

        public SplinePathPointWrapper(GameObject gameObject): base(gameObject)
        {
            VarwinObjectDescriptor = gameObject.GetComponent<VarwinObjectDescriptor>();
            // A missing name leaves the field null through the ?. operator; a component of another
            // type under that name makes the cast throw.
            SplinePathTargetTransform_0 = (SplinePathLibrary.SplinePathPointSharedBehaviour)VarwinObjectDescriptor.Components.FirstOrDefault(x => x.Name == "SplinePathTargetTransform_0")?.Component;
            // Searches inactive children too; the cast throws if the first VarwinObject found is
            // not a SplinePathPoint.
            SplinePathPoint_0 = (SplinePathPoint)VarwinObjectDescriptor.GetComponentInChildren<VarwinObject>(true);
            BaseEditorPreviewBehaviour_0 = (SupportLibrary.BaseEditorPreviewBehaviour)VarwinObjectDescriptor.Components.FirstOrDefault(x => x.Name == "BaseEditorPreviewBehaviour_0")?.Component;
        }
    }
}
