/*
 * Routes debug text to an optional static handler; when D_OutputDebugString is unset,
 * OutputDebugString drops the message.
 */
namespace NetworkLib
{
    public delegate void Dele_OutputDebugString(string sDubug);

    public class Util
    {
        public static Dele_OutputDebugString D_OutputDebugString;

        public static void OutputDebugString(string sDebug)
        {
            if (D_OutputDebugString != null)
            {
                D_OutputDebugString(sDebug);
            }
        }
    }    
}
