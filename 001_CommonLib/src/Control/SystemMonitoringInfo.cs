using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CommonLib.Json;

namespace CommonLib.Control
{
    /// <summary>
    /// 시스템 모니토링인포 
    /// </summary>
    /// 
    [Serializable]
    public class MonitoringInfoList : BaseCommand
    {
        /// <summary>
        /// 모니터링 장치 정보 
        /// </summary>
        public List<MonitoringInfo> m_lstMonitoringInfo = new List<MonitoringInfo>();

        /// <summary>
        /// Shallow copy; the device list and its entries are shared with the original.
        /// </summary>
        public new MonitoringInfoList Copy()
        {
            return (MonitoringInfoList)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// 모니터링 장치 정보 
    /// </summary>
    /// 
    [Serializable]
    public class MonitoringInfo : BaseCommand
    {
        /// <summary>
        /// SYSTEM_MONITORING_XXX 
        /// </summary>
        public ulong m_nStatus;
        /// <summary>
        /// 0~100 , -1 = 사용불가  * 
        /// </summary>
        public Int32 m_nCpu;
        /// <summary>
        /// timetick .* 
        /// </summary>
        public ulong m_nOccurenceTime;
        /// <summary>
        /// Mbyte단위 전체 메모리 *
        /// </summary>
        public UInt32 m_nTotalMenory;
        /// <summary>
        /// Mbyte단위 가용 메모리 *
        /// </summary>
        public UInt32 m_nMenory;
        /// <summary>
        /// MBytes to 네트워크채널(인터페이스 명시 )로 송신된 바이트 수,  0 or 공백 사용불가 * 
        /// </summary>
        public double m_nNetworkBytesSent;
        /// <summary>
        /// 인터넷으로부터 수신된 바이트 수 * 
        /// </summary>
        public double m_nNetworkBytesReceived;
        /// <summary>
        /// 네트워크 사용량 전송채널 사용바이트 / ( 네트워크 인터페이스 1초 동안 지원할 수 있는 최대전송율 * 2 ) * 100  * 
        /// </summary>
        public double m_nNetworkUsage;
        /// <summary>
        /// Declared without a summary comment; the code gives it no unit or set of values.
        /// </summary>
        public ulong m_nChannelType;
        /// <summary>
        /// Shallow copy; the app, disk and camera lists declared below are shared with the
        /// original, not duplicated.
        /// </summary>
        public new MonitoringInfo Copy()
        {
            return (MonitoringInfo)this.MemberwiseClone();
        }
        /// <summary>
        /// Starts empty, so a device with no reported apps has an empty list, not null.
        /// </summary>
        public List<MonitoringAppInfo> m_lstMonitoringAppInfo = new List<MonitoringAppInfo>();
        public List<MonitoringDiskInfo> m_lstMonitoringDiskInfo = new List<MonitoringDiskInfo>();
        public List<MonitoringCameraInfo> m_lstMonitoringCameraInfo = new List<MonitoringCameraInfo>();
    }
    /// <summary>
    /// 응용프로그램 정보 
    /// </summary>
    /// 
    [Serializable]
    public class MonitoringAppInfo : BaseCommand
    {
        /// <summary>
        /// 0~100 , -1= 없음 *
        /// </summary>
        public int m_nCpu;
        /// <summary>
        /// 프로세스의 가상 주소 공간의 현재 크기 * 
        /// </summary>
        public double m_nVirtualBytes;
        /// <summary>
        /// 운영 체제의 가상 메모리 관리자가 프로세스의 작업 집합 에서 내용을 변경할 수 있음을 중지할 수 없는 프로세스의 현재 전용 바이트 수 * 
        /// </summary>
        public double m_nWorkingSetPrivate;
        /// <summary>
        /// Process name; it starts empty rather than null.
        /// </summary>
        public string m_strName = "";
        /// <summary>
        /// Shallow copy; all the other fields are value types and are copied.
        /// </summary>
        public new MonitoringAppInfo Copy()
        {
            return (MonitoringAppInfo)this.MemberwiseClone();
        }
    }
    /// <summary>
    /// 디스크 정보 
    /// </summary>
    [Serializable]
    public class MonitoringDiskInfo : BaseCommand
    {

        /// <summary>
        /// 디스크 총 용량 Gbyte * 
        /// </summary>
        public UInt32 m_nTotalSpace;
        /// <summary>
        /// 디스크 가용 용량 Gbyte * 
        /// </summary>
        public UInt32 m_nFreeSpace;
        /// <summary>
        /// Rs에 할당된 record (녹화)용량 Gbyte * 
        /// </summary>
        public UInt32 m_nRsUseSpace;
        /// <summary>
        /// Non Rs에서 사용한 용량 Mbytes * 
        /// </summary>
        public UInt32 m_nOtherUseSpace;
        /// <summary>
        /// 평균 바이트 읽기 * 
        /// </summary>
        public double m_nAvgDiskBytesRead;
        /// <summary>
        /// 평균 바이트 쓰기 * 
        /// </summary>
        public double m_nAvgDiskBytesWrite;
        /// <summary>
        /// 평균 읽기 대기열 길이 * 
        /// </summary>
        public double m_nAvgDiskReadQueueLength;
        /// <summary>
        /// 평균 쓰기 대기열 길이 * 
        /// </summary>
        public double m_nAvgDiskWriteQueueLength;
        /// <summary>
        /// 파일을 읽고 쓰는데 걸린 시간 * 
        /// </summary>
        public double m_nAvgDiskSecRead;
        /// <summary>
        /// Average write time; it pairs with m_nAvgDiskSecRead above.
        /// </summary>
        public double m_nAvgDiskSecWrite;
        /// <summary>
        /// 디스크 구분 명 
        /// </summary>
        public string m_strName = "";

        /// <summary>
        /// Shallow copy; the fields are value types or strings, so the copy can be changed on its
        /// own.
        /// </summary>
        public new MonitoringDiskInfo Copy()
        {
            return (MonitoringDiskInfo)this.MemberwiseClone();
        }
    }
    /// <summary>
    /// Per-camera monitoring entry. The resolution, fps, bitrate and retention values come from the
    /// recording profile; retention is in days.
    /// </summary>
    [Serializable]
    public class MonitoringCameraInfo : BaseCommand
    {
        /// <summary>
        /// SYSTEM_MONITORING_CAM_XXX * 
        /// </summary>
        public ulong m_nStatus;
        /// <summary>
        /// SM_CAM_DISK_STATUS_XXX * 
        /// </summary>
        public MONITORING_DISK_STATUS m_nDiskStatus;
        /// <summary>
        /// 녹화 프루파일 비디오 해상도 * 
        /// </summary>
        public Int32 m_nRecordHeight;
        /// <summary>
        /// 녹화 프루파일 비디오 해상도 * 
        /// </summary>
        public Int32 m_nRecordWidth;
        /// <summary>
        /// 녹화 프루파일 비디오 fps * 
        /// </summary>
        public Int32 m_nRecordFramerate;
        /// <summary>
        /// 녹화 프루파일 비디오 bitrate * 
        /// </summary>
        public Int32 m_nRecordBitrate;
        /// <summary>
        /// 녹화 프루파일 설정된 녹화 보관 기간 Days * 
        /// </summary>
        public Int32 m_nRecAutodelDuration;
        /// <summary>
        /// Declared without a summary comment; the code gives it no unit or set of values.
        /// </summary>
        public ulong m_nChannelType;

        /// <summary>
        /// Shallow copy; every field is a value type, so the copy is independent.
        /// </summary>
        public new MonitoringCameraInfo Copy()
        {
            return (MonitoringCameraInfo)this.MemberwiseClone();
        }
    }
}
