using System;
using UnityEngine;

namespace com.bribevex.Context
{
    /// <summary>
    /// Started contexts that can dispatch their start signal.
    /// </summary>
    internal interface ILaunchable
    {
        void Launch();
    }

    /// <summary>
    /// MonoBehaviour that owns a context; Awake makes the context with this as its view.
    /// </summary>
    public class ContextRoot<TRoot, TContext> : MonoBehaviour, ILaunchable where TRoot : ContextRoot<TRoot, TContext>
    {
        protected static TRoot s_Instance;

        public static TRoot Instance
        {
            get { return s_Instance; }
        }

        public TContext Context { get; set; }

        protected void Awake()
        {
            s_Instance = (TRoot)this;
            Context = (TContext)Activator.CreateInstance(typeof(TContext), new object[] { this });
        }

        protected virtual void OnDestroy()
        {
            if (s_Instance == this)
            {
                s_Instance = null;
            }
        }

        void ILaunchable.Launch()
        {
            ((ILaunchable)Context).Launch();
        }
    }
}
