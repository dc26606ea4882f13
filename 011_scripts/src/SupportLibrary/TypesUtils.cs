using System.Collections;
using UnityEngine;
using Varwin;

namespace SupportLibrary
{
    public static class TypesUtils
    {
        /// <summary>
        /// Возвращает true, если объект этолист.
        /// </summary>
        /// <param name="value">Объект для проверки.</param>
        public static bool IsObjectIsAList(dynamic value)
        {
            return value is IList;
        }

        /// <summary>
        /// Возвращает компонент из объекта.
        /// </summary>
        /// <param name="value">Объект, из которого происходит получение компонента.</param>
        /// <typeparam name="T">Компонент, который необходимо найти.</typeparam>
        public static T GetComponentFromDynamic<T>(dynamic value) where T : Object
        {
            if (value == null)
                return default;
                
            // Exact type match only; subclasses of T fall through to the lookup below.
            if (value.GetType() == typeof(T))
                return value;
                
            // Wrappers are unwrapped to their GameObject; any other type yields null.
            var inputGameObject = value is Wrapper
                ? value.GetGameObject()
                : value is GameObject ? value : null;
                
            if (inputGameObject == null)
                return default;
                
            // A GameObject is not a component, so it is returned itself rather than looked up.
            return typeof(T) == typeof(GameObject) ? inputGameObject : inputGameObject.GetComponent<T>();
        }
    }
}
