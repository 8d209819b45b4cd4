/*
 * GetUIInject walks the target's public instance fields. For each one marked with the attribute,
 * Bind works out the path and Find resolves it under the target's transform, and the result is
 * written back into the field. Array fields get one Find per index. A failed lookup stores null
 * and logs an error instead of throwing.
 */
using System;
using System.Reflection;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Binds the [AutoUIInject] fields of a component to the children of its GameObject.
    /// </summary>
    public class AutoUIInjectFactory
    {
        public static AutoUIInjectFactory Instance { get; } = new AutoUIInjectFactory();

        public void GetUIInject(IAutoInjectUI target)
        {
            // The target must be a Component; the cast throws otherwise.
            var root = ((Component)target).transform;
            foreach (var field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                var attribute = field.GetCustomAttribute<AutoUIInjectAttribute>();
                if (null != attribute)
                {
                    field.SetValue(target, Bind(root, field, attribute));
                }
            }
        }

        private static object Bind(Transform root, FieldInfo field, AutoUIInjectAttribute attribute)
        {
            var path = attribute.Path ?? field.Name;
            if (!attribute.IsArray)
            {
                return Find(root, path, field.FieldType, field);
            }

            var elementType = field.FieldType.GetElementType();
            // Both ends are included: StartIndex 0 and EndIndex 2 give a length of 3, filled from
            // the path with '?' replaced by 0, 1 and 2.
            var array = Array.CreateInstance(elementType, attribute.EndIndex - attribute.StartIndex + 1);
            for (var i = 0; i < array.Length; ++i)
            {
                var index = attribute.StartIndex + i;
                array.SetValue(Find(root, path.Replace("?", index.ToString()), elementType, field), i);
            }

            return array;
        }

        /// <summary>
        /// The child at the path as the given type (GameObject or a component), else null and an
        /// error in the log.
        /// </summary>
        private static object Find(Transform root, string path, Type type, FieldInfo field)
        {
            var child = root.Find(path);
            object value = null;
            if (null != child)
            {
                // GameObject is not a component, so it is taken directly; any other type goes
                // through GetComponent.
                value = typeof(GameObject) == type ? child.gameObject : (object)child.GetComponent(type);
            }

            if (null == value)
            {
                LogManager.LogError("AutoUIInject can't find ", type.Name, " at ", path, " for ",
                    field.DeclaringType.Name, ".", field.Name, " under ", root.name);
            }

            return value;
        }
    }
}
