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
        private const BindingFlags FieldFlags =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static AutoUIInjectFactory Instance { get; } = new AutoUIInjectFactory();

        public void GetUIInject(IAutoInjectUI target)
        {
            var component = target as Component;
            if (null == component)
            {
                return;
            }

            for (var type = target.GetType(); null != type && typeof(MonoBehaviour) != type; type = type.BaseType)
            {
                foreach (var field in type.GetFields(FieldFlags))
                {
                    var attribute = field.GetCustomAttribute<AutoUIInjectAttribute>();
                    if (null != attribute)
                    {
                        field.SetValue(target, Bind(component.transform, field, attribute));
                    }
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
            var count = Math.Max(0, attribute.EndIndex - attribute.StartIndex + 1);
            var array = Array.CreateInstance(elementType, count);
            for (var i = 0; i < count; ++i)
            {
                var index = attribute.StartIndex + i;
                array.SetValue(Find(root, path.Replace("?", index.ToString()), elementType, field), i);
            }

            return array;
        }

        /// <summary>
        /// The child at the path as the given type (GameObject, Transform or a component), else null
        /// and an error in the log.
        /// </summary>
        private static object Find(Transform root, string path, Type type, FieldInfo field)
        {
            var child = root.Find(path);
            object value = null;
            if (null != child)
            {
                if (typeof(GameObject) == type)
                {
                    value = child.gameObject;
                }
                else if (type.IsInstanceOfType(child))
                {
                    value = child;
                }
                else if (child.GetComponent(type))
                {
                    value = child.GetComponent(type);
                }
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
