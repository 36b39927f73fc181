/*
 * Declares a delegate type taking one RequestObj and returning a RequestObj.
 */
using CommonLib;

namespace DllDataMan
{
    public delegate RequestObj Dele_AsyncReq_UpdateUserGroupFunc(RequestObj ReqObj);
}
