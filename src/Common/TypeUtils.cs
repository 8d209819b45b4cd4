using System;

namespace com.bribevex.Common
{
    public static class TypeUtils
    {
        public static bool IsEnumDefined<T>(this T value) where T : struct, Enum
        {
            return Enum.IsDefined(typeof(T), value);
        }

        /// <summary>
        /// The value -1 of the enum type, which no game enum defines.
        /// </summary>
        public static T GetEnumInvalid<T>() where T : struct, Enum
        {
            return (T)Enum.ToObject(typeof(T), -1);
        }
    }
}
