/*
 * Holds a request: an unsigned ID, a process request string and a client configuration, each with
 * public get and set.
 */
using System;

namespace HAUtility.HAFileInterface.FileMessage
{
    public class RequestToClient
    {
        #region Property
        public ulong ID
        {
            get;
            set;
        }

        public String ProcessRequest
        {
            get;
            set;
        }

        public Configuration.ClientConfigurations ClientConfig
        {
            get;
            set;
        }
        #endregion
    }
}
