/*
 * Wraps an EventObj for the view model's static eventOccured event; the control's handler ignores
 * the payload.
 */
using CommonLib;
using Unity;

using VMM.Common;
using VMM.Model;
using VMM.View;

namespace VMM.ViewModel
{
    internal class MonitorSequenceViewModelEvtArg : System.EventArgs
    {
        public EventObj Args;

        public MonitorSequenceViewModelEvtArg(EventObj args)
        {
            Args = args;
        }
    }
}
