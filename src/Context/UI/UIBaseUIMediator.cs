/*
 * Abstract mediator base that injects the shared UI model and UI signal manager into every
 * subclass.
 */
using strange.extensions.mediation.impl;

namespace com.bribevex.Context.UI
{
    public abstract class UIBaseUIMediator : UIMediator
    {
        [Inject]
        public UIModel Model{ get; set; }
        
        [Inject]
        public UISignalManager SignalManager{ get; set; }
    }
}
