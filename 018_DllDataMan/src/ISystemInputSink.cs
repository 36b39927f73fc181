/*
 * Adapts a base manager into an input sink running from the system manager to the event manager.
 */
using CommonMessageForms;
using System.IO.Ports;

namespace DllDataMan
{
  class ISystemInputSink : CommonLib.IManager.IManInputSink
  {
    public ISystemInputSink(CommonLib.IManager.BaseMan baseMan)
    {
      m_nManType = CommonLib.MAN_TYPE.SystemMan;
      m_nDestManType = CommonLib.MAN_TYPE.EventMan;
      m_BaseMan = baseMan;
    }
    override public int Request(ref CommonLib.RequestObj ReqObj)
    {
      // Passes ReqObj by reference, so the base manager's changes reach the caller.
      return m_BaseMan.Request(ref ReqObj);
    }
  }
}
