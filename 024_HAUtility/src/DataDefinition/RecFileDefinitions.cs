/*
 * Defines serializable records for recovery files: RecFileInfo describes one file by its standby
 * name, active name, size and error text. RecFileInfoList groups such records under one shared
 * state and can total their sizes. RecFileTranslationData carries the same identity plus progress
 * counters and a byte buffer for data in flight. Conversion constructors move names, size and
 * error between the info form and the translation form. Each type turns itself into bytes with
 * BinaryFormatter and rebuilds itself from them, and the list uses that round trip as its clone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.Runtime.Serialization.Formatters.Binary;

namespace HAUtility.DataDefinition
{
    [Serializable]
    public class RecFileInfo
    {
        /// <summary>
        /// The initializer runs for every constructor, so a new record is always IDLE; only
        /// Deserialize can bring back another state.
        /// </summary>
        public StateInfo.state stateInfo = StateInfo.state.IDLE;

        //To present a only standby name is convenient.
        public string standbyName;
        public string activeName;
        public long fileSize;
        public string err;

        /// <summary>
        /// Strings start empty rather than null, so readers of a default record see "" for names
        /// and error.
        /// </summary>
        public RecFileInfo()
        { 
            this.standbyName = "";
            this.activeName = "";
            this.fileSize = 0;
            this.err = "";            
        }
        public RecFileInfo(string standbyPath, long size, string activePath = "")
        {
            this.standbyName = standbyPath;
            this.activeName = activePath;
            this.fileSize = size;
            this.err = "";
        }
        /// <summary>
        /// Copies the four data fields only; stateInfo is not copied and stays IDLE in the new
        /// record.
        /// </summary>
        public RecFileInfo(RecFileInfo src)
        {
            this.standbyName = src.standbyName;
            this.activeName = src.activeName;
            this.fileSize = src.fileSize;
            this.err = src.err;
        }
        /// <summary>
        /// Keeps names, size and error from the translation record and drops its buffer and
        /// progress counters.
        /// </summary>
        public RecFileInfo(RecFileTranslationData src)
        {
            this.standbyName = src.standbyName;
            this.activeName = src.activeName;
            this.fileSize = src.fileSize;
            this.err = src.err;
        }
        /// <summary>
        /// BinaryFormatter writes every field, stateInfo included, so Deserialize restores the
        /// record exactly.
        /// </summary>
        public byte[] Serialize()
        {
            System.Runtime.Serialization.IFormatter fm = new BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            fm.Serialize(ms, this);
            return ms.ToArray();
        }

        /// <summary>
        /// The cast throws if the bytes hold an object of a different type.
        /// </summary>
        public static RecFileInfo Deserialize(byte[] data)
        {
            System.Runtime.Serialization.IFormatter fm = new BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream(data);
            return (RecFileInfo)fm.Deserialize(ms);
        }        
    }

    [Serializable]
    public class RecFileInfoList : List<RecFileInfo>
    {
        public StateInfo.state stateInfo = StateInfo.state.IDLE;

        public byte[] Serialize()
        {
            System.Runtime.Serialization.IFormatter fm = new BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            fm.Serialize(ms, this);
            return ms.ToArray();
        }

        public static RecFileInfoList Deserialize(byte[] data)
        {
            System.Runtime.Serialization.IFormatter fm = new BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream(data);
            return (RecFileInfoList)fm.Deserialize(ms);
        }

        /// <summary>
        /// Adds each element's fileSize; an empty list gives 0, and sizes 100 and 250 give 350.
        /// </summary>
        public long GetRecFileTotSize()
        {
            long res = 0;
            foreach (RecFileInfo rec in this)
            {
                res += rec.fileSize;
            }
            return res;
        }

        /// <summary>
        /// Round-trips through bytes to make a deep copy, so the list's stateInfo and each element
        /// are new objects and editing the clone leaves the source unchanged.
        /// </summary>
        public static RecFileInfoList Clone(RecFileInfoList src)
        {
            return RecFileInfoList.Deserialize(src.Serialize());
        }
    }

    [Serializable]
    public class RecFileTranslationData
    {
        /// <summary>
        /// Starts as RUNNING, unlike the info types, which start IDLE.
        /// </summary>
        public StateInfo.state stateInfo = StateInfo.state.RUNNING;
        
        //File Name: out-to-in Only File Name.
        public string standbyName;
        public string activeName;
        public long fileSize;
        public int buffIndex;
        public int buffSize;
        //Current Translation Length.
        public long translationLength;
        public byte[] buff;
        //Translation Error
        public string err;

        public RecFileTranslationData()
        { 
            this.standbyName = "";
            this.activeName = "";
            this.fileSize = 0;
            this.buffIndex = 0;
            this.buffSize = 0;
            this.translationLength = 0;
            this.err = "";
        }
        /// <summary>
        /// Progress counters start at zero, err is empty and buff stays null, so a new translation
        /// begins from the file's start.
        /// </summary>
        public RecFileTranslationData(RecFileInfo src)
        {
            this.standbyName = src.standbyName;
            this.activeName = src.activeName;
            this.fileSize = src.fileSize;
            this.buffIndex = 0;
            this.buffSize = 0;
            this.translationLength = 0;
            this.err = "";
        }

        /// <summary>
        /// Copies names, size and progress counters but not buff or err, so both are null in the
        /// copy and stateInfo is RUNNING.
        /// </summary>
        public RecFileTranslationData(RecFileTranslationData src)
        {
            this.standbyName = src.standbyName;
            this.activeName = src.activeName;
            this.fileSize = src.fileSize;
            this.buffIndex = src.buffIndex;
            this.buffSize = src.buffSize;
            this.translationLength = src.translationLength;
        }
        public byte[] Serialize()
        {
            System.Runtime.Serialization.IFormatter fm = new BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            fm.Serialize(ms, this);
            return ms.ToArray();
        }

        public static RecFileTranslationData Deserialize(byte[] data)
        {
            System.Runtime.Serialization.IFormatter fm = new BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream(data);
            return (RecFileTranslationData)fm.Deserialize(ms);
        }
    }
}
