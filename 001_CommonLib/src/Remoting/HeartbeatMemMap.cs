/*
 * Keeps one fixed-layout record in named Windows shared memory so that several processes can
 * exchange NIC, license, heartbeat and signal values. A static constructor builds the single
 * instance, which opens or creates the mapping and a mutex with a matching name, and GetInstance
 * hands that instance out. Reads, writes and resets each take the mutex, copy the whole record
 * between the mapped view and a MemData object, then release it. The process that finds no
 * existing mapping creates it and fills it with MemData defaults, and later processes just map the
 * same view. Dispose unmaps the view and closes the handles, after which reads, writes and resets
 * return false.
 */
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Net.NetworkInformation;
using System.Management;

using CommonLib;
using CommonLib.Control;

namespace CommonLib.Remoting
{
	public class HeartbeatMemMap : IDisposable
	{
		#region MemData 구조체
        /// <summary>
        /// Pack=1 with sequential layout and the default ANSI string marshalling fixes the byte
        /// layout every process must share: 128+18+16 bytes per NIC block, twice, gives 324, and
        /// seven 4-byte integers add 28, for 352 bytes, the size OpenMemMap allocates.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
		public class MemData
		{
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string m_strNIC1;

            /// <summary>
            /// ByValTStr keeps one byte for the terminator, so 18 fits a 17-character
            /// colon-separated MAC and 16 fits a 15-character dotted IPv4 address.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
            public string m_strMACAddress1;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)] 
            public string m_strIPAddress1;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string m_strNIC2;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
            public string m_strMACAddress2;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)] 
            public string m_strIPAddress2;

            public Int32 m_bLicenseActivate;
            public Int32 m_nNicUseCount;

            public UInt32 m_tMasterHeartbeat;
            public UInt32 m_tStorageHeartbeat;

            public Int32 m_nSignalToMaster;
            public Int32 m_nSignalToStorage;
            public Int32 m_nResCode;

            /// <summary>
            /// These are the values ResetMemMap writes when a process creates the mapping: the
            /// license flag starts at 1, and every counter, heartbeat and signal starts at 0.
            /// </summary>
            public MemData()
            {
                m_strNIC1 = m_strMACAddress1 = m_strIPAddress1 = m_strNIC2 = m_strMACAddress2 = m_strIPAddress2 = "";
                m_bLicenseActivate = 1;
                m_nNicUseCount = 0;

                m_tMasterHeartbeat = 0;
                m_tStorageHeartbeat = 0;

                m_nSignalToMaster = 0;
                m_nSignalToStorage = 0;
                m_nResCode = 0;
            }
		}
		#endregion
        #region MemMap Win32API
        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAsAttribute(UnmanagedType.SysUInt)]
        static extern IntPtr CreateFileMapping(IntPtr hFile, uint lpFileMappingAttributes, uint flProtect, uint dwMaximumSizeHigh,
        uint dwMaximumSizeLow, string lpName);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAsAttribute(UnmanagedType.SysUInt)]
        static extern IntPtr OpenFileMapping(uint dwDesiredAccess, uint bInheritHandle, string lpName);

        [DllImport("Kernel32.dll", SetLastError = true)]
        [return: MarshalAsAttribute(UnmanagedType.SysUInt)]
        static extern IntPtr MapViewOfFile(IntPtr hFileMappingObject,
         UInt32 dwDesiredAccess,
         UInt32 dwFileOffsetHigh,
         UInt32 dwFileOffsetLow,
         UInt32 dwNumberOfBytesToMap);

        [DllImport("kernel32.dll")]
        static extern bool UnmapViewOfFile(IntPtr lpBaseAddress);

        [DllImport("kernel32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// Standard Win32 access and protection flags; read and write are OR-ed together both to
        /// open the mapping and to map its view.
        /// </summary>
        static UInt32 FILE_MAP_WRITE = 0x0002;
        static UInt32 FILE_MAP_READ = 0x0004;
        static UInt32 PAGE_READWRITE = 0x04;
        #endregion

        #region Member Variable Field
        private IntPtr m_hMemMap = IntPtr.Zero;
        private IntPtr m_pMem = IntPtr.Zero;
        private Mutex m_mtxLock = null;

        /// <summary>
        /// Set once by the static constructor and holding the only mapping this process opens, so
        /// disposing it closes the map for every caller of GetInstance.
        /// </summary>
        public static HeartbeatMemMap m_Instance;
        #endregion

        #region Static Public Function
        public static HeartbeatMemMap GetInstance()
        {
            return m_Instance;
        }
        #endregion

        #region Static Initialize Function
        static HeartbeatMemMap()
        {
            m_Instance = new HeartbeatMemMap();
        }

        private HeartbeatMemMap()
        {
            // The mapping name is fixed and the mutex name is built from it, so every process
            // using this class meets the same memory and the same lock.
            OpenMemMap("NET-iware_Pro[SharedData]");
        }

        private void Uninitialize()
        {
            CloseMemMap();
        }
        #endregion

        /// <summary>
        /// A failed wait is only logged, not rethrown, so the caller still goes on to access the
        /// memory.
        /// </summary>
        private void Lock()
        {
            try
            {
                if(m_mtxLock != null)
                    m_mtxLock.WaitOne();
            }
            catch (Exception ex)
            {
                NVRUtil.OutputDebugString((int)CommonLib.Control.NVRUtil.DebugLevel.Error, this, string.Format("[ERROR] Failed to lock SharedMemoryMap") + ex.Message);
            }
        }

        /// <summary>
        /// ReleaseMutex throws when this thread does not own the mutex; that error is only logged.
        /// </summary>
        private void UnLock()
        {
            try
            {
                if (m_mtxLock != null)
                    m_mtxLock.ReleaseMutex();
            }
            catch (Exception ex)
            {
                NVRUtil.OutputDebugString((int)CommonLib.Control.NVRUtil.DebugLevel.Error, this, string.Format("[ERROR] Failed to unlock SharedMemoryMap") + ex.Message);
            }
        }

        private void OpenMemMap(string strNameID)
        {
            Exception exError = null;
            CloseMemMap();

            try
            {
                // Holding the named mutex across the open-or-create step means two processes
                // starting together cannot both find no mapping and both reset it.
                m_mtxLock = new Mutex(false, "Mutex:" + strNameID);
                Lock();

                IntPtr hTmp = OpenFileMapping(FILE_MAP_WRITE | FILE_MAP_READ, 0, strNameID);
                m_hMemMap = hTmp;
                //메모리 파일매핑이 성공되지 않았다면 현재 프로그램이 맨 처음 접속한 프로그램이라는 뜻
                if (m_hMemMap == (IntPtr)0)
                {
                    // A file handle of -1 asks Windows to back the mapping with the paging file
                    // instead of a disk file; the size is exactly one MemData, 352 bytes.
                    IntPtr hMemMap = CreateFileMapping(
                         new IntPtr(-1),
                         0,
                         PAGE_READWRITE,
                         0,
                         (uint)Marshal.SizeOf(typeof(MemData)),
                         strNameID
                         );

                    m_hMemMap = hMemMap;

                    // A byte count of 0 maps the whole mapping from offset 0.
                    IntPtr pMem = MapViewOfFile(m_hMemMap,
                        FILE_MAP_WRITE | FILE_MAP_READ,
                        0,
                        0,
                        0);

                    m_pMem = pMem;
                    // ResetMemMap calls Lock again while this thread already owns the mutex; a
                    // Mutex can be re-acquired by its owner, and ResetMemMap's own UnLock plus the
                    // one below balance the two waits.
                    ResetMemMap();
                }
                else //메모리 파일매핑이 존재한다는 것은 다른 프로세스가 이미 이 프로그램을 실행시켰다는 뜻,
                {//즉 메모리 파일매핑을 갱신만해주면 됨.
                    IntPtr pMem = MapViewOfFile(m_hMemMap,
                        FILE_MAP_WRITE | FILE_MAP_READ,
                        0,
                        0,
                        0);
                    m_pMem = pMem;
                }

                UnLock();
            }
            catch (Exception ex)
            {
                exError = ex;
                NVRUtil.OutputDebugString((int)CommonLib.Control.NVRUtil.DebugLevel.Error, this, string.Format("[ERROR] Failed to open SharedMemoryMap") + ex.Message);
            }
        }

        /// <summary>
        /// Also called at the start of OpenMemMap, so reopening first releases any earlier view,
        /// handle and mutex; zeroing each field makes a second call do nothing and makes Read,
        /// Write and Reset return false.
        /// </summary>
        private void CloseMemMap()
        {
            if (m_pMem != IntPtr.Zero)
            {
                UnmapViewOfFile(m_pMem);
                m_pMem = IntPtr.Zero;
            }

            if (m_hMemMap != IntPtr.Zero)
            {
                CloseHandle(m_hMemMap);
                m_hMemMap = IntPtr.Zero;
            }

            if (m_mtxLock != null)
            {
                m_mtxLock.Close();
                m_mtxLock = null;
            }
        }

        public bool ResetMemMap()
        {
 	        if(m_pMem == IntPtr.Zero) return false;

            try
            {
                Lock();
                MemData TmpMemData = new MemData();
                // The whole record is overwritten, so values written by other processes are
                // replaced by the defaults.
                System.Runtime.InteropServices.Marshal.StructureToPtr(TmpMemData, m_pMem, true);
            }
            catch(Exception ex)
            {
                NVRUtil.OutputDebugString((int)CommonLib.Control.NVRUtil.DebugLevel.Error, this, string.Format("[ERROR] Failed to write SharedMemoryMap") + ex.Message);
                return false;
            }
            finally
            {
                UnLock();
            }

            return true;
        }

        /// <summary>
        /// PtrToStructure fills the caller's existing object in place, so MemObj must already be
        /// allocated; copying under the mutex keeps a writer using the same mutex from changing the
        /// record halfway through.
        /// </summary>
        public bool ReadMemMap(ref MemData MemObj)
        {
            if (m_pMem == IntPtr.Zero) return false;

            try
            {
                Lock();

                System.Runtime.InteropServices.Marshal.PtrToStructure(m_pMem, MemObj);
            }
            catch (Exception ex)
            {
                NVRUtil.OutputDebugString((int)CommonLib.Control.NVRUtil.DebugLevel.Error, this, string.Format("[ERROR] Failed to read SharedMemoryMap") + ex.Message);
                return false;
            }
            finally
            {
                UnLock();
            }
            return true;
        }

        /// <summary>
        /// The whole record is replaced, not single fields, so to change one value a caller reads,
        /// edits and writes it back, and another process may write between those two separately
        /// locked calls.
        /// </summary>
        public bool WriteMemMap(MemData MemObj)
        {
            if (m_pMem == IntPtr.Zero) return false;
 	        
            try
        	{
                Lock();
                System.Runtime.InteropServices.Marshal.StructureToPtr(MemObj, m_pMem, true);
            }
            catch (Exception ex)
            {
                NVRUtil.OutputDebugString((int)CommonLib.Control.NVRUtil.DebugLevel.Error, this, string.Format("[ERROR] Failed to write SharedMemoryMap") + ex.Message);
                return false;
            }
            finally
            {
                UnLock();
            }

            return true;
        }

        #region IDisposable Members

        /// <summary>
        /// Only the explicit Dispose path closes the map; with disposing false nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseMemMap(); 
                // get rid of managed resources
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

}
