using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Systems.Helpers.Extentions
{
    /// <summary>
    /// Small helpers the systems call on values, strings and collections.
    /// </summary>
    public static class LoggingExtentions
    {
        /// <summary>
        /// Logs the value, prefixed with the tag when one is given.
        /// </summary>
        public static void WriteToLogger(this object message, string tag = null)
        {
            Debug.Log(string.IsNullOrEmpty(tag) ? message : $"[{tag}] {message}");
        }

        public static string FormatString(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        /// <summary>
        /// A random entry of the array.
        /// </summary>
        public static T Random<T>(this T[] array)
        {
            return array[UnityEngine.Random.Range(0, array.Length)];
        }

        /// <summary>
        /// A random entry of the list, or the default value when the list is empty.
        /// </summary>
        public static T RandomPick<T>(this List<T> list)
        {
            return list.Count == 0 ? default : list[UnityEngine.Random.Range(0, list.Count)];
        }

        /// <summary>
        /// Destroys the object, or the GameObject of a component; an object already destroyed is left alone.
        /// </summary>
        public static void Destroy(this Object obj)
        {
            if (obj)
            {
                Object.Destroy(obj is Component component ? component.gameObject : obj);
            }
        }
    }
}
