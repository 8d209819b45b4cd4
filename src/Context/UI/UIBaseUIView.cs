/*
 * Abstract view base that injects the shared UI signal manager.
 */
using strange.extensions.mediation.impl;

namespace com.bribevex.Context.UI
{
    public abstract class UIBaseUIView : UIView
    {
        [Inject]
        public UISignalManager SignalManager{ get; set; }
    }
}
