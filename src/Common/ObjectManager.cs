using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// An object that ObjectManager keeps by its id and ticks.
    /// </summary>
    public interface IManagedObject
    {
        ulong Guid { get; }

        /// <summary>
        /// Returns false when the object is done, and the manager then destroys it.
        /// </summary>
        bool Tick(float deltaTime);
    }

    /// <summary>
    /// Keeps objects by their GUID, ticks them each frame and destroys them.
    /// </summary>
    public class ObjectManager<T> where T : class, IManagedObject
    {
        private readonly Dictionary<ulong, T> _objects = new Dictionary<ulong, T>();

        public void Add(T obj)
        {
            _objects.Add(obj.Guid, obj);
        }

        /// <summary>
        /// Objects added during a tick run from the next one; an object destroyed during a tick
        /// is not ticked any more.
        /// </summary>
        public void Tick(float deltaTime)
        {
            foreach (var obj in new List<T>(_objects.Values))
            {
                if (_objects.ContainsKey(obj.Guid) && !obj.Tick(deltaTime))
                    DestroyObject(obj.Guid);
            }
        }

        /// <summary>
        /// Unknown ids are ignored.
        /// </summary>
        public void DestroyObject(ulong guid)
        {
            if (_objects.TryGetValue(guid, out var obj))
                DestroyObjectReally(obj);
        }

        protected virtual void DestroyObjectReally(T obj)
        {
            _objects.Remove(obj.Guid);
        }

        public virtual void Destroy()
        {
            foreach (var obj in new List<T>(_objects.Values))
                DestroyObjectReally(obj);
        }
    }
}
