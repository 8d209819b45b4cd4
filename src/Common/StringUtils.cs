using System;

namespace com.bribevex.Common
{
    public static class StringUtils
    {
        /// <summary>
        /// The enum member with that name, else defaultValue.
        /// </summary>
        public static T ToEnum<T>(string value, T defaultValue) where T : struct, Enum
        {
            return Enum.TryParse(value, out T result) && Enum.IsDefined(typeof(T), result) ? result : defaultValue;
        }
    }
}
