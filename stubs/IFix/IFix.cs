// Stand-in for InjectFix (IFix): no patch can load here, because there is no IL interpreter.
using System;
using System.IO;

namespace IFix
{
    /// <summary>
    /// Tags a method with the id its patch would use.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public class IDTagAttribute : Attribute
    {
        public IDTagAttribute(int id)
        {
        }
    }

    public class WrappersManagerImpl
    {
        /// <summary>
        /// Always false: no patch is loaded.
        /// </summary>
        public static bool IsPatched(int id)
        {
            return false;
        }

        public static ILFixDynamicMethodWrapper GetPatch(int id)
        {
            return new ILFixDynamicMethodWrapper(id);
        }
    }

    /// <summary>
    /// The generated patch entries the game calls behind IsPatched; with no patch they are never reached.
    /// </summary>
    public class ILFixDynamicMethodWrapper
    {
        private readonly int _id;

        internal ILFixDynamicMethodWrapper(int id)
        {
            _id = id;
        }

        private Exception NoPatch()
        {
            return new NotSupportedException("IFix patch " + _id + " is not loaded: there is no IL interpreter");
        }

        public void __Gen_Wrap_0(object P0, object P1) { throw NoPatch(); }
        public void __Gen_Wrap_1(object P0) { throw NoPatch(); }
        public void __Gen_Wrap_2(object P0, object P1, object P2) { throw NoPatch(); }
        public bool __Gen_Wrap_6(object P0) { throw NoPatch(); }
        public void __Gen_Wrap_9(object P0, object P1, object P2, object P3) { throw NoPatch(); }
        public com.bribevex.Common.TaskQueue __Gen_Wrap_72(object P0, ulong P1, object P2) { throw NoPatch(); }
        public com.bribevex.Common.TaskQueue __Gen_Wrap_73(object P0, object P1) { throw NoPatch(); }
        public void __Gen_Wrap_75(object P0, object P1, float P2, object P3) { throw NoPatch(); }
        public void __Gen_Wrap_107(object P0, object P1, object P2, float P3, object P4) { throw NoPatch(); }
        public long __Gen_Wrap_153(object P0, object P1) { throw NoPatch(); }
        public com.bribevex.Common.TaskQueue __Gen_Wrap_159(object P0, object P1, object P2, object P3, object P4) { throw NoPatch(); }
        public void __Gen_Wrap_178(object P0, object P1, object P2, long P3) { throw NoPatch(); }
        public void __Gen_Wrap_179(object P0, object P1, long P2) { throw NoPatch(); }
        public void __Gen_Wrap_187(object P0, object P1, float P2, bool P3, object P4) { throw NoPatch(); }
        public void __Gen_Wrap_205(object P0, object P1, object P2, object P3, object P4) { throw NoPatch(); }
        public void __Gen_Wrap_278(object P0, object P1, object P2, bool P3, object P4, int P5) { throw NoPatch(); }
    }
}

namespace IFix.Core
{
    /// <summary>
    /// Loads patch files into IFix's IL interpreter, which this build lacks.
    /// </summary>
    public static class PatchManager
    {
        /// <summary>
        /// Refuses every patch: throws NotSupportedException.
        /// </summary>
        public static void Load(Stream stream)
        {
            throw new NotSupportedException("IFix patches cannot load: there is no IL interpreter");
        }
    }
}
