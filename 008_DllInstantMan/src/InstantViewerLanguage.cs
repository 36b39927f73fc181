using System;
namespace DllInstantMan
{
    #region Definition-InstantViewer-Language-structure
    /// <summary>
    /// Struct Definition-Instant viewer language
    /// </summary>
    public struct InstantViewerLanguage
    {
        /// <summary>
        /// Time/Occur time word
        /// </summary>
        public string strlbTime;
        /// <summary>
        /// Status word
        /// </summary>
        public string strlbStatus;
        /// <summary>
        /// User/Operator name word
        /// </summary>
        public string strlbUserName;
        /// <summary>
        /// Event type word
        /// </summary>
        public string strlbEvtType;

        /// <summary>
        /// User name
        /// </summary>
        public string strUserName;
        /// <summary>
        /// Confirm time
        /// </summary>
        public string strConfirmTime;
        /// <summary>
        /// Type 
        /// </summary>
        public string strlbType;
        /// <summary>
        /// Confirm 
        /// </summary>
        public string strlbConfirm;
        /// <summary>
        /// Confirm button
        /// </summary>
        public string strbtConfirm;
        /// <summary>
        /// Enlarge string to show zoom value bigger
        /// </summary>
        public string strZoomIn;
        /// <summary>
        /// Enlarge string to show zoom value  smaller
        /// </summary>
        public string strZoomOut;
        /// <summary>
        /// Now percent string
        /// </summary>
        public string strNowPecent;
        /// <summary>
        /// Original view word
        /// </summary>
        public string strOriginalSize;
        /// <summary>
        /// Device name word
        /// </summary>
        public string strDevice;
        /// <summary>
        /// Occur time word
        /// </summary>
        public string strOccurTime;
        /// <summary>
        /// Event type strings
        /// </summary>
        public string strMotion;
        /// <summary>
        /// The event type names continue from strMotion, one field per type. In a default instance
        /// of this struct every field is null until assigned, so a caller reading a name that was
        /// never loaded gets null rather than an empty string.
        /// </summary>
        public string strSensor;
        public string strPassing;
        public string strEntering;
        public string strExiting;
        public string strAppearing;
        public string strDisAppearing;
        public string strSceneChange;
        public string strTracking;
        public string strFaceDectect;
        public string strIllegalParking;
        public string strCrowding;
        public string strWrongWay;
        /// <summary>
        /// strVaMd and strVaMdZone are separate fields, so each can hold its own text; setting one
        /// leaves the other unchanged.
        /// </summary>
        public string strVaMd;
        public string strVaMdZone;
        public string strVideoLoss;
        public string strSystem;

        /// <summary>
        /// Window title
        /// </summary>
        public string strTitle;
        /// <summary>
        /// Linked Camera word
        /// </summary>
        public string strLinkedCam;
        /// <summary>
        /// Screen capture word
        /// </summary>
        public string strScreenCapture;
        /// <summary>
        /// wrong path message
        /// </summary>
        public string strWrongPath;
        /// <summary>
        /// not enough storage space
        /// </summary>
        public string strNotEnoughStorage;
        /// <summary>
        /// Screen capture completed
        /// </summary>
        public string strScreenCaptureCompleted;
        /// <summary>
        /// Screen capture succeed
        /// </summary>
        public string strScreenCaptureSucceed;
        /// <summary>
        /// Print from text word
        /// </summary>
        public string strPrintInfoFromText;
        /// <summary>
        /// Confirmed
        /// </summary>
        public string strConfirmed;
        /// <summary>
        /// New
        /// </summary>
        public string strNew;
        /// <summary>
        /// Log
        /// </summary>
        public string strLog;
        /// <summary>
        /// ivDtECT Event
        /// </summary>
        public string strIvDtect;
        /// <summary>
        /// for Audio detection
        /// </summary>
        public string strAudioDetection;
        /// <summary>
        /// for device disconnect
        /// </summary>
        public string strDeviceDisConnect;
        /// <summary>
        /// These fields follow the prefixes used above: "strlb" for label words, "strbt" or
        /// "strbtn" for button captions. strbtnGoto uses "btn" where strbtConfirm uses "bt", so a
        /// search on one prefix will not find both.
        /// </summary>
        public string strlbDescription;
        public string strlbDeviceTime;
        public string strbtnGoto;
        /// <summary>
        /// Because this is a struct, assigning it copies every string field, and changing a field
        /// on the copy leaves the source unchanged. KeyWordList is a reference, so copies share one
        /// list, and adding a keyword through any copy shows up in all of them. In a default
        /// instance that list is null and must be created before it is used.
        /// </summary>
        public string strRepeatPlayback;

        /// <summary>
        /// Keyword list
        /// </summary>
        public System.Collections.Generic.List<string> KeyWordList;
    }
    #endregion
}
