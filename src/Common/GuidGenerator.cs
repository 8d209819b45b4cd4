using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// Gives ids that are unique per ObjectType: the type sits in the top byte, a counter below.
    /// </summary>
    public class GuidGenerator
    {
        private readonly Dictionary<ObjectType, ulong> _counters = new Dictionary<ObjectType, ulong>();

        public ulong GenerateGUID(ObjectType type)
        {
            _counters.TryGetValue(type, out var counter);
            _counters[type] = ++counter;
            return ((ulong)type << 56) | counter;
        }
    }
}
