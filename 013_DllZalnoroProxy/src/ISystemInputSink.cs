/*
 * An input sink that hands every request to the base manager it was built with, marked as going
 * from factory setting to multi-metal controller.
 */
namespace DllZalnoroProxy
{
    class ISystemInputSink : CommonLib.IManager.IManInputSink
    {
        public ISystemInputSink(CommonLib.IManager.BaseMan baseMan)
        {
            m_nManType = CommonLib.MAN_TYPE.MAN_FACTORY_SETTING;
            m_nDestManType = CommonLib.MAN_TYPE.MAN_CONTOLLER_METAL_MULTI;
            m_BaseMan = baseMan;
        }


        /// <summary>
        /// ReqObj goes by reference, so the base manager's changes reach the caller, and its result
        /// is returned unchanged.
        /// </summary>
        public override int Request(ref CommonLib.RequestObj ReqObj)
        {
            return m_BaseMan.Request(ref ReqObj);
        }
    }
}
