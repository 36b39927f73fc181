/*
 * Declares an internal EventLog class that holds no state and whose constructor does nothing.
 */
namespace MSLib.Diagnostics.Log
{
using System.Management;

    using System.Diagnostics;




using System.ServiceProcess;




    using MSLib.Diagnostics;
	

    /// <summary>
    /// Inside this namespace, the name EventLog refers to this class rather than
    /// System.Diagnostics.EventLog.
    /// </summary>
    internal class EventLog
    {
        public EventLog()
        {
        }
    }




}
