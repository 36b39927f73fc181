/*
 * Motion search commands. SearchMotionGrid carries only a grid size and a cell array; SearchMotion
 * adds a start and end time and a list of Record entries, each a start and end time pair.
 */
using System;
using System.Collections.Generic;
using CommonLib.Channels;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Control
{
    [Serializable]
    public class SearchMotionGrid : BaseCommand
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Column")]
        public int m_nGridColumn;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Row")]
        public int m_nGridRow;

        /// <summary>
        /// Allocated as 64 by 64, 4096 bytes, regardless of m_nGridColumn and m_nGridRow; nothing
        /// here checks that those counts fit.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Grid")]
        public byte[,] m_ucGrid = new byte[64, 64];

        public SearchMotionGrid()
        {
        }
    }

    [Serializable]
    public class SearchMotion : BaseCommand
    {
        [Serializable]
        public class Record
        {
            [MessageDistributor(MessageType.Command)]
            [JsonProperty("StartTime")]
            public SYSTEM_TIME m_tStart;

            [MessageDistributor(MessageType.Command)]
            [JsonProperty("EndTime")]
            public SYSTEM_TIME m_tEnd;
        }

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("StartTime")]
        public SYSTEM_TIME m_tStart;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("EndTime")]
        public SYSTEM_TIME m_tEnd;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Column")]
        public int m_nGridColumn;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Row")]
        public int m_nGridRow;

        /// <summary>
        /// Same 64 by 64 layout and JSON names as SearchMotionGrid, declared again rather than
        /// inherited.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Grid")]
        public byte[,] m_ucGrid = new byte[64, 64];

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("RecDataList")]
        public List<Record> m_lstRecData = new List<Record>();

        public SearchMotion()
        {
        }
    }
}
