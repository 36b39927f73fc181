/*
 * Lists the machine's network adapters, identifies each one by a key of the form
 * "Description(MAC)", reports their status, IPv4 addresses and masks, and adds or removes IPv4
 * addresses. The changes are made by writing netsh commands to a hidden cmd process. Callers pass
 * lists of keys, IP groups and mask groups as delimited strings, which GetParsingArray and
 * GetParsingIPArray split up; entry i of each list belongs to key i. Each per-key lookup
 * enumerates the adapters again through GetInterfaceFromOneNIC, and the class keeps no state
 * besides the logger and defaultMAC. AddIP and RemoveIP first call GetNICStatus, so they go on
 * only when they get one or two keys that all match present adapters. They then call AddIPOne or
 * RemoveIPOne once per address and stop at the first error.
 */
using System;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Collections.Generic;
using log4net;
using System.Reflection;
using System.Diagnostics;
using System.Xml.Serialization;

namespace HAUtility.Network
{
    /// <summary>
    /// NIC 관련
    /// </summary>    
    public sealed class NetworkConfigurator
	{
        /// <summary>
        /// Shared log4net logger named after this class. Failures caught in the methods below are
        /// written here before those methods return null, false or an error code.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #region enum

        /// <summary>
        /// Eight two-digit groups joined by DELIMITER_MAC_NUMBER, which is the layout
        /// ConvertBytesToMACString produces for an eight-byte address. An adapter whose formatted
        /// address equals this exact string is left out of GetNICList and never matches a key in
        /// GetInterfaceFromOneNIC.
        /// </summary>
        private static readonly string defaultMAC                             = "00" + HAEnvironment.DELIMITER_MAC_NUMBER + "00" + HAEnvironment.DELIMITER_MAC_NUMBER + "00" + HAEnvironment.DELIMITER_MAC_NUMBER + "00" + HAEnvironment.DELIMITER_MAC_NUMBER + "00" + HAEnvironment.DELIMITER_MAC_NUMBER + "00" + HAEnvironment.DELIMITER_MAC_NUMBER + "00" + HAEnvironment.DELIMITER_MAC_NUMBER + "E0";
        #endregion
        #region methods

        /// <summary>
        /// Rebuilds a key with its MAC part reduced to letters and digits. For example,
        /// "LAN(0a:1b)" splits into "LAN" and "0a:1b", the MAC becomes "0A1B", and the result is
        /// "LAN(0A1B)". The key must contain parentheses, or the split helpers throw.
        /// </summary>
        private static string GetNICKeyConvertedOnlyHexNumber(string nicKey)
        {
            string mac = GetMACFromNICKey(nicKey);
            string name = GetNameFromNICKey(nicKey);

            mac = GetMACOnlyHexNumber(mac);

            return MakeNICKey(name, mac);
        }

        private static string GetMACOnlyHexNumber(string mac)
        {
            // Uppercasing first lets the A–Z test keep lowercase letters too. Every other
            // character, delimiters included, is dropped, and letters past F pass just like hex
            // digits.
            char[] splitter = mac.ToUpper().ToCharArray();
            string replacedResult = "";

            foreach (char check in splitter)
            {
                if (((check >= '0') && (check <= '9')) || ((check >= 'A') && (check <= 'Z')))
                {
                    replacedResult += check;
                }
            }
            return replacedResult;
        }    

        /// <summary>
        /// NIC를 식별할 수 있는 키 값을 반환 한다.
        /// </summary>
        /// <param name="nicName"></param>
        /// <param name="macAddress"></param>
        /// <returns></returns>
        public static string MakeNICKey(string nicName, string macAddress)
        {
            // Builds the key as name + "(" + mac + ")". The two split helpers cut at the last '('
            // and the last ')', so a name with its own parentheses still round-trips: "Card (2)"
            // with "00-1A" becomes "Card (2)(00-1A)".
            return nicName + "(" + macAddress + ")";
        }

        /// <summary>
        /// NIC 식별키 에서 NIC 이름을 알아온다.
        /// </summary>
        /// <param name="nicKey"></param>
        /// <returns></returns>
        public static string GetNameFromNICKey(string nicKey)
        {
            if (!string.IsNullOrEmpty(nicKey))
            {         
                // Cutting at the last '(' turns "Card (2)(00-1A)" into "Card (2)". A non-empty key
                // with no '(' gives -1 here, and Substring then throws
                // ArgumentOutOfRangeException.
                int lastIndex = nicKey.LastIndexOf('(');            

                return nicKey.Substring(0, lastIndex);                
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// NIC 식별키 에서 NIC 맥어드레스를 알아온다.
        /// </summary>
        /// <param name="nicKey"></param>
        /// <returns></returns>
        public static string GetMACFromNICKey(string nicKey)
        {
            if (!string.IsNullOrEmpty(nicKey))
            {                
                // Worked case "eth(00-1A)": '(' is at index 3, so start is 4; ')' is at index 9,
                // so end is 8. The length is 8 − 4 + 1 = 5, which gives "00-1A".
                int startMacIndex = nicKey.LastIndexOf('(') + 1;
                int endMacIndex = nicKey.LastIndexOf(')') - 1;

                return nicKey.Substring(startMacIndex, (endMacIndex - startMacIndex) + 1);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null both when the OS reports no usable network and when enumeration throws.
        /// Callers read null as "no adapters" and cannot tell the two cases apart.
        /// </summary>
        private static NetworkInterface[] GetNetworkInterfaces()
        {
            bool bAvailable = false;

            try
            {
                // If no interface has a usable connection, GetIsNetworkAvailable returns false and
                // the method returns null. It does not list the disconnected adapters, so every
                // lookup by key then fails.
                bAvailable = NetworkInterface.GetIsNetworkAvailable();
            }
            catch (Exception e)
            {
                log.Error(string.Format("[NetworkConfigurator] GetNetworkInterfaces : GetIsNetworkAvailable Exception - {0}, {1}", e.Message, e.StackTrace));
            }

            NetworkInterface[] ifaces = null;
                        
            if (bAvailable)
            {
                try
                {
                    ifaces = NetworkInterface.GetAllNetworkInterfaces();                                    
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[NetworkConfigurator] GetNetworkInterfaces : GetAllNetworkInterfaces Exception - {0}, {1}", e.Message, e.StackTrace));
                    ifaces = null;
                }
            }
            else
            {
                return null;
            }

            return ifaces;
        }


        /// <summary>
        /// MAC Address를 byte배열에서 string으로 변환한다
        /// </summary>
        /// <param name="addressBytes"></param>
        /// <returns></returns>
        public static string ConvertBytesToMACString(byte[] addressBytes)
        {
            // bFirst puts the delimiter only between bytes. {0x00, 0x1A, 0x2B} gives "00", then
            // delimiter + "1A", then delimiter + "2B". Both branches of each pair write the same
            // two digits, because {0:X2} of 0 is also "00". An empty array yields "", which
            // callers skip through IsNullOrEmpty.
            bool bFirst = true;

            try
            {
                if (addressBytes != null)
                {
                    string strAddr = "";

                    foreach (byte bytNum in addressBytes)
                    {
                        int byteValue = Convert.ToInt32(bytNum);

                        if (bFirst)
                        {
                            if (byteValue != 0)
                            {
                                strAddr += string.Format("{0:X2}", byteValue);
                            }
                            else
                            {
                                strAddr += "00";
                            }
                        }
                        else
                        {
                            if (byteValue != 0)
                            {
                                strAddr += HAEnvironment.DELIMITER_MAC_NUMBER + string.Format("{0:X2}", byteValue);
                            }
                            else
                            {
                                strAddr += HAEnvironment.DELIMITER_MAC_NUMBER + "00";
                            }
                        }

                        bFirst = false;
                    }
                    return strAddr;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                // Any exception while formatting is logged and gives null, which callers treat
                // like a missing address.
                log.Error(string.Format("[NetworkConfigurator] ConvertIPAddressBytesToString : Exception - {0}, {1}", e.Message, e.StackTrace));
                return null;
            }
        }

        /// <summary>
        /// NIC 식별키 에서 NIC를 알아온다. 
        /// </summary>
        /// <param name="nicKey">NIC 식별키</param>
        /// <returns></returns>
        private static NetworkInterface GetInterfaceFromOneNIC(string nicKey)
        {            
            // Enumerates the adapters again on every call and caches nothing, so a key resolves
            // against the adapters present at that moment.
            NetworkInterface[] nics = GetNetworkInterfaces();

            
            if (nics != null)
            {                
                foreach (NetworkInterface nic in nics)
                {
                    if (nic.GetPhysicalAddress() != null)
                    {
                        byte[] bytes = nic.GetPhysicalAddress().GetAddressBytes();
                        string address = ConvertBytesToMACString(bytes);

                        // Uses the same filter as GetNICList: an empty MAC, the defaultMAC string
                        // and an unnamed adapter are all skipped. Only keys that GetNICList could
                        // have produced can match.
                        if (!string.IsNullOrEmpty(address) && address != defaultMAC && !string.IsNullOrEmpty(nic.Name))
                        {
                            // The key is rebuilt from Description, not Name, plus the formatted
                            // MAC, and compared as an exact, case-sensitive string. The first
                            // matching adapter is returned.
                            if (MakeNICKey(nic.Description, address) == nicKey)
                            {
                                return nic;
                            }
                        }
                    }
                }
            }
                        
            return null;
        }
        
        /// <summary>
        /// Returns the adapter's Name, the connection name that the netsh lines use, as opposed to
        /// the Description used inside the key. Returns null when the key matches no adapter.
        /// </summary>
        private static string GetInterfaceNameFromOneNIC(string nicKey)
        {
            NetworkInterface nic = GetInterfaceFromOneNIC(nicKey);

            if (nic != null)
            {
                return nic.Name;
            }

            return null;
        }

        private static bool GetCountIPAddress(string nicKeyList, out Dictionary<string, int> countedIPAddress)
        {
            // Accepts one or two keys only. A null list sets the out value back to null below,
            // while three or more keys leave it empty.
            countedIPAddress = new Dictionary<string, int>();
            string[] nicKeyArray = GetParsingArray(nicKeyList);

            if (nicKeyArray != null)
            {
                //NIC가 1개 혹은 2개일때만
                if (nicKeyArray.Length == 1)
                {
                    countedIPAddress.Add(nicKeyArray[0], GetCountIPAddressFromOneNIC(nicKeyArray[0]));

                    return true;
                }
                else if (nicKeyArray.Length == 2)
                {
                    //첫번째 NIC와 두번째 NIC가 같으면
                    if (nicKeyArray[0] == nicKeyArray[1])
                    {
                        // A second key equal to the first is stored once, because Dictionary.Add
                        // throws on a duplicate key.
                        countedIPAddress.Add(nicKeyArray[0], GetCountIPAddressFromOneNIC(nicKeyArray[0]));
                    }
                    else
                    {
                        countedIPAddress.Add(nicKeyArray[0], GetCountIPAddressFromOneNIC(nicKeyArray[0]));
                        countedIPAddress.Add(nicKeyArray[1], GetCountIPAddressFromOneNIC(nicKeyArray[1]));
                    }

                    return true;
                }
                else
                {
                    // Regex.Split returns at least one element for non-null input, so reaching
                    // here means three or more keys.
                    log.Error(string.Format("[NetworkConfigurator] GetCountIPAddress : Parameter(nicKeyList) invalid - {0}", nicKeyList));

                    return false;
                }
            }
            else
            {
                countedIPAddress = null;

                return false;
            }
        }

        private static int GetCountIPAddressFromOneNIC(string nicKey)
        {
            NetworkInterface nic = GetInterfaceFromOneNIC(nicKey);

            try
            {
                // For an adapter reporting one IPv4 address and one IPv6 link-local address, Count
                // is 2 and the result is 1. If the key matches no adapter, nic is null, this line
                // throws, and the catch returns int.MaxValue.
                int guiCntIP = Convert.ToInt32(nic.GetIPProperties().UnicastAddresses.Count) - 1; //1개 제외 : Only Line-Local IPv6 Address

                log.Debug(string.Format("[NetworkConfigurator] GetCountIPAddressFromOneNIC : UnicastAddresses.Count(except 1EA : Line-Local IPv6 Address) ------------->{0}", guiCntIP));

                return guiCntIP;
            }
            catch (Exception e)
            {
                log.Error(string.Format("[NetworkConfigurator] GetCountIPAddressFromOneNIC : Exception - {0}, {1}", e.Message, e.StackTrace));

                return int.MaxValue;
            }
        }

        /// <summary>
        /// IP Address 리스트를 받는다.
        /// </summary>
        /// <param name="nicKeyList"></param>
        /// <returns></returns>
        public static bool GetIPAddressList(string nicKeyList, out Dictionary<string, List<string>> nicKeyIplistPairs)
        {            
            // The dictionary is created before the try block. After a caught exception the caller
            // still gets a non-null dictionary, holding only the keys handled before the failure.
            nicKeyIplistPairs = new Dictionary<string, List<string>>();

            try
            {
                string[] nicKeyArray = GetParsingArray(nicKeyList);

                if (nicKeyArray != null)
                {
                    foreach (string nicKey in nicKeyArray)
                    {
                        // A repeated key is looked up once, and later copies are skipped.
                        if (!nicKeyIplistPairs.ContainsKey(nicKey))
                        {
                            // The value is null when the adapter has no IPv4 address. A key
                            // matching no adapter makes GetIPAddressListFromOneNIC throw, which
                            // ends in the catch below and returns false.
                            nicKeyIplistPairs.Add(nicKey, GetIPAddressListFromOneNIC(nicKey));
                        }
                    }
                    // When the loop completes, at least one key has been added, because a non-null
                    // list always splits into at least one element.
                    if (nicKeyIplistPairs.Count > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    nicKeyIplistPairs = null;

                    return false;
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("[NetworkConfigurator] GetIPAddressList : Exception - {0}, {1}", e.Message, e.StackTrace));
                return false;
            }
        }


        /// <summary>
        /// A key that matches no adapter leaves nic null, and the next line throws
        /// NullReferenceException. GetIPAddressList and GetIPSubnetDic catch that and report false.
        /// </summary>
        public static List<string> GetIPAddressListFromOneNIC(string nicKey)
        {
            NetworkInterface nic = GetInterfaceFromOneNIC(nicKey);

            UnicastIPAddressInformationCollection uniAddrInfoCol = nic.GetIPProperties().UnicastAddresses;

            UnicastIPAddressInformation[] uniAddrInfoArray = new UnicastIPAddressInformation[uniAddrInfoCol.Count];

            uniAddrInfoCol.CopyTo(uniAddrInfoArray, 0);


            List<string> listIPAddress = new List<string>();

            foreach (UnicastIPAddressInformation address in uniAddrInfoArray)
            {
                // Keeps only IPv4 entries, in the order the OS reports them.
                if (IsSupportAddressFamily(address.Address.AddressFamily))
                {
                    listIPAddress.Add(address.Address.ToString());
                }
            }
            // Returns null rather than an empty list when the adapter has no IPv4 address, so
            // callers must check for null.
            if (listIPAddress.Count > 0)
            {
                return listIPAddress;
            }
            else
            {
                return null;
            }            
        }

        /// <summary>
        /// Follows the same flow as GetIPAddressList: distinct keys, a partly filled dictionary on
        /// exception, and null on a null list. Each value here is a list of (address, mask) pairs.
        /// </summary>
        public static bool GetIPSubnetDic(string nicKeyList, out Dictionary<string, List<KeyValuePair<string, string>>> IpSubnetPerNicDic)
        {
            IpSubnetPerNicDic = new Dictionary<string, List<KeyValuePair<string, string>>>();

            try
            {
                string[] nicKeyArray = GetParsingArray(nicKeyList);

                if (nicKeyArray != null)
                {
                    foreach (string nicKey in nicKeyArray)
                    {
                        if (!IpSubnetPerNicDic.ContainsKey(nicKey))
                        {
                            IpSubnetPerNicDic.Add(nicKey, GetIPSubnetListFromOneNIC(nicKey));
                        }
                    }
                    if (IpSubnetPerNicDic.Count > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    IpSubnetPerNicDic = null;
                    return false;
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("[NetworkConfigurator] GetIPAddressList : Exception - {0}, {1}", e.Message, e.StackTrace));
                return false;
            }
        }
        public static List<KeyValuePair<string, string>> GetIPSubnetListFromOneNIC(string nicKey)
        {
            NetworkInterface nic = GetInterfaceFromOneNIC(nicKey);

            UnicastIPAddressInformationCollection uniAddrInfoCol = nic.GetIPProperties().UnicastAddresses;

            UnicastIPAddressInformation[] uniAddrInfoArray = new UnicastIPAddressInformation[uniAddrInfoCol.Count];

            uniAddrInfoCol.CopyTo(uniAddrInfoArray, 0);


            List<KeyValuePair<string, string>> listIPSubnet = new List<KeyValuePair<string, string>>();

            foreach (UnicastIPAddressInformation address in uniAddrInfoArray)
            {
                if (IsSupportAddressFamily(address.Address.AddressFamily))
                {
                    listIPSubnet.Add(new KeyValuePair<string, string>(address.Address.ToString(), address.IPv4Mask.ToString()));
                }
            }
            // An adapter with no IPv4 address yields null rather than an empty list.
            if (listIPSubnet.Count <= 0)
            {
                listIPSubnet = null;
            }
            return listIPSubnet;
        }     

        /// <summary>
        /// Only AddressFamily.InterNetwork (IPv4) passes, so IPv6 entries never appear in the
        /// address or subnet lists.
        /// </summary>
        private static bool IsSupportAddressFamily(AddressFamily addressFamily)
        {
            if (addressFamily == AddressFamily.InterNetwork)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// NIC 리스트를 얻어온다.
        /// </summary>
        /// <returns></returns>
        public static bool GetNICList(out List<string> result)
        {
            // Returns true whenever enumeration succeeded, even if the filter left the list empty.
            // It returns false only when GetNetworkInterfaces returned null.
            result = new List<string>();

            NetworkInterface[] nics = GetNetworkInterfaces();

            if (nics != null)
            {
                foreach (NetworkInterface nic in nics)
                {   
                    if (nic.GetPhysicalAddress() != null)
                    {
                        byte[] bytes = nic.GetPhysicalAddress().GetAddressBytes();
                        string address = ConvertBytesToMACString(bytes);

                        if (!string.IsNullOrEmpty(address) && address != defaultMAC && !string.IsNullOrEmpty(nic.Name))
                        {
                            // Keys built here follow the format GetInterfaceFromOneNIC rebuilds,
                            // so callers pass these strings back as nicKey.
                            result.Add(MakeNICKey(nic.Description, address));
                        }
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Applies the same filter as the string overload but returns the adapter objects
        /// themselves.
        /// </summary>
        public static bool GetNICList(out List<NetworkInterface> result)
        {
            result = new List<NetworkInterface>();

            NetworkInterface[] nics = GetNetworkInterfaces();

            if (nics != null)
            {
                foreach (NetworkInterface nic in nics)
                {
                    if (nic.GetPhysicalAddress() != null)
                    {
                        byte[] bytes = nic.GetPhysicalAddress().GetAddressBytes();
                        string address = ConvertBytesToMACString(bytes);

                        if (!string.IsNullOrEmpty(address) && address != defaultMAC && !string.IsNullOrEmpty(nic.Name))
                        {
                            result.Add(nic);
                        }
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Follows the same one-or-two-key rule as GetCountIPAddress. AddIP and RemoveIP call this
        /// first, so they too handle at most two keys.
        /// </summary>
        public static bool GetNICStatus(string nicKeyList, out Dictionary<string, NIC_STATUS> result)
        {
            result = new Dictionary<string, NIC_STATUS>();
            if (nicKeyList != null)
            {
                string[] nicKeyArray = GetParsingArray(nicKeyList);
                if (nicKeyList != null)
                {
                    //NIC가 1개 혹은 2개일때만
                    if (nicKeyArray.Length == 2)
                    {
                        //첫번째 NIC와 두번째 NIC가 같으면
                        if (nicKeyArray[0] == nicKeyArray[1])
                        {
                            // Identical keys are stored once to avoid a duplicate Add.
                            result.Add(nicKeyArray[0], GetNICStatusFromOneNIC(nicKeyArray[0]));
                        }
                        else
                        {
                            result.Add(nicKeyArray[0], GetNICStatusFromOneNIC(nicKeyArray[0]));
                            result.Add(nicKeyArray[1], GetNICStatusFromOneNIC(nicKeyArray[1]));
                        }
                        return true;
                    }
                    else if (nicKeyArray.Length == 1)
                    {
                        result.Add(nicKeyArray[0], GetNICStatusFromOneNIC(nicKeyArray[0]));
                        return true;
                    }
                    else
                    {
                        // With three or more keys, the code logs and falls through to the Count
                        // check below. That check sees the empty dictionary and returns false.
                        log.Error(string.Format("[NetworkConfiguration] GetNicStatusFromNICKey : Parameter Invalid - {0}", nicKeyList));
                    }
                }
                else
                {
                    result = null;
                    return false;
                }
            }
            else
            {
                // A null list returns false with the empty, non-null dictionary created above.
                log.Error("[NetworkConfiguration] GetNicStatusFromNICKey : Parameter Invalid - nicKeyList is null)");
                return false;
            }
            if (result.Count > 0)
            {
                return true;
            }
            return false;
        }
        public static NIC_STATUS GetNICStatusFromOneNIC(string nicKey)
        {
            NetworkInterface nic = GetInterfaceFromOneNIC(nicKey);

            if (nic != null)
            {                
                // NIC_STATUS values 1–7 share their numbers with OperationalStatus Up through
                // LowerLayerDown, so this cast keeps the meaning.
                return (NIC_STATUS)(nic.OperationalStatus);                
            }
            else
            {
                // A key with no matching adapter, including one hidden by the defaultMAC or
                // empty-name filters, reports Invalid.
                return NIC_STATUS.Invalid;
            }
        }

        /// <summary>
        /// Accepts only characters that are letters or digits, '.' or ':', which is enough for IPv4
        /// and IPv6 text. A value cannot add spaces, quotes or line breaks to the netsh line it is
        /// written into. Null passes and is appended as empty text.
        /// </summary>
        private static bool IsSafeCommandValue(string value)
        {
            if (value == null)
            {
                return true;
            }
            foreach (char check in value)
            {
                if (!char.IsLetterOrDigit(check) && check != '.' && check != ':')
                {
                    return false;
                }
            }
            return true;
        }
        #endregion              

        #region APIs

        /// <summary>
        /// ERROR_NO is 0, and the rest follow as 1–4. The callers below use
        /// ERROR_NO_CONNECTED_INTERFACE for a key with Invalid status, ERROR_INNER_OPERATION for a
        /// failed status lookup or process error, ERROR_PARAMETER for bad, short or rejected input,
        /// and ERROR_UNKNOWN_MAC when no interface name is found.
        /// </summary>
        public enum NETWORKCONFIGURATOR_ERROR
        {
            ERROR_NO = 0,
            ERROR_NO_CONNECTED_INTERFACE,
            ERROR_INNER_OPERATION,
            ERROR_PARAMETER,
            ERROR_UNKNOWN_MAC            
        }

        /// <summary>
        /// Invalid takes the next value, 8, and lies outside the OperationalStatus range. It marks
        /// a key that matched no adapter.
        /// </summary>
        public enum NIC_STATUS
        {
            Up = 1,
            Down = 2,
            Testing = 3,
            Unknown = 4,
            Dormant = 5,
            NotPresent = 6,
            LowerLayerDown = 7,
            Invalid
        }



        /// Remove된 다음 후에 Add를 해야 , IP적용이됨.
        public static NETWORKCONFIGURATOR_ERROR RemoveIP(string nicKeyList, string ipList)
        {
            // An empty string is rejected the same way as null.
            if (string.IsNullOrEmpty(nicKeyList) || string.IsNullOrEmpty(ipList))
            {
                log.Error(string.Format("[NetworkConfiguration] RemoveIP : ERROR_PARAMETER - nicKeyList({0}) / ipList({1})", nicKeyList, ipList));
                return NETWORKCONFIGURATOR_ERROR.ERROR_PARAMETER;                
            }

            Dictionary<string, NIC_STATUS> nicStatus;

            // Fails for three or more keys, so at most two NICs are handled per call.
            if (!GetNICStatus(nicKeyList, out nicStatus))
            {
                return NETWORKCONFIGURATOR_ERROR.ERROR_INNER_OPERATION;
            }

            // Any key that matches no adapter stops the call before any command is sent.
            if (nicStatus.ContainsValue(NIC_STATUS.Invalid))
            {
                return NETWORKCONFIGURATOR_ERROR.ERROR_NO_CONNECTED_INTERFACE;
            }
                        

            string[] nicKeyArray = GetParsingArray(nicKeyList);            
            string[] ipListArray = GetParsingArray(ipList);            

            NETWORKCONFIGURATOR_ERROR error = NETWORKCONFIGURATOR_ERROR.ERROR_NO;

            // Key i pairs with IP group i, and groups beyond the key count are ignored. If there
            // are fewer groups than keys, ERROR_PARAMETER comes back at that index, after earlier
            // NICs were already processed.
            for (int i = 0; i < nicKeyArray.Length; i++)
            {
                if (ipListArray.Length <= i)
                {
                    return NETWORKCONFIGURATOR_ERROR.ERROR_PARAMETER;
                }

                //2013.02.25 서브넷에 복수 설정 가능
                string[] ipArray = GetParsingIPArray(ipListArray[i]);
                if (ipArray != null)
                {
                    for (int j = 0; j < ipArray.Length; j++)
                    {
                        // Each address is removed in its own cmd run. The first result other than
                        // ERROR_NO stops the loops and leaves later addresses untouched.
                        error = RemoveIPOne(nicKeyArray[i], ipArray[j]);

                        log.Debug(string.Format("[NetworkConfiguration] AddIP : NICKey({0}) IP({1}) - {2}",
                                nicKeyArray[i],
                                ipArray[j],
                                error));

                        if (error != NETWORKCONFIGURATOR_ERROR.ERROR_NO)
                        {
                            return error;
                        }
                    }
                }
            }

            // Holds the result of the last RemoveIPOne call, which is ERROR_NO when every removal
            // returned ERROR_NO.
            return error;
        }

        public static NETWORKCONFIGURATOR_ERROR AddIP(string nicKeyList, string ipList, string subnetMask)
        {
            log.Debug(string.Format("[NetworkConfiguration] AddIP : Input Param - Nic : {0}, IP : {1}, Sub : {2}", nicKeyList, ipList, subnetMask));
            
            if (string.IsNullOrEmpty(nicKeyList) || string.IsNullOrEmpty(ipList) || string.IsNullOrEmpty(subnetMask))
            {
                log.Error(string.Format("[NetworkConfiguration] AddIP : ERROR_PARAMETER - nicKeyList({0}) / ipList({1}) / ipList({2})", nicKeyList, ipList, subnetMask));
                return NETWORKCONFIGURATOR_ERROR.ERROR_PARAMETER;
            }

            Dictionary<string, NIC_STATUS> nicStatus;

            if (!GetNICStatus(nicKeyList, out nicStatus))
            {
                return NETWORKCONFIGURATOR_ERROR.ERROR_INNER_OPERATION;
            }

            if (nicStatus.ContainsValue(NIC_STATUS.Invalid))
            {
                return NETWORKCONFIGURATOR_ERROR.ERROR_NO_CONNECTED_INTERFACE;
            }
                        

            string[] nicKeyArray = GetParsingArray(nicKeyList);
            string[] ipArray = GetParsingArray(ipList);
            // subnetArray must hold one group per NIC. It is checked against the NIC count before
            // any NIC is changed.
            string[] subnetArray = GetParsingArray(subnetMask);

            if (subnetArray.Length < nicKeyArray.Length)
            {
                log.Error(string.Format("[NetworkConfiguration] AddIP : ERROR_PARAMETER - nicKeyList({0}) / subnetMask({1})", nicKeyList, subnetMask));
                return NETWORKCONFIGURATOR_ERROR.ERROR_PARAMETER;
            }

            NETWORKCONFIGURATOR_ERROR error = NETWORKCONFIGURATOR_ERROR.ERROR_NO;

            //2013.02.25 서브넷에 복수 설정 가능
            for (int i = 0; i < nicKeyArray.Length; i++)
            {
                // If key i has no IP group, ERROR_PARAMETER is returned, and NICs before index i
                // have already been changed.
                if (ipArray.Length <= i)
                {
                    return NETWORKCONFIGURATOR_ERROR.ERROR_PARAMETER;
                }

                string[] eIpArray = GetParsingIPArray(ipArray[i]);
                if (eIpArray != null)
                {
                    string[] eSubnetArray = GetParsingIPArray(subnetArray[i]);
                    if (eSubnetArray != null)
                    {
                        // The mask starts at the group's first entry and carries forward. For IPs
                        // a, b, c with masks "m1", "", "m3", a gets m1, b keeps m1 because its
                        // entry is empty, and c gets m3. With masks "m1" alone, all three get m1.
                        string subnet = eSubnetArray[0];
                        for (int j = 0; j < eIpArray.Length; j++)
                        {
                            if (j < eSubnetArray.Length && !string.IsNullOrEmpty(eSubnetArray[j]))
                            {
                                subnet = eSubnetArray[j];
                            }
                            // AddIPOne sends a delete line before the add line for the same
                            // address, so an address already on the adapter is removed and added
                            // again.
                            error = AddIPOne(nicKeyArray[i], eIpArray[j], subnet);

                            log.Debug(string.Format("[NetworkConfiguration] AddIP : NICKey({0}) IP({1}) Subnet({2}) - {3}",
                                    nicKeyArray[i],
                                    eIpArray[j],
                                    subnet,
                                    error));

                            // Stops at the first failure, including the ERROR_PARAMETER that
                            // AddIPOne returns after a duplicate check. Later addresses are not
                            // added.
                            if (error != NETWORKCONFIGURATOR_ERROR.ERROR_NO)
                            {
                                return error;
                            }
                        }
                    }
                }
            }

            return error;

        }


        public static NETWORKCONFIGURATOR_ERROR RemoveIPOne(string nicKey, string ip)
        {            
            // Resolves the key to the adapter's Name. When nothing matches, the method skips to
            // ERROR_UNKNOWN_MAC without starting a process.
            string name = GetInterfaceNameFromOneNIC(nicKey);

            if (name != null)
            {
                // The IP is limited by IsSafeCommandValue. The name must hold no double quote or
                // line break, because it is written inside double quotes on a single netsh line.
                if (!IsSafeCommandValue(ip) || name.IndexOfAny(new char[] { '"', '\r', '\n' }) >= 0)
                {
                    log.Error(string.Format("[NetworkConfiguration] RemoveIPOne : Invalid parameter - Name({0}) IP({1})", name, ip));
                    return NETWORKCONFIGURATOR_ERROR.ERROR_PARAMETER;
                }

                ProcessStartInfo startInfo = new ProcessStartInfo();

                // Runs cmd with redirected standard input so that each written line becomes one
                // command, with no visible window.
                startInfo.FileName = "cmd";
                startInfo.RedirectStandardInput = true;
                startInfo.RedirectStandardOutput = true;
                startInfo.RedirectStandardError = true;
                startInfo.UseShellExecute = false;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.CreateNoWindow = true;


                Process process = null;

                try
                {
                    process = new Process();

                    // Reads the OS major version to choose the netsh subcontext below: "ip" when
                    // the major version is 5 or lower, "ipv4" otherwise.
                    Version ver = System.Environment.OSVersion.Version;
                                        
                    process.StartInfo = startInfo;
                    process.Start();

                    // The first line starts netsh interactively inside cmd. The following lines
                    // enter the interface context and the ip or ipv4 subcontext, so the delete
                    // line runs inside that context.
                    process.StandardInput.Write("netsh" + Environment.NewLine);
                    process.StandardInput.Write("interface" + Environment.NewLine);

                    if (ver.Major <= 5)
                    {
                        process.StandardInput.Write("ip" + Environment.NewLine);
                    } 
                    else
                    {
                        process.StandardInput.Write("ipv4" + Environment.NewLine);
                    }

                    log.Debug(string.Format("[NetworkConfiguration] RemoveIPOne : Name({0}) NICKey({1}) IP({2})", name, nicKey, ip));

                    // For an adapter named LAN1 the line reads: delete address "LAN1" addr=
                    // followed by the IP.
                    process.StandardInput.Write("delete address \"" + name + "\" addr=" + ip + Environment.NewLine);

                    // Closing standard input ends cmd's input stream, so netsh and cmd can finish
                    // and WaitForExit can return.
                    process.StandardInput.Dispose();

                    // Waits up to 5000 ms and kills the process if it is still running. A timeout
                    // is logged, but ERROR_NO is still returned because netsh's output is never
                    // read. The result only means the commands were written.
                    if (process.WaitForExit(5000) == false)
                    {
                        process.Kill();
                        log.Error("[NetworkConfiguration] RemoveIPOne : Command Timeout ");
                    }
                    process.Dispose();
                    process = null;

                    return NETWORKCONFIGURATOR_ERROR.ERROR_NO;
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[NetworkConfiguration] RemoveIPOne : Exception - {0}, {1}", e.Message, e.StackTrace));
                    // Exceptions, such as cmd failing to start or the stream writes failing, give
                    // ERROR_INNER_OPERATION. The finally block disposes a process that was not
                    // already released.
                    return NETWORKCONFIGURATOR_ERROR.ERROR_INNER_OPERATION;
                }
                finally
                {
                    if (process != null)
                    {
                        process.Dispose();
                        process = null;
                    }
                }                
            }
            else
            {
                return NETWORKCONFIGURATOR_ERROR.ERROR_UNKNOWN_MAC;
            }
        }


        public static NETWORKCONFIGURATOR_ERROR AddIPOne(string nicKey, string ip, string subnetMask)
        {
            string name = GetInterfaceNameFromOneNIC(nicKey);

            if (name != null)
            {
                // The mask passes the same character check as the IP, because both are written
                // unquoted on the netsh lines.
                if (!IsSafeCommandValue(ip) || !IsSafeCommandValue(subnetMask) || name.IndexOfAny(new char[] { '"', '\r', '\n' }) >= 0)
                {
                    log.Error(string.Format("[NetworkConfigurator] AddIPOne : Invalid parameter - Name({0}) IP({1}) Subnet({2})", name, ip, subnetMask));
                    return NETWORKCONFIGURATOR_ERROR.ERROR_PARAMETER;
                }

                ProcessStartInfo startInfo = new ProcessStartInfo();

                startInfo.FileName = "cmd";
                startInfo.RedirectStandardInput = true;
                startInfo.RedirectStandardOutput = true;
                startInfo.RedirectStandardError = true;
                startInfo.UseShellExecute = false;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.CreateNoWindow = true;


                Process process = null;
                

                try
                {
                    process = new Process();

                    Version ver = System.Environment.OSVersion.Version;

                    process.StartInfo = startInfo;
                    process.Start();

                    process.StandardInput.Write("netsh" + Environment.NewLine);
                    process.StandardInput.Write("interface" + Environment.NewLine);


                    if (ver.Major <= 5)
                    {
                        process.StandardInput.Write("ip" + Environment.NewLine);
                    }
                    else
                    {
                        process.StandardInput.Write("ipv4" + Environment.NewLine);
                    }

                    log.Debug(string.Format("[NetworkConfigurator] AddIPOne : Name({0}) NICKey({1}) IP({2}) Subnet({3})", name, nicKey, ip, subnetMask));

                    // For LAN1 the two lines read: delete address "LAN1" followed by the IP and
                    // mask, then add address "LAN1" followed by the same IP and mask. The delete
                    // is always sent before the add.
                    process.StandardInput.Write("delete address \"" + name + "\" " + ip + " " + subnetMask + Environment.NewLine);

                    process.StandardInput.Write("add address \"" + name + "\" " + ip + " " + subnetMask + Environment.NewLine);

                    // Waits up to 5000 ms. On timeout, input is closed and the process is killed
                    // and logged, and the duplicate check below runs either way.
                    if (process.WaitForExit(5000) == false)
                    {
                        process.StandardInput.Dispose();
                        process.Kill();
                        log.Error("[NetworkConfigurator] AddIPOne : Command Timeout ");
                    }
                    process.Dispose();

                    process = null;

                    // Looks for the new address on every adapter. If duplicate address detection
                    // marks it Duplicate, ERROR_PARAMETER is returned even though the add was
                    // sent.
                    if(!DisplayUnicastAddresses(ip))
                    { 
                      return NETWORKCONFIGURATOR_ERROR.ERROR_PARAMETER;
                    }
                    return NETWORKCONFIGURATOR_ERROR.ERROR_NO;
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[NetworkConfigurator] AddIPOne : Exception - {0}, {1}", e.Message, e.StackTrace));
                    return NETWORKCONFIGURATOR_ERROR.ERROR_INNER_OPERATION;
                }
                finally
                {
                    if (process != null)
                    {
                        process.Dispose();
                        process = null;
                    }
                }                
            }
            else
            {
                return NETWORKCONFIGURATOR_ERROR.ERROR_UNKNOWN_MAC;
            }
        }

        /// <summary>
        /// Scans every adapter through GetAllNetworkInterfaces, with no availability check and no
        /// defaultMAC filter. Returns true unless an entry whose text equals ip is in Duplicate
        /// state, so an address that is not found at all also gives true. Exceptions reach
        /// AddIPOne's catch.
        /// </summary>
        public static Boolean DisplayUnicastAddresses(string ip)
        {
            Boolean noDuplicate = true;
            log.Debug("[NetworkConfigurator] DisplayUnicastAddresses ############ start ##############");
            NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface adapter in adapters)
            {
                IPInterfaceProperties properties = adapter.GetIPProperties();
                UnicastIPAddressInformationCollection u_address = properties.UnicastAddresses;
                if (u_address.Count <= 0)
                    continue;

                foreach (UnicastIPAddressInformation address in u_address)
                {
                    // Exact text comparison: ip must match IPAddress.ToString output, so text with
                    // spaces or leading zeros never matches and the result stays true.
                    if (address.Address.ToString() == ip.ToString())
                    {
                      
                        log.Debug(String.Format("[NetworkConfigurator] DisplayUnicastAddresses ######## Unicast Address ......................... : {0}", address.Address));
                        log.Debug(String.Format("[NetworkConfigurator] DisplayUnicastAddresses ######## Duplicate Address Detection .......... : {0}", address.DuplicateAddressDetectionState));
                        // Comparing the enum's name as text is equivalent to testing
                        // DuplicateAddressDetectionState.Duplicate.
                        if (address.DuplicateAddressDetectionState.ToString() == "Duplicate")
                        {
                            noDuplicate = false;
                            // The break leaves only the current adapter's loop. Later adapters are
                            // still scanned, but noDuplicate stays false.
                            break;
                        }
                    }
                }

            }
            log.Debug(String.Format("[NetworkConfigurator] DisplayUnicastAddresses ############ end ##############rtnValue::{0}", noDuplicate));
            return noDuplicate;
        }

        /// <summary>
        /// Trims only the ends of the whole string, and each element keeps its own spaces.
        /// Regex.Split treats HAEnvironment.DELIMITER as a regular expression pattern. Null gives
        /// null, "" gives one empty element, and non-null input always yields at least one element.
        /// </summary>
        public static string[] GetParsingArray(string arr)
        {
            if (arr != null)
            {
                arr = arr.Trim();

                return Regex.Split(arr, HAEnvironment.DELIMITER);
            }
            return null;
        }

        /// <summary>
        /// Works like GetParsingArray with DELIMITER_IP_ADDRESS as the pattern. It splits one
        /// per-NIC group into its addresses or masks.
        /// </summary>
        public static string[] GetParsingIPArray(string arr)
        {
            if (arr != null)
            {
                arr = arr.Trim();

                return Regex.Split(arr, HAEnvironment.DELIMITER_IP_ADDRESS);
            }
            return null;
        }
        #endregion
    }
}
