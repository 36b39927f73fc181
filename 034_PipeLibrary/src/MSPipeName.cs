/*
 * Constant pipe names for SolralixPipe, Send and MediaSend. A client connects only when it passes
 * exactly the same string that the server instance was created with.
 */
using System;

namespace PipeLibrary
{
    [Serializable()]
    public class MSPipeName
    {
        public const string RecordServiceConnectToService       = "Record_ConnectObject";
        public const string RecordServiceControlObject          = "Record_ContorlObject";
        public const string RecordService_SendMediaToService    = "Record_SendMediaObject";
        public const string StrgServiceConnectToService         = "Storage_ConnectObject";
    }
}
