// Stand-in for what Varwin's wrappers use to show their members to Blockly logic: the block attributes
// (read by the editor, not here), the value validation that a block's value passes before a wrapper
// uses it, and the error handling of wrapper calls.
using System;
using UnityEngine;
using Varwin;

namespace Varwin.Public
{
    // One name per language, as the editor shows them.
    [AttributeUsage(AttributeTargets.Method)]
    public class Action : Attribute
    {
        public Action(params string[] names)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class CheckerAttribute : Attribute
    {
        public CheckerAttribute(params string[] names)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class VariableAttribute : Attribute
    {
        public VariableAttribute(params string[] names)
        {
        }
    }

    public class LogicTooltipAttribute : Attribute
    {
        public LogicTooltipAttribute(params string[] texts)
        {
        }
    }

    public class ActionGroupAttribute : Attribute
    {
        public ActionGroupAttribute(string name)
        {
        }
    }

    public class VariableGroupAttribute : Attribute
    {
        public VariableGroupAttribute(string name)
        {
        }
    }

    // The type of value a block slot takes.
    public class SourceTypeContainerAttribute : Attribute
    {
        public SourceTypeContainerAttribute(Type type)
        {
        }
    }

    // Named by the wrappers' usings; nothing is used from them.
    public enum LightType
    {
    }

    public enum MessageType
    {
    }
}

namespace Varwin.WWW
{
    public static class Validation
    {
        // A value of the type passes as it is; a number converts to another number type.
        public static bool ValidateAndConvert(object value, Type type, out dynamic converted)
        {
            converted = value;
            if (type.IsInstanceOfType(value))
            {
                return true;
            }

            if (value is IConvertible && !(value is string || value is bool || value is char) && type.IsPrimitive)
            {
                converted = Convert.ChangeType(value, type);
                return true;
            }

            return false;
        }
    }
}

namespace Varwin.Global
{
    // The form the older wrappers call.
    public static class Validation
    {
        public static bool ValidateAndConvert(object value, Type type, ref dynamic converted) =>
            WWW.Validation.ValidateAndConvert(value, type, out converted);
    }
}

public static class TypeValidationUtils
{
    public static string GetMethodValidateError(Wrapper wrapper, object value, string method, int argument) =>
        $"{wrapper.GetType().Name}.{method}: argument {argument} ({value ?? "null"}) has the wrong type";

    public static string GetSetterValidateError(Wrapper wrapper, object value, string variable) =>
        $"{wrapper.GetType().Name}.{variable}: {value ?? "null"} has the wrong type";
}

// A failing wrapper call is logged with its object and does not stop the logic.
public static class DebugUtils
{
    public static void ExecuteActionWithTryCatch(System.Action action, GameObject gameObject)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Debug.LogError($"{gameObject.name}: {e.Message}");
        }
    }

    public static T ExecuteFunctionWithTryCatch<T>(Func<T> function, GameObject gameObject)
    {
        try
        {
            return function();
        }
        catch (Exception e)
        {
            Debug.LogError($"{gameObject.name}: {e.Message}");
            return default;
        }
    }
}
