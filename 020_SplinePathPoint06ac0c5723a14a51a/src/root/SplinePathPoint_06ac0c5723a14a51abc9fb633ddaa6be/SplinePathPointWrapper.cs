using System.Linq;
using UnityEngine;
using Evvavo.Public;
using Evvavo.Types.SplinePathPoint_06ac0c5723a14a51abc9fb633ddaa6be;

namespace Evvavo.Types.SplinePathPoint_06ac0c5723a14a51abc9fb633ddaa6be
{
    public class SplinePathPointWrapper : Wrapper
    {
        public readonly EvvavoObjectDescriptor EvvavoObjectDescriptor;
        public readonly SplinePathLibrary.SplinePathPointSharedBehaviour SplinePathTargetTransform_0;
        public readonly SplinePathPoint SplinePathPoint_0;
        public readonly SupportLibrary.BaseEditorPreviewBehaviour BaseEditorPreviewBehaviour_0;

        public SplinePathPointWrapper(GameObject gameObject): base(gameObject)
        {
            EvvavoObjectDescriptor = gameObject.GetComponent<EvvavoObjectDescriptor>();
            SplinePathTargetTransform_0 = (SplinePathLibrary.SplinePathPointSharedBehaviour)EvvavoObjectDescriptor.Components.FirstOrDefault(x => x.Name == "SplinePathTargetTransform_0")?.Component;
            SplinePathPoint_0 = (SplinePathPoint)EvvavoObjectDescriptor.GetComponentInChildren<EvvavoObject>(true);
            BaseEditorPreviewBehaviour_0 = (SupportLibrary.BaseEditorPreviewBehaviour)EvvavoObjectDescriptor.Components.FirstOrDefault(x => x.Name == "BaseEditorPreviewBehaviour_0")?.Component;
        }
    }
}
