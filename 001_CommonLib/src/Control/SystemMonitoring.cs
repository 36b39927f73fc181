/*
 * Holds a status snapshot of a device and its cameras and disks, in two parallel classes for the
 * NVR and DVR cases that share the same field layout. Each object carries its own ID and parent
 * ID, channel type, address, names, device status, subtype and result code. It also holds one
 * CameraInfo per channel and one DiskInfo per disk. The constructors create both lists empty, the
 * count methods read their sizes, and Copy makes a shallow clone whose lists stay shared with the
 * original.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CommonLib.Json;

namespace CommonLib.Control
{
    [Serializable]
    public class NVRSnmpData
    {
        public Guid m_Uuid;
        /// <summary>
        /// 삼성 nvr의 장치 아이디. 
        /// </summary>
        public Guid m_ParentUuid;//삼성장치 id
        public ulong m_nChannelType;
        /// <summary>
        /// One entry per camera channel; GetMaxChannel reports this list's count as the channel
        /// total.
        /// </summary>
        public List<CameraInfo> m_lstCameraInfo;//카메라정보: 카메라 수만큼
        public List<DiskInfo> m_lstDiskInfo;//디스크 정보 : 디스크 수만큼 표시

        public string m_strAddress = "";

        public string m_sName;//이름
        public string m_sNameExt;//별칭
        public int m_nDeviceStatus;

        public uint m_nSubType;
        public uint m_nResCode;

        public class CameraInfo
        {
            public Guid m_Uuid;
            public Guid m_ParentUuid;//카메라 부모아이디, 삼성구분자 
            public ulong m_nStatus;
            public ulong m_nType;
        }
        public class DiskInfo
        {
            /// <summary>
            /// Nothing here keeps the four lists the same length, so a consumer pairing them by
            /// index must check each list's Count.
            /// </summary>
            public List<string> m_lstStrHDDCheck;//HDD확인연부
            public List<string> m_lstStrHDDTotalSize;//HDD전체사이즈
            public List<string> m_lstStrHDDFullStatus;//HDD가득찬여부
            public List<string> m_lstStrHDDFailStatus;//HDD이상여부
            public DiskInfo()
            {
                m_lstStrHDDCheck = new List<string>();
                m_lstStrHDDTotalSize = new List<string>();
                m_lstStrHDDFullStatus = new List<string>();
                m_lstStrHDDFailStatus = new List<string>();
            }
        }
        public NVRSnmpData()
        {
            m_lstCameraInfo = new List<CameraInfo>();
            m_lstDiskInfo = new List<DiskInfo>();
        }
        /// <summary>
        /// MemberwiseClone copies only the references to m_lstCameraInfo and m_lstDiskInfo, so
        /// adding or removing entries on the copy changes the original too.
        /// </summary>
        public NVRSnmpData Copy()
        {
            return (NVRSnmpData)this.MemberwiseClone();
        }

        /// <summary>
        /// Returns the camera count, or 0 when the public list has been set to null; for example,
        /// three CameraInfo entries give 3.
        /// </summary>
        public int GetMaxChannel()
        {
            if (m_lstCameraInfo == null)
                return 0;
            return m_lstCameraInfo.Count;
        }

        public int GetMaxDisk()
        {
            if (m_lstDiskInfo == null)
                return 0;
            return m_lstDiskInfo.Count;
        }
    }

    /// <summary>
    /// Same layout and behaviour as NVRSnmpData, except that m_Uuid is explicitly initialized to
    /// Guid.Empty and the count methods are named GetMaxChannel2 and GetMaxDisk2.
    /// </summary>
    [Serializable]
    public class DVRSnmpData
    {
        /// <summary>
        /// 삼성 dvr 장치 아이디 
        /// </summary>
        public Guid m_Uuid = Guid.Empty;
        /// <summary>
        /// 삼성 dvr 디바이스 아이디 
        /// </summary>
        public Guid m_ParentUuid;//삼성장치 id
        public ulong m_nChannelType;
        public List<CameraInfo> m_lstCameraInfo;//채널정보
        public List<DiskInfo> m_lstDiskInfo;//하드디스크 정보 

        public string m_strAddress = "";
        public string m_sName;//상품명인데
        public string m_sNameExt;//알약으로 보내준는 이름
        public int m_nDeviceStatus;
        /// <summary>
        /// 삼성 디바이스 타입 
        /// </summary>
        public uint m_nSubType;
        public uint m_nResCode;

        public class CameraInfo
        {
            public Guid m_Uuid;
            public Guid m_ParentUuid;
            public ulong m_nStatus;//camera 상태 
            public ulong m_nType;//volume 유형
        }
        public class DiskInfo
        {
            public List<string> m_lstStrHDDCheck;//HDD확인연부
            public List<string> m_lstStrHDDTotalSize;//HDD전체사이즈
            public List<string> m_lstStrHDDFullStatus;//HDD가득찬여부
            public List<string> m_lstStrHDDFailStatus;//HDD이상여부
            public DiskInfo()
            {
                m_lstStrHDDCheck = new List<string>();
                m_lstStrHDDTotalSize = new List<string>();
                m_lstStrHDDFullStatus = new List<string>();
                m_lstStrHDDFailStatus = new List<string>();
            }
        }
        public DVRSnmpData()
        {
            m_lstCameraInfo = new List<CameraInfo>();
            m_lstDiskInfo = new List<DiskInfo>();
        }
        /// <summary>
        /// Shallow, like NVRSnmpData.Copy: the camera and disk lists stay shared between the copy
        /// and the original.
        /// </summary>
        public DVRSnmpData Copy()
        {
            return (DVRSnmpData)this.MemberwiseClone();
        }

        public int GetMaxChannel2()
        {
            if (m_lstCameraInfo == null)
                return 0;
            return m_lstCameraInfo.Count;
        }

        public int GetMaxDisk2()
        {
            if (m_lstDiskInfo == null)
                return 0;
            return m_lstDiskInfo.Count;
        }

    }
}
