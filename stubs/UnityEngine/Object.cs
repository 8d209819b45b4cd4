// Stand-in for the Unity engine (UnityEngine.Object, attributes, yield instructions); the engine itself is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of everything the engine owns; a destroyed object compares equal to null.</summary>
    public class Object
    {
        static int s_nextId;
        int _id = ++s_nextId;
        string _name = "";
        internal bool _destroyed;

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => _name;
        internal virtual void SetName(string value) => _name = value;

        static bool Same(Object a, Object b)
        {
            bool an = (object)a == null, bn = (object)b == null;
            if (an && bn) return true;
            if (bn) return a._destroyed;
            if (an) return b._destroyed;
            return a._id == b._id;
        }

        public static bool operator ==(Object a, Object b) => Same(a, b);
        public static bool operator !=(Object a, Object b) => !Same(a, b);
        public static implicit operator bool(Object exists) => !Same(exists, null);
        public override bool Equals(object other) => other is Object o ? Same(this, o) : other == null && _destroyed;
        public override int GetHashCode() => _id;

        /// <summary>Destroys at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) EngineHost.DestroyLater(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj) EngineHost.DestroyNow(obj);
        }

        /// <summary>
        /// Unity marks the target to survive a scene load, but this stub ignores the call and
        /// leaves the target as it was.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, default, default);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => (T)Clone(original, parent, true, position, rotation);

        static Object Clone(Object original, Transform parent, bool pose, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject;
            if ((object)go == null)
            {
                // Unity, given a component, clones its whole GameObject and returns the copy's
                // matching component. This stub copies only the object itself, field by field,
                // with no GameObject behind the copy.
                var copy = (Object)original.MemberwiseClone();
                copy._id = ++s_nextId;
                copy._name = original.name + "(Clone)";
                return copy;
            }
            var clone = EngineHost.CloneTree(go, parent, pose, position, rotation);
            clone.name = go.name + "(Clone)";
            EngineHost.Activate(clone);
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in EngineHost.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go._components) if (c is T ct && !c._destroyed) return ct;
            }
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    /// <summary>Told before JsonUtility writes the object and after it has read it.</summary>
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    public class YieldInstruction { }

    /// <summary>Resumes the coroutine once engine time has advanced by the given seconds.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>A running coroutine: a stack of iterators, the innermost on top.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal double Until;
        internal int Frame;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Stack.Push(routine);
        }
    }
}
