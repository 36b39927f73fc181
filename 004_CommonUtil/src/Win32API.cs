/*
 * Wraps a few Win32 calls and builds two helpers on them. GetTickDiff measures elapsed ticks of
 * the 32-bit tick counter across its wraparound. IsMemberOfAdmins looks up the local name of the
 * built-in Administrators group from its well-known SID and enumerates local groups with
 * NetLocalGroupEnum to find that group. It then lists the group's members with
 * NetLocalGroupGetMembers and compares each member name with the user name, with any domain prefix
 * removed. Buffers returned by the NetApi calls are released with NetApiBufferFree.
 */
using System;

using System.Runtime.InteropServices;

namespace CommonUtil
{
    public class Win32API
    {
        [DllImport("kernel32.dll")]

        public static extern int GetLastError();

        /// <summary>
        /// 开机时间计数器
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern uint GetTickCount();

        [DllImport("netapi32.dll")]
        internal static extern void NetApiBufferFree(IntPtr bufptr);

        /// <summary>
        /// Level-1 group entry as laid out in the NetApi buffer; the string fields are pointers
        /// into that buffer and are read before it is freed.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal struct LOCALGROUP_INFO_1
        {
            public IntPtr lpszGroupName;
            public IntPtr lpszComment;
        }

        /// <summary>
        /// Level-1 member entry; only lgrmi1_name is read by IsMemberOfAdmins.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal struct LOCALGROUP_MEMBERS_INFO_1
        {
            public IntPtr lgrmi1_sid;
            public IntPtr lgrmi1_sidusage;
            public IntPtr lgrmi1_name;
        }

        [DllImport("netapi32.dll")]
        internal static extern uint NetLocalGroupGetMembers(IntPtr ServerName,
           IntPtr GrouprName,
           uint level,
           ref IntPtr siPtr,
           uint prefmaxlen,
           ref uint entriesread,
           ref uint totalentries,
           IntPtr resumeHandle);

        [DllImport("netapi32.dll")]
        internal static extern uint NetLocalGroupEnum(IntPtr ServerName,
           uint level,
           ref IntPtr siPtr,
           uint prefmaxlen,
           ref uint entriesread,
           ref uint totalentries,
           IntPtr resumeHandle);

        /// <summary>
        /// When the counter wraps, the distance runs from nPre up to the maximum and on from zero,
        /// e.g. nPre = uint.MaxValue - 5 and nCur = 4 give 5 + 4 + 1 = 10. Intervals of 2^32 ticks
        /// or more cannot be told apart.
        /// </summary>
        public static uint GetTickDiff(uint nPre, uint nCur)
        {
            if (nCur >= nPre)
            {
                return nCur - nPre;
            }
            else
            {
                return uint.MaxValue - nPre + nCur + 1;
            }
        }

        /// <summary>
        /// 判断某用户是否是Administrators成员
        /// </summary>
        public static bool IsMemberOfAdmins(string strUserName)
        {
            IntPtr localGroups = IntPtr.Zero;
            IntPtr localGroupUsers = IntPtr.Zero;

            int LOCALGROUP_INFO_SIZE = Marshal.SizeOf(typeof(Win32API.LOCALGROUP_INFO_1));
            int LOCALGROUP_MEMBERS_INFO_SIZE = Marshal.SizeOf(typeof(Win32API.LOCALGROUP_MEMBERS_INFO_1));

            uint totalGroupEntriesRead = 0;
            uint totalGroupEntries = 0;
            uint totalGroupUserEntriesRead = 0;
            uint totalGroupusEntries = 0;

            string[] arrLocalAdmin;

            if (strUserName.IndexOf(@"\") > 0)
            {
                arrLocalAdmin = strUserName.Split('\\');
                strUserName = arrLocalAdmin[1];
            }

            // Level 1 fills LOCALGROUP_INFO_1 entries, and a preferred length of 0xffffffff asks
            // for every entry in one buffer, so no resume handle is passed.
            uint nRet = Win32API.NetLocalGroupEnum(IntPtr.Zero,
                1,
                ref localGroups,
                unchecked(0xffffffff),
                ref totalGroupEntriesRead,
                ref totalGroupEntries,
                IntPtr.Zero);

            // The group is found through its well-known SID rather than a fixed name, so a
            // localized group name still matches; the translated account name carries a prefix
            // such as BUILTIN, which is stripped below.
            System.Security.Principal.SecurityIdentifier adminSid = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.BuiltinAdministratorsSid, null);
            System.Security.Principal.NTAccount adminAccount = adminSid.Translate(typeof(System.Security.Principal.NTAccount)) as System.Security.Principal.NTAccount;
            string strLocalAdmin = null;
            if (adminAccount != null)
            {
                strLocalAdmin = adminAccount.Value;
            }
            if (strLocalAdmin != null)
            {
                if (strLocalAdmin.IndexOf(@"\") > 0)
                {
                    arrLocalAdmin = strLocalAdmin.Split('\\');
                    strLocalAdmin = arrLocalAdmin[1];
                }
            }
            // Entries sit back to back, so entry i lies at the buffer start plus i times the
            // struct size.
            long nOffset = localGroups.ToInt64();

            for (int i = 0; i < totalGroupEntries; i++)
            {
                long itemptr = nOffset + LOCALGROUP_INFO_SIZE * i;
                Win32API.LOCALGROUP_INFO_1 localgroupinfo = (Win32API.LOCALGROUP_INFO_1)Marshal.PtrToStructure(new IntPtr(itemptr), typeof(Win32API.LOCALGROUP_INFO_1));

                string strLocalGroup = Marshal.PtrToStringAuto(localgroupinfo.lpszGroupName);
                // String == is an ordinal, case-sensitive comparison, as is the member-name check
                // below.
                if (strLocalGroup == strLocalAdmin)
                {
                uint nRetMembers = Win32API.NetLocalGroupGetMembers(IntPtr.Zero,
                    localgroupinfo.lpszGroupName,
                    1,
                    ref localGroupUsers,
                    unchecked(0xffffffff),
                    ref totalGroupUserEntriesRead,
                    ref totalGroupusEntries,
                    IntPtr.Zero);

                for (int j = 0; j < totalGroupusEntries; j++)
                {
                    long memberptr = localGroupUsers.ToInt64() + LOCALGROUP_MEMBERS_INFO_SIZE * j;
                    Win32API.LOCALGROUP_MEMBERS_INFO_1 localgroupusersinfo = (Win32API.LOCALGROUP_MEMBERS_INFO_1)Marshal.PtrToStructure(new IntPtr(memberptr), typeof(Win32API.LOCALGROUP_MEMBERS_INFO_1));
                    string strGroup = Marshal.PtrToStringAuto(localgroupusersinfo.lgrmi1_name);

                    if (strGroup == strUserName)
                    {
                        // Both buffers are freed before the early return.
                        Win32API.NetApiBufferFree(localGroupUsers);
                        Win32API.NetApiBufferFree(localGroups);
                        return true;
                    }
                }
                Win32API.NetApiBufferFree(localGroupUsers);
                // Only the first group whose name matches is searched; the loop stops after its
                // member buffer is freed.
                break;
                }
            }
            Win32API.NetApiBufferFree(localGroups);
            return false;
        }
    }
}
