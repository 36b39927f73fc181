using System;

namespace ElvoVio.Units
{
    [Serializable]
    public class Device : Unit
    {
        //Object ID
        public byte[] m_byteOID;            //추가센서장치 해당 oid (db)
        
        //Unit Capability
        //센서 정당성을 protocol 에서 admin 에게 물어보는 시점에 
        //같이 셋팅.
        public UNIT_CAP m_nUnitCap;         //장치의 유닛 기능 셋

        
        //ETC
        public string m_strVendorName;
        public string m_strModelName;
        public string m_strVersion;
        //추가장치의 MAC Address
        public string m_strMACAddress;
        //Address(IP) Type : v4, v6
        public int m_nAddressType;
        //SENSOR IP
        public string m_strAddress;
        //Port
        public int m_nDevicePort;
        public int m_nHttpPort;        //HTTP 컨트롤을 위한...

        public string m_strUserID;          //추가장치의 UserID
        public string m_strPassword;        //추가장치의 Password
        //ENCRYPTION TYPE
        public int m_nEnc;                //추가장치의 인코딩 타입

        //XNP 장치에서는 NVR 과 Header 를 맞추기 위한...(호환성)
        public int m_nPriority;

        //활성화 카메라 카운트
        public int m_nActivateCameraCount;  //StartStreaming 장치에서 시작된 Camera의 수
        
        /// <summary>
        /// Plain flag that starts false; the constructor does not derive it from any other field.
        /// </summary>
        public bool m_bReconnect;       //재연결 되었는가? 해당 Unit 하위 Camera.

        //셋업툴에서 등록할 때 쓰이는 정보
        //DDNS ID 가 입력되어 있다면 카메라가 DDNS 로 추가되는 것이며
        //입력되지 않았다면 IP 이든 DDNS 주소이던 추가되는 것이다.
        public string m_strDDNSID;

        //추가시 사용된 DDNS ID를 출력하기 위한 Unit Name
        public string m_strDisplayName;

        //constructor
        public Device()
        {
            m_nUnitCap = UNIT_CAP.NONE;

            m_strVendorName = "";
            m_strModelName = "";
            m_strVersion = "";

            m_strMACAddress = "";
            m_nAddressType = 0;

            m_strAddress = "";
            m_nDevicePort = 0;
            m_nHttpPort = 0;

            m_strUserID = "";
            m_strPassword = "";

            m_nEnc = 0;

            // The OID buffer is always allocated at 10 bytes, so it is never null after
            // construction.
            m_byteOID = new byte[10];

            m_nActivateCameraCount = 0;
            m_bReconnect = false;

            m_strDDNSID = "";

            m_strDisplayName = "";

        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. Strings and numbers are independent afterwards,
        /// but the copy shares the same m_byteOID array, so changing a byte in one device shows up
        /// in the other.
        /// </summary>
        public Device Copy()
        {
            return (Device)this.MemberwiseClone();
        }

        //destructor
        ~Device() { }

    }
}
