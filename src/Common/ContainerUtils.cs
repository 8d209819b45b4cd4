using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    public static class ContainerUtils
    {
        public static T Last<T>(List<T> list)
        {
            return list[list.Count - 1];
        }

        public static List<T> ToList<T>(this IEnumerable<T> source)
        {
            return new List<T>(source);
        }

        public static T[] ToArray<T>(this IEnumerable<T> source)
        {
            return new List<T>(source).ToArray();
        }

        /// <summary>
        /// Grows the list to size with items from creator; a longer list stays as it is.
        /// </summary>
        public static void Resize<T>(this List<T> list, int size, Func<T> creator)
        {
            while (list.Count < size)
                list.Add(creator());
        }
    }
}
