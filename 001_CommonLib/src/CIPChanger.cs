/*
 * Looks up local network adapters by MAC address through the iphlpapi GetAdaptersInfo list, then
 * acts on the match. It can return the adapter's GUID-style name or its description, release or
 * renew its DHCP lease, or write its DNS servers into the registry and set a static address. Each
 * lookup allocates an unmanaged buffer, retries once with the size the API reports, walks the
 * linked adapter records with Marshal.PtrToStructure, and frees the buffer before returning.
 * SetNetworkInfo chains these steps: it resolves the GUID first, writes DNS second, and sets the
 * address only if the DNS write succeeded. No state is kept between calls.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Diagnostics;

namespace CommonLib
{
    public partial class CIPChanger : IDisposable
    {
        /// <summary>
        /// Native buffer limits that size the inline strings and the hardware address array; the +4
        /// in the field sizes below keeps each field the same length as in the native record.
        /// </summary>
        private const int MAX_ADAPTER_NAME_LENGTH = 256;
        private const int MAX_ADAPTER_DESCRIPTION_LENGTH = 128;
        private const int MAX_ADAPTER_ADDRESS_LENGTH = 8;

        /// <summary>
        /// Holds the fixed 16-character text of one dotted address; with the default Ansi character
        /// set of StructLayout this is 16 bytes inline.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class IP_ADDRESS_STRING
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string Address;
        }

        /// <summary>
        /// One node of a native linked list of address and mask pairs; Next points to the following
        /// node or is zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class IP_ADDR_STRING
        {
            public IntPtr Next;
            public readonly IP_ADDRESS_STRING IpAddress = new IP_ADDRESS_STRING();
            public readonly IP_ADDRESS_STRING IpMask = new IP_ADDRESS_STRING();
            public Int32 Context;
        }

        /// <summary>
        /// Managed copy of one native adapter record, which PtrToStructure fills field by field by
        /// position. Reordering, adding or resizing any field shifts every later offset and
        /// corrupts Next, Address and the names read below.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class IP_ADAPTER_INFO
        {
            /// <summary>
            /// Points to the next adapter record inside the same buffer; zero ends the lookup
            /// loops.
            /// </summary>
            public IntPtr Next;

            public Int32 ComboIndex;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_ADAPTER_NAME_LENGTH + 4)]
            public string AdapterName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_ADAPTER_DESCRIPTION_LENGTH + 4)]
            public string AdapterDescription;
            public UInt32 AddressLength;
            /// <summary>
            /// Hardware address bytes; the lookups format only the first six of these eight bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_ADAPTER_ADDRESS_LENGTH)]
            public byte[] Address;
            public Int32 Index;
            public UInt32 Type;
            public UInt32 DhcpEnabled;
            public IntPtr CurrentIpAddress;
            public readonly IP_ADDR_STRING IpAddressList = new IP_ADDR_STRING();
            public readonly IP_ADDR_STRING GatewayList = new IP_ADDR_STRING();
            public readonly IP_ADDR_STRING DhcpServer = new IP_ADDR_STRING();
            public Boolean HaveWins;
            public readonly IP_ADDR_STRING PrimaryWinsServer = new IP_ADDR_STRING();
            public readonly IP_ADDR_STRING SecondaryWinsServer = new IP_ADDR_STRING();
            public Int32 LeaseObtained;
            public Int32 LeaseExpires;
        }

        /// <summary>
        /// Index and name pair handed to IpReleaseAddress and IpRenewAddress to pick the adapter.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class IP_ADAPTER_INDEX_MAP
        {
            public UInt32 Index;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string Name;
        }


        /// <summary>
        /// Fills the caller's buffer with the adapter list. When the buffer is too small it returns
        /// 111 and writes the required byte count into pBufOutLen, which the lookups use for their
        /// second attempt.
        /// </summary>
        [DllImport("iphlpapi.dll", CharSet = CharSet.Ansi)]
        static extern int GetAdaptersInfo(IntPtr pAdapterInfo, ref Int32 pBufOutLen);

        [DllImport("iphlpapi.dll", CharSet = CharSet.Ansi)]
        static extern int SetAdapterIpAddress(string GUID, int bUseDHCP, int nID, int nMask, int nGateway);

        [DllImport("iphlpapi.dll", CharSet = CharSet.Ansi)]
        static extern int IpReleaseAddress(IP_ADAPTER_INDEX_MAP AdapterInfo);

        [DllImport("iphlpapi.dll", CharSet = CharSet.Ansi)]
        static extern int IpRenewAddress(IP_ADAPTER_INDEX_MAP AdapterInfo);

        

        public CIPChanger()
        {

        }

        // A dotted address as the IPAddr DWORD iphlpapi takes (bytes in network order).
        static int MakeIPAddress(string szAddress)
        {
            return BitConverter.ToInt32(System.Net.IPAddress.Parse(szAddress).GetAddressBytes(), 0);
        }

        /// <summary>
        /// Returns -1 when no adapter has the MAC, otherwise the DNS result (0 or -1). The address
        /// is applied with bUseDHCP 0 only after DNS succeeds, and the result of
        /// SetAdapterIpAddress is discarded. So 0 reflects only the GUID lookup and the DNS write.
        /// A malformed address string throws from IPAddress.Parse inside MakeIPAddress.
        /// </summary>
        public int SetNetworkInfo(string szMAC, string szIPAddress, string szSubnet, string szGateway, string szFirstDNS, string szSecondDNS)
        {
            int nRet;
            string szGUID = GetGUIDByMAC(szMAC);
            if (szGUID == "") return -1;

            nRet = ChangeDNSServer(szGUID, szFirstDNS, szSecondDNS);
            if (nRet == 0)
            {
                int nIP, nSubnet, nGateway;

                // Each string becomes a four-byte value whose first octet sits in the lowest byte
                // on a little-endian machine.
                nIP = MakeIPAddress(szIPAddress);
                nSubnet = MakeIPAddress(szSubnet);
                nGateway = MakeIPAddress(szGateway);

                SetAdapterIpAddress(szGUID, 0, nIP, nSubnet, nGateway);
            }

            return nRet;
        }

        /// <summary>
        /// Writes one interface's NameServer value under the TCP/IP parameters key as a
        /// comma-separated list and returns 0, or logs any exception and returns -1. For first A
        /// and second B the value becomes "A,B"; a second entry that is blank or only spaces leaves
        /// just "A". A null ipSecond throws inside the try, so it also returns -1.
        /// </summary>
        public int ChangeDNSServer(string szGUID, string ipFirst, string ipSecond)
        {
            String szKeyName;
            String szSecond;

            try
            {
                // szGUID is the adapter name string returned by GetGUIDByMAC and becomes the last
                // key segment.
                szKeyName = String.Format(@"SYSTEM\CurrentControlSet\Services\TcpIp\Parameters\Interfaces\{0}", szGUID);

                (Registry.LocalMachine).CreateSubKey(szKeyName);

                if (ipSecond.Trim() == "")
                {
                    szSecond = "";
                }
                else
                {
                    szSecond = "," + ipSecond;
                }

                // Registry.SetValue needs the full path with its root, so the HKEY_LOCAL_MACHINE
                // prefix is added here, while CreateSubKey above takes the path relative to
                // LocalMachine.
                Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + szKeyName, "NameServer", ipFirst + szSecond);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("NameServer Set Error : " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Renews the DHCP lease (nOnOff 1) or releases it (any other value) for every adapter
        /// whose MAC matches. It then maps the last API result to 0 for success and -1 otherwise.
        /// </summary>
        public int EnableNetworkAdapter(string szMAC, int nOnOff)
        {
            IP_ADAPTER_INFO Aux;
            IP_ADAPTER_INDEX_MAP IpInfo;
            // Starts at MaxValue, so a failed list call or no matching adapter ends as -1.
            UInt32 uResult = UInt32.MaxValue;
            Int32 info_size = Marshal.SizeOf(typeof(IP_ADAPTER_INFO));
            IntPtr ptrAux = Marshal.AllocHGlobal(info_size);
            // ptrDummy always names the buffer currently owned, so the single FreeHGlobal at the
            // end releases whichever allocation is live after a possible retry.
            IntPtr ptrDummy = ptrAux;
            int nRet;

             nRet = GetAdaptersInfo(ptrAux, ref info_size);
             if (nRet == 111)
             {   // Buffer overflow

                 Marshal.FreeHGlobal(ptrAux);
                 ptrDummy = Marshal.AllocHGlobal(info_size);
                 nRet = GetAdaptersInfo(ptrDummy, ref info_size);
             }

            if (nRet == 0)
             {
                 // Unlike the two lookups this loop has no break, so if several records match,
                 // each one is released or renewed and only the last result counts.
                 for (IntPtr ptrNext = ptrDummy; ptrNext != IntPtr.Zero; ptrNext = Aux.Next)
                 {
                 Aux = (IP_ADAPTER_INFO)Marshal.PtrToStructure(ptrNext, typeof(IP_ADAPTER_INFO));

                 // The comparison text is six two-digit uppercase hex bytes joined by colons, e.g.
                 // bytes 0x0A,0x1B,… give "0A:1B:…". Callers must pass the same colon form, though
                 // case is ignored because both sides go through ToUpper.
                 String szDummyMac = String.Format("{0:X02}:{1:X02}:{2:X02}:{3:X02}:{4:X02}:{5:X02}", Aux.Address[0], Aux.Address[1], Aux.Address[2], Aux.Address[3], Aux.Address[4], Aux.Address[5]);
                 if (szMAC.ToUpper() == szDummyMac.ToUpper())
                 {
                    IpInfo = new IP_ADAPTER_INDEX_MAP();
                    IpInfo.Index = (UInt32)Aux.Index;
                    IpInfo.Name = Aux.AdapterName;
                    if (nOnOff == 1)
                    {
                        uResult = (UInt32)IpRenewAddress(IpInfo);
                    }
                    else
                    {
                        uResult = (UInt32)IpReleaseAddress(IpInfo);
                    }
                }
                 }
            }
             else
             {
                 uResult = UInt32.MaxValue;
             }

             Marshal.FreeHGlobal(ptrDummy);

             int nRtnVl = -1;
             if (uResult == 0)
             {
                 // ~(-1) is 0, so a zero API result yields 0 and anything else keeps -1.
                 nRtnVl = ~nRtnVl;
             }

             return nRtnVl;
        }

        //MAC 주소를 입력시 Network GUID를 리턴한다.
        public string GetGUIDByMAC(string szCompareMAC)
        {
            // Returns the AdapterName of the first adapter whose formatted MAC matches. It returns
            // an empty string when none matches or the list call fails, and SetNetworkInfo treats
            // that empty string as not found.
            IP_ADAPTER_INFO Aux;
            Int32 info_size = Marshal.SizeOf(typeof(IP_ADAPTER_INFO));
            IntPtr ptrAux = Marshal.AllocHGlobal(info_size);
            IntPtr ptrDummy = ptrAux;
            int nRet;
            string szGUID = "";

            // Uses the same two-step call as EnableNetworkAdapter: a first try sized for one
            // record, then one retry with the size the API reported.
            nRet = GetAdaptersInfo(ptrAux, ref info_size);
            if (nRet == 111)
            {   // Buffer overflow

                Marshal.FreeHGlobal(ptrAux);
                ptrDummy = Marshal.AllocHGlobal(info_size);
                nRet = GetAdaptersInfo(ptrDummy, ref info_size);
            }

            if (nRet == 0)
            {
                for (IntPtr ptrNext = ptrDummy; ptrNext != IntPtr.Zero; ptrNext = Aux.Next)
                {
                Aux = (IP_ADAPTER_INFO)Marshal.PtrToStructure(ptrNext, typeof(IP_ADAPTER_INFO));

                String szDummyMac = String.Format("{0:X02}:{1:X02}:{2:X02}:{3:X02}:{4:X02}:{5:X02}", Aux.Address[0], Aux.Address[1], Aux.Address[2], Aux.Address[3], Aux.Address[4], Aux.Address[5]);
                if (szCompareMAC.ToUpper() == szDummyMac.ToUpper())
                {
                    szGUID = Aux.AdapterName;
                    break;
                }
                }
            }

            Marshal.FreeHGlobal(ptrDummy);

            return szGUID;
        }
 

        /// <summary>
        /// Same walk as GetGUIDByMAC, but returns the AdapterDescription of the first match, or an
        /// empty string.
        /// </summary>
        public string GetNameByMAC(string szCompareMAC)
        {
            IP_ADAPTER_INFO Aux;
            Int32 info_size = Marshal.SizeOf(typeof(IP_ADAPTER_INFO));
            IntPtr ptrAux = Marshal.AllocHGlobal(info_size);
            IntPtr ptrDummy = ptrAux;
            int nRet;
            string szName = "";

            nRet = GetAdaptersInfo(ptrAux, ref info_size);
            if (nRet == 111)
            {   // Buffer overflow

                Marshal.FreeHGlobal(ptrAux);
                ptrDummy = Marshal.AllocHGlobal(info_size);
                nRet = GetAdaptersInfo(ptrDummy, ref info_size);
            }

            if (nRet == 0)
            {
                for (IntPtr ptrNext = ptrDummy; ptrNext != IntPtr.Zero; ptrNext = Aux.Next)
                {
                Aux = (IP_ADAPTER_INFO)Marshal.PtrToStructure(ptrNext, typeof(IP_ADAPTER_INFO));

                String szDummyMac = String.Format("{0:X02}:{1:X02}:{2:X02}:{3:X02}:{4:X02}:{5:X02}", Aux.Address[0], Aux.Address[1], Aux.Address[2], Aux.Address[3], Aux.Address[4], Aux.Address[5]);
                if (szCompareMAC.ToUpper() == szDummyMac.ToUpper())
                {
                    szName = Aux.AdapterDescription;
                    break;
                }
                }
            }

            Marshal.FreeHGlobal(ptrDummy);

            return szName;
        }

        /// <summary>
        /// The class keeps no unmanaged state between calls, because each method frees its own
        /// buffer, so disposing releases nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing) return;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
