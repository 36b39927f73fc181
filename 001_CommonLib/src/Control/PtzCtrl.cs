/*
 * PTZ command sent as one message: a command and action code, integer coordinates, history and
 * speed, float pan, tilt and zoom, channel and install types, a profile and sub-view index, plus
 * lists of items and session ids. ListItem describes one named, indexed entry with its own pan,
 * tilt, zoom and sub-view index. Every field of both classes carries the command marker and an
 * explicit JSON name, so renaming a C# field leaves the message keys as they are.
 */
using CommonLib.Channels;
using CommonLib.Channels.Entities;
using CommonLib.Json;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CommonLib.Control
{
    [Serializable]
    public class PtzCtrl : BaseCommand
    {
        [Serializable]
        public class ListItem
        {
            [MessageDistributor(MessageType.Command)]
            [JsonProperty("Name")]
            public String m_strName = "";

            [MessageDistributor(MessageType.Command)]
            [JsonProperty("Index")]
            public UInt32 m_nIndex;

            /// <summary>
            /// Same JSON names as the outer Pan, Tilt and Zoom, but nested inside each item of
            /// ItemList.
            /// </summary>
            [MessageDistributor(MessageType.Command)]
            [JsonProperty("Pan")]
            public float m_fPan;

            [MessageDistributor(MessageType.Command)]
            [JsonProperty("Tilt")]
            public float m_fTilt;

            [MessageDistributor(MessageType.Command)]
            [JsonProperty("Zoom")]
            public float m_fZoom;

            [MessageDistributor(MessageType.Command)]
            [JsonProperty("SubViewIndex")]
            public UInt32 m_nSubViewIndex;
        }

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Command")]
        public PTZ_COMMAND m_nCommand;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Action")]
        public PTZ_ACTION m_nAction;

        /// <summary>
        /// X1, Y1, X2 and Y2 are four separate Int32 fields, sent as distinct JSON keys.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("X1")]
        public Int32 m_nX1;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Y1")]
        public Int32 m_nY1;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("X2")]
        public Int32 m_nX2;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Y2")]
        public Int32 m_nY2;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("X")]
        public Int32 m_nX;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Y")]
        public Int32 m_nY;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Z")]
        public Int32 m_nZ;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("History")]
        public Int32 m_nHistory;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Speed")]
        public Int32 m_nSpeed;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Pan")]
        public float m_fPan;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Tilt")]
        public float m_fTilt;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Zoom")]
        public float m_fZoom;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("ChannelSubType")]
        public CHANNEL_SUB_TYPE m_nChSubType;

        /// <summary>
        /// Two install type fields use different enums and JSON names, CameraInstallType and
        /// PtzInstallType, and a message can carry both.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("CameraInstallType")]
        public CAMERA_INSTALL_TYPE m_nCamInstType;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("PtzInstallType")]
        public Channels.Entities.PTZ_INSTALL_TYPE m_nCamInstTypeV2;

        /// <summary>
        /// UInt16 here, while the other command classes hold Profile as UInt32.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Profile")]
        public UInt16 m_nProfile;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("SubViewIndex")]
        public UInt32 m_nSubViewIndex = 0;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("ItemList")]
        public List<ListItem> m_lstItem = new List<ListItem>();

        /// <summary>
        /// Both lists start empty rather than null on a new command.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("SessionIDList")]
        public List<UInt32> m_lstSessID = new List<UInt32>();

        public PtzCtrl()
        {
        }
    }
}
