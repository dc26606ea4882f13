/*
 * Exposes a target-indicator object to the Varwin logic layer as a wrapper around a single
 * GameObject. The constructor resolves the TargetIndicator behaviour and several named UI
 * components once from the object's VarwinObjectDescriptor and keeps them in readonly fields. Each
 * public checker and action then forwards to that TargetIndicator through the base class's
 * ExecuteFunctionWithTryCatch or ExecuteActionWithTryCatch helper, passing the descriptor's
 * GameObject. Checkers hand over private _Internal methods as delegates, while actions use inline
 * lambdas. SetTarget validates its argument before forwarding, and SetTargetObject passes its
 * argument through unchanged.
 */
using System;
using System.Linq;
using Varwin.Public;
using Varwin.WWW;
using UnityEngine;
using UnityEngine.UI;
using static DebugUtils;
using static TypeValidationUtils;
using Action = Varwin.Public.Action;

namespace Varwin.Types.TargetIndicator_bde9c98a1f8a4468984e216f8530a3ae
{
    public class TargetIndicatorWrapper : Wrapper
    {
        public readonly VarwinObjectDescriptor VarwinObjectDescriptor;
        /// <summary>
        /// Filled with the first VarwinObject found on the descriptor's object or its children and
        /// cast to TargetIndicator, so every action and checker below depends on it.
        /// </summary>
        public readonly TargetIndicator ArrowToTarget_0;
        /// <summary>
        /// This and the next three fields stay null when the descriptor's Components list has no
        /// entry with the matching Name, because FirstOrDefault and the ?. operator yield null and
        /// casting null succeeds.
        /// </summary>
        public readonly CanvasScaler CanvasScaler_0;
        public readonly GraphicRaycaster GraphicRaycaster_0;
        public readonly Image Image_0;
        public readonly SupportLibrary.BaseEditorPreviewBehaviour BaseEditorPreviewBehaviour_0;


        public TargetIndicatorWrapper(GameObject gameObject) : base(gameObject)
        {
            VarwinObjectDescriptor = gameObject.GetComponent<VarwinObjectDescriptor>();
    		// Passing true makes the search include inactive children. The cast throws
    		// InvalidCastException if the first VarwinObject found is not a TargetIndicator.
    		ArrowToTarget_0 = (TargetIndicator)VarwinObjectDescriptor.GetComponentInChildren<VarwinObject>(true);
    		// Components are matched by their registered Name string, so renaming an entry on the
    		// descriptor silently leaves the field null.
    		CanvasScaler_0 = (CanvasScaler)VarwinObjectDescriptor.Components.FirstOrDefault(x => x.Name == "CanvasScaler_0")?.Component;
    		GraphicRaycaster_0 = (GraphicRaycaster)VarwinObjectDescriptor.Components.FirstOrDefault(x => x.Name == "GraphicRaycaster_0")?.Component;
    		Image_0 = (Image)VarwinObjectDescriptor.Components.FirstOrDefault(x => x.Name == "Image_0")?.Component;
    		BaseEditorPreviewBehaviour_0 = (SupportLibrary.BaseEditorPreviewBehaviour)VarwinObjectDescriptor.Components.FirstOrDefault(x => x.Name == "BaseEditorPreviewBehaviour_0")?.Component;
        }


        #region Methods

        [Checker("Is arrow active",
            null, null, null, null, null, null,
            "箭頭是否激活",
            null, null, null, null, null, null, null, null, null, null, null, null, null, null,
            "화살표가 활성화되어 있습니까",
            null, null, null, null, null, null,
            "Отображается ли стрелка",
            null, null, null, null, null, null, null, null, null, null, null)]
        public bool IsActive()
        {
            // The result comes from TargetIndicator.IsActive through the helper, with the
            // descriptor's GameObject passed alongside.
            return ExecuteFunctionWithTryCatch(IsActive_Internal, VarwinObjectDescriptor.gameObject);
        }
        

        [Checker("Is user watch to target",
            null, null, null, null, null, null,
            "用戶觀看目標",
            null, null, null, null, null, null, null, null, null, null, null, null, null, null,
            "타겟팅할 사용자 보기",
            null, null, null, null, null, null,
            "Смотрит ли пользователь на цель",
            null, null, null, null, null, null, null, null, null, null, null)]
        public bool IsCameraSeeTarget()
        {
            // The answer is computed by TargetIndicator.IsCameraSeeTarget, and this wrapper adds
            // no visibility logic of its own.
            return ExecuteFunctionWithTryCatch(IsCameraSeeTarget_Internal, VarwinObjectDescriptor.gameObject);
        }
                
    
        /// <summary>
        /// TurnOn and TurnOff carry the same ActionGroup name, so the logic layer can treat them as
        /// one group of setters.
        /// </summary>
        [ActionGroup("activitySetters")]
        [Action("Turn on arrow",
            null, null, null, null, null, null,
            "點亮箭",
            null, null, null, null, null, null, null, null, null, null, null, null, null, null,
            "화살표 켜기",
            null, null, null, null, null, null,
            "Включить стрелку",
            null, null, null, null, null, null, null, null, null, null, null)]
        public void TurnOn()
        {
            ExecuteActionWithTryCatch(() => ArrowToTarget_0.TurnOn(), VarwinObjectDescriptor.gameObject);
        }
    
    
        [ActionGroup("activitySetters")]
        [Action("Turn off arrow",
            null, null, null, null, null, null,
            "熄滅箭",
            null, null, null, null, null, null, null, null, null, null, null, null, null, null,
            "화살표 끄기",
            null, null, null, null, null, null,
            "Выключить стрелку",
            null, null, null, null, null, null, null, null, null, null, null)]
        public void TurnOff()
        {
            ExecuteActionWithTryCatch(() => ArrowToTarget_0.TurnOff(), VarwinObjectDescriptor.gameObject);
        }
    
    
        [Action("Set target",
            null, null, null, null, null, null,
            "設定目标",
            null, null, null, null, null, null, null, null, null, null, null, null, null, null,
            "목표 설정",
            null, null, null, null, null, null,
            "Задать цель",
            null, null, null, null, null, null, null, null, null, null, null)]
        public void SetTarget([SourceTypeContainer(typeof(Wrapper))] dynamic newTarget)
        {
            // ValidateAndConvert checks the dynamic argument against Wrapper and returns the
            // converted value through the out parameter.
            if (!Validation.ValidateAndConvert(newTarget, typeof(Wrapper), out dynamic __converted_newTarget))
    		{
                // The final 0 is the position of the failing parameter, and the early return means
                // the arrow's target stays as it was.
                Debug.LogError(TypeValidationUtils.GetMethodValidateError(this, newTarget, "SetTarget", 0));
                return;
            }
            
            // The cast to Wrapper is applied to the validated value, not to the raw argument.
            ExecuteActionWithTryCatch(() => ArrowToTarget_0.SetTarget((Wrapper)__converted_newTarget), VarwinObjectDescriptor.gameObject);
        }
    
    
    
    	[Action("Set as target",
            null, null, null, null, null, null,
            null,
            null, null, null, null, null, null, null, null, null, null, null, null, null, null,
            null,
            null, null, null, null, null, null,
            "Задать как цель",
            null, null, null, null, null, null, null, null, null, null, null)]
        [LogicTooltip("Set as a target GameObject or MonoBehaviour.",
            null, null, null, null, null, null,
            null,
            null, null, null, null, null, null, null, null, null, null, null, null, null, null,
            null,
            null, null, null, null, null, null,
            "Задать как цель GameObject или MonoBehaviour.",
            null, null, null, null, null, null, null, null, null, null, null)]
        public void SetTargetObject(dynamic newTarget)
        {
            // No validation happens here, so the dynamic value reaches
            // TargetIndicator.SetTargetObject as is, and any type handling is left to that method.
            ExecuteActionWithTryCatch(() => ArrowToTarget_0.SetTargetObject(newTarget), VarwinObjectDescriptor.gameObject);
        }
        
        #endregion
    
        #region Wrapper methods implementation
    
        
        /// <summary>
        /// This and the next method exist so the checkers can pass a plain method delegate to
        /// ExecuteFunctionWithTryCatch.
        /// </summary>
        private bool IsActive_Internal() => ArrowToTarget_0.IsActive();

        private bool IsCameraSeeTarget_Internal() => ArrowToTarget_0.IsCameraSeeTarget();

        #endregion
    }
}
