/*
 * Passes responses and events to the VMD manager, queuing them through PushMessage and returning 0
 * when the manager reports InvokeRequired, and forwarding them directly otherwise.
 */
using System.Windows.Forms;
using CommonLib.IManager;

namespace DllVmdViewMan
{
  public class IVmdInput : IManInput
  {
    public IVmdInput(IBaseMan IMan, CommonLib.MAN_TYPE nDestManType)
    {
      m_nManType = CommonLib.MAN_TYPE.VMD;
      m_nDestManType = nDestManType;
      m_BaseMan = IMan;
    }

    public override int OnResponse(CommonLib.RequestObj ResObj)
    {
      if (((VmdViewMan)m_BaseMan).InvokeRequired)
      {
        ((VmdViewMan)m_BaseMan).PushMessage(ResObj);
        return 0;
      }

      return m_BaseMan.OnResponse(ResObj);
    }

    public override int OnEvent(CommonLib.EventObj EvtObj)
    {
      if (((VmdViewMan)m_BaseMan).InvokeRequired)
      {
        ((VmdViewMan)m_BaseMan).PushMessage(EvtObj);
        return 0;
      }

      return m_BaseMan.OnEvent(EvtObj);
    }

    public override int OnMedia(CommonLib.MediaObj MedObj)
    {
      // Media skips the InvokeRequired check and is handled on the calling thread.
      return m_BaseMan.OnMedia(MedObj);
    }

  }
}
