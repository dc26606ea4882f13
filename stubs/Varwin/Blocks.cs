// Stand-in for the functions Varwin's Blockly blocks compile to. Blockly's rules: numbers compare by value
// whatever their type, an unset number counts as 0, list positions are 0-based in GetItem / SetItem and
// 1-based in GetItemIndexOf (0 when absent), and RandomInt includes both ends.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace Varwin
{
    public static class VCompare
    {
        public static bool NotEmpty(object value) => value is bool flag ? flag : value != null;

        public static new bool Equals(object a, object b) => IsNumber(a) && IsNumber(b) ? VMath.ToNumber(a) == VMath.ToNumber(b) : object.Equals(a, b);
        public static bool Less(object a, object b) => VMath.ToNumber(a) < VMath.ToNumber(b);
        public static bool GreaterOrEquals(object a, object b) => VMath.ToNumber(a) >= VMath.ToNumber(b);

        private static bool IsNumber(object value) => value is IConvertible && !(value is string || value is bool || value is char);
    }

    public static class VMath
    {
        public static double Sum(object a, object b) => ToNumber(a) + ToNumber(b);
        public static int RandomInt(object from, object to) => UnityEngine.Random.Range((int)ToNumber(from), (int)ToNumber(to) + 1);
        public static float RandomFloat() => UnityEngine.Random.value;

        internal static double ToNumber(object value) => value == null ? 0 : Convert.ToDouble(value);
    }

    public static class VList
    {
        // The item at the index; removed from the list when remove is set.
        public static dynamic GetItem(dynamic list, object index, bool remove)
        {
            int at = (int)VMath.ToNumber(index);
            var item = list[at];
            if (remove)
            {
                list.RemoveAt(at);
            }

            return item;
        }

        // Puts the value at the index, inserted before the item there when insert is set.
        public static void SetItem(dynamic list, object index, object value, bool insert)
        {
            int at = (int)VMath.ToNumber(index);
            if (insert)
            {
                list.Insert(at, value);
            }
            else
            {
                list[at] = value;
            }
        }

        public static dynamic GetRandomItem(dynamic list, bool remove) => GetItem(list, UnityEngine.Random.Range(0, (int)list.Count), remove);

        public static int GetItemIndexOf(IEnumerable list, object item) => list.Cast<object>().ToList().IndexOf(item) + 1;
    }

    public static class VString
    {
        public static string Concat(params object[] parts) => string.Concat(parts.Select(ConvertToString));
        public static string ConvertToString(object value) => value?.ToString() ?? "";
    }

    public static class DynamicCast
    {
        public static float ConvertToFloat(object value) => (float)VMath.ToNumber(value);

        public static Vector3 ConvertToVector3(object x, object y, object z) => new Vector3(ConvertToFloat(x), ConvertToFloat(y), ConvertToFloat(z));
    }
}
