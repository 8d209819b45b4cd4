using System;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Binds a field to a child: [AutoUIInject] at the field's name, [AutoUIInject("a/b")] at a path,
    /// [AutoUIInject("a/b?", 0, 2)] an array with one child per index, '?' replaced by the index.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class AutoUIInjectAttribute : Attribute
    {
        public string Path { get; private set; }

        public int StartIndex { get; private set; }

        public int EndIndex { get; private set; }

        public bool IsArray { get; private set; }

        public AutoUIInjectAttribute()
        {
        }

        public AutoUIInjectAttribute(string path)
        {
            Path = path;
        }

        /// <summary>
        /// Both indices are included.
        /// </summary>
        public AutoUIInjectAttribute(string path, int startIndex, int endIndex)
        {
            Path = path;
            StartIndex = startIndex;
            EndIndex = endIndex;
            IsArray = true;
        }
    }
}
