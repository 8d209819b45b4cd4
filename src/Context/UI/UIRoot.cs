/*
 * Records itself as the static instance, creates the UI context and keeps this object alive across
 * scene loads.
 */
using UnityEngine;

namespace com.bribevex.Context.UI
{
    public class UIRoot : ContextRoot<UIRoot, UIContext>
    {
        new void Awake()
        {
            s_Instance = this;
            Context = new UIContext(this);
            DontDestroyOnLoad(this);
        }
    }
}
