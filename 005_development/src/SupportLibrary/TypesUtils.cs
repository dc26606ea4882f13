using System;
using System.Collections;
using UnityEngine;
using Varwin;
using Object = UnityEngine.Object;

namespace SupportLibrary
{
    public static class TypesUtils
    {
        /// <summary>
        /// Determines whether [is object is a list] [the specified value].
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns><c>true</c> if [is object is a list] [the specified value]; otherwise, <c>false</c>.</returns>
        public static bool IsObjectIsAList(object value)
        {
            // Strings and dictionaries also count as lists here, because both implement
            // IEnumerable.
            return value is IEnumerable ? true : false;
        }

        /// <summary>
        /// Метод перемешивания массива объектов. Стандартный Алгоритм Фишера — Йетса.
        /// </summary>
        /// <param name="array">Массив для перемешивания</param>
        public static System.Collections.Generic.IList<T> Shuffle<T>(this System.Collections.Generic.IList<T> array)
        {
            System.Random rng = new System.Random();
            for (int i = array.Count - 1; i > 0; i--)
            {
                // Next excludes its upper bound, so i + 1 lets j range over 0..i and an item may
                // stay where it is.
                int j = rng.Next(0, i + 1);
                
                T a = array[i];
                T b = array[j];
                
                array[i] = b;
                array[j] = a;
            }
            return array;
        }

        /// <summary>
        /// Accepts a T itself, a Wrapper or a GameObject. Any other value, or a wrapper without an
        /// object, gives default(T).
        /// </summary>
        public static T GetComponentFromDynamic<T>(dynamic value) where T : UnityEngine.Object
        {
            if (value == null) return default(T);

            // Only an exact type match returns here. A subclass of T goes on to the wrapper and
            // GameObject path.
            if (typeof(T) == value.GetType())
            {
                return value;
            }

            var wrapper = value as Wrapper;
            dynamic gameObject = wrapper != null ? wrapper.GetGameObject() : value is GameObject ? value : null;
            
            if (gameObject == null) return default(T);
            
            // GetComponent cannot return a GameObject, so for T = GameObject the object itself is
            // returned.
            return typeof(T) == typeof(GameObject) ? gameObject : gameObject.GetComponent<T>();
        }
    }
}
