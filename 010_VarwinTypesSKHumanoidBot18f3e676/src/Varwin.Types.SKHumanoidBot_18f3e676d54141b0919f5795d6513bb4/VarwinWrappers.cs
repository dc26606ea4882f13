/*
 * Exposes a humanoid bot to Varwin's visual logic as two float variables and a jump action. The
 * constructor resolves the bot component and two named network components once, from the object's
 * GameObject. Every getter, setter and action then runs through the DebugUtils try/catch helpers,
 * tied to the descriptor's GameObject. Setters first validate and convert the incoming dynamic
 * value to float; when that fails, they log an error and assign nothing.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Varwin;
using Varwin.Global;
using Varwin.Public;
using Action = Varwin.Public.Action;
using MessageType = Varwin.Public.MessageType;

namespace Varwin.Types.SKHumanoidBot_18f3e676d54141b0919f5795d6513bb4
{
    /// <summary>
    /// Adapter between Varwin's logic blocks and the bot component; it owns no state beyond the
    /// references cached at construction.
    /// </summary>
    public class SKHumanoidBotWrapper: Wrapper
    {		
		
		public readonly VarwinObjectDescriptor VarwinObjectDescriptor;
		public readonly global::Varwin.Types.SKHumanoidBot_18f3e676d54141b0919f5795d6513bb4.SKHumanoidBot HumanoidBotRef;
		public readonly global::Varwin.Types.SKHumanoidBot_18f3e676d54141b0919f5795d6513bb4.SKHumanoidBotNetwork NetworkSyncRef;
		public readonly global::Unity.Netcode.NetworkObject NetworkObjectRef;

		public SKHumanoidBotWrapper(GameObject gameObject)
			: base(gameObject)
		{
			VarwinObjectDescriptor = gameObject.GetComponent<VarwinObjectDescriptor>();
			// Takes the first VarwinObject under the descriptor, counting inactive children too;
			// if that object is not the bot type, the cast throws in the constructor.
			HumanoidBotRef = (global::Varwin.Types.SKHumanoidBot_18f3e676d54141b0919f5795d6513bb4.SKHumanoidBot) VarwinObjectDescriptor.GetComponentInChildren<VarwinObject>(true);
			// Matched by exact component name; when no entry matches, the null-conditional leaves
			// this field null instead of throwing.
			NetworkSyncRef = (global::Varwin.Types.SKHumanoidBot_18f3e676d54141b0919f5795d6513bb4.SKHumanoidBotNetwork) VarwinObjectDescriptor.Components.FirstOrDefault(x => x.Name == "SKHumanoidBotSync_0")?.Component;
			NetworkObjectRef = (global::Unity.Netcode.NetworkObject) VarwinObjectDescriptor.Components.FirstOrDefault(x => x.Name == "NetworkObject_0")?.Component;
		}		
		
		
		/// <summary>
		/// The attribute arguments are localized labels for the block; each null slot is a language
		/// with no label given.
		/// </summary>
		[SourceTypeContainer(typeof(float))]
		[Variable("forward movement", null, null, null, null, null, null, "前進", null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, "의 전방 이동", null, null, null, null, null, null, "движение вперед", null, null, null, null, null, null, null, null, null, null, null)]
		[VariableGroup("movement")]
		public dynamic Forward
		{
			get => DebugUtils.ExecuteFunctionWithTryCatch(() => 
			{
				return HumanoidBotRef.Forward;
			}, VarwinObjectDescriptor.gameObject);
			set
			{
				// Filled by ref during validation and read only on success, so a failed conversion
				// never reaches the bot.
				dynamic convertedValue = null;
				if (Validation.ValidateAndConvert(value, typeof(float), ref convertedValue))
				{
					DebugUtils.ExecuteActionWithTryCatch(() => 
					{
						HumanoidBotRef.Forward = (float) convertedValue;
					}, VarwinObjectDescriptor.gameObject);
				}
				else 
				{
					Debug.LogError(TypeValidationUtils.GetSetterValidateError(this, value, "Forward"));
				}
			}
		}
		
		
		
		/// <summary>
		/// Same validate-then-assign pattern as Forward, applied to the bot's Rotation.
		/// </summary>
		[SourceTypeContainer(typeof(float))]
		[Variable("rotation", null, null, null, null, null, null, "旋轉", null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, "의 회전", null, null, null, null, null, null, "поворот", null, null, null, null, null, null, null, null, null, null, null)]
		[VariableGroup("rotation")]
		public dynamic Rotation
		{
			get => DebugUtils.ExecuteFunctionWithTryCatch(() => 
			{
				return HumanoidBotRef.Rotation;
			}, VarwinObjectDescriptor.gameObject);
			set
			{
				dynamic convertedValue = null;
				if (Validation.ValidateAndConvert(value, typeof(float), ref convertedValue))
				{
					DebugUtils.ExecuteActionWithTryCatch(() => 
					{
						HumanoidBotRef.Rotation = (float) convertedValue;
					}, VarwinObjectDescriptor.gameObject);
				}
				else 
				{
					Debug.LogError(TypeValidationUtils.GetSetterValidateError(this, value, "Rotation"));
				}
			}
		}
		
		
		[Action("jump", null, null, null, null, null, null, "跳", null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, "이(가) 도약", null, null, null, null, null, null, "прыжок", null, null, null, null, null, null, null, null, null, null, null)]
		[ActionGroup("jumping")]
		public void Jump()
		{
			// Jump takes no input, so there is nothing to validate; a thrown exception goes to the
			// helper instead of the caller.
			DebugUtils.ExecuteActionWithTryCatch(() => 
			{
				HumanoidBotRef.Jump();
			}, VarwinObjectDescriptor.gameObject);
		}
		
		
    }
}
