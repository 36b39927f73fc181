/*
 * Reads and writes values under two fixed HKLM subkeys, one holding VMD settings and one holding
 * VMG settings, through a single lazily created instance. Every public call opens its key
 * writable, does one GetValue or SetValue, and then closes the key. Any failure becomes a sentinel
 * result (null, -1 or false) plus a console line, so callers never see registry exceptions.
 * Creating the instance seeds the VMD alive-check defaults that VMDService reads on each timer
 * cycle.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace ServiceManager
{
    class SVMRegistryUtil
    {
        private static SVMRegistryUtil instance;
        /// <summary>
        /// The private constructor, and the default seeding it does, runs at the first access to
        /// Instance.
        /// </summary>
        public static SVMRegistryUtil Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SVMRegistryUtil();
                }
                return instance;
            }
        }

        private readonly string vmdRegistryLocation = @"SOFTWARE\Quavilor\Velnelor\TSM-2100\SVM(VMD)";
        private readonly string vmgRegistryLocation = @"SOFTWARE\Quavilor\Velnelor\TSM-2100\SVM(VMG)";

        /// <summary>
        /// Defaults are written only when the VMD key already holds a Path, so no values are added
        /// where there is no VMD key. An existing useVMDAliveCheck or durationVMDAliveCheck,
        /// whatever its content, is left unchanged.
        /// </summary>
        private SVMRegistryUtil()
        {
            Debug.WriteLine("SVMRegistryUtil() - START");

            if ( ReadVMDReg("Path") != null )
            {
                if( ReadVMDReg("useVMDAliveCheck") == null )
                {
                    WriteVMDReg( "useVMDAliveCheck", "on");
                }

                if (ReadVMDReg("durationVMDAliveCheck") == null)
                {
                    // The value is in seconds; VMDService multiplies it by 1000 and treats 10 as
                    // both its lower bound and its fallback.
                    WriteVMDReg("durationVMDAliveCheck", "10");
                }
            }

            Debug.WriteLine("SVMRegistryUtil() - END");
        }

        public string ReadVMDReg( string itemName )
        {
            string result = null;

            Debug.WriteLine("ReadVMDReg() - START (" + itemName + ")");

            RegistryKey rk = this.OpenVMDRegistryKey();
            if ( rk == null )
            {
                Debug.WriteLine("rk is null...");
                return null;
            }

            try
            {
                // A missing value gives null. The as-cast also gives null for a value stored as a
                // non-string kind such as a DWORD, so callers cannot tell these cases apart.
                result = rk.GetValue(itemName) as String;
            }
            catch
            {
                Console.WriteLine("Cannot read VMD registry - " + itemName);
            }

            Debug.WriteLine("ReadVMDReg() - END (" + result + ")");
            rk.Close(); // so the next read sees what other processes wrote (Mono caches open keys)
            return result;
        }

        /// <summary>
        /// Returns -1 when the key cannot be opened or the value is absent. A value that is not a
        /// boxed int, such as a string, makes the cast throw; that is caught and also yields -1.
        /// </summary>
        public int ReadVMDRegInt(string itemName)
        {
            int result = -1;

            RegistryKey rk = this.OpenVMDRegistryKey();
            if (rk == null)
            {
                return -1;
            }

            try
            {
                object regValue = rk.GetValue(itemName);
                if ( regValue != null)
                {
                    result = (int)regValue;
                }
            }
            catch
            {
                Console.WriteLine("Cannot read VMD registry - " + itemName);
            }

            rk.Close(); // so the next read sees what other processes wrote (Mono caches open keys)
            return result;
        }

        /// <summary>
        /// Because it is static, both WriteVMDReg overloads share it, and SetValue calls from
        /// different threads of this process run one at a time. It does not coordinate with other
        /// processes.
        /// </summary>
        private static Object writeLock = new Object();

        public bool WriteVMDReg( string itemName, string value )
        {
            bool result = false;

            RegistryKey rk = this.OpenVMDRegistryKey();
            if (rk == null)
            {
                return false;
            }

            try
            {
                lock (writeLock)
                {
                    // A .NET string is stored as a registry string kind, which is what ReadVMDReg
                    // can read back.
                    rk.SetValue(itemName, value);
                    result = true;
                }
            }
            catch
            {
                Console.WriteLine("Cannot write VMD registry - " + itemName);
            }

            rk.Close(); // so the next read sees what other processes wrote (Mono caches open keys)
            return result;
        }

        public bool WriteVMDReg(string itemName, int value)
        {
            bool result = false;

            RegistryKey rk = this.OpenVMDRegistryKey();
            if (rk == null)
            {
                return false;
            }

            try
            {
                lock (writeLock)
                {
                    // Forced to DWORD so the int cast in ReadVMDRegInt succeeds on read-back; a
                    // DWORD written here reads as null through ReadVMDReg.
                    rk.SetValue(itemName, value, RegistryValueKind.DWord);
                    result = true;
                }
            }
            catch
            {
                Console.WriteLine("Cannot write VMD registry - " + itemName);
            }

            rk.Close(); // so the next read sees what other processes wrote (Mono caches open keys)
            return result;
        }

        /// <summary>
        /// Opens with write access for reads too. Returns null when the key is absent or cannot be
        /// opened, for example without rights to HKLM.
        /// </summary>
        private RegistryKey OpenVMDRegistryKey()
        {
            RegistryKey rk = null;
            Console.WriteLine("OpenVMDRegistryKey() - START");

            try
            {
                rk = Registry.LocalMachine.OpenSubKey(vmdRegistryLocation, true);
            }
            catch
            {
                Console.WriteLine("Cannot open VMD registry");
            }

            Console.WriteLine("OpenVMDRegistryKey() - END");
            return rk;
        }

        /// <summary>
        /// Mirrors ReadVMDReg for the VMG key and gives the same null results, without debug
        /// tracing; nothing in this class writes to the VMG key.
        /// </summary>
        public string ReadVMGReg( string itemName )
        {
            string result = null;

            RegistryKey rk = this.OpenVMGRegistryKey();
            if ( rk == null )
            {
                return null;
            }
            
            try
            {
                result = rk.GetValue( itemName ) as String;
            }
            catch
            {
                Console.WriteLine("Cannot read VMG registry - " + itemName);
            }

            rk.Close(); // so the next read sees what other processes wrote (Mono caches open keys)
            return result;
        }

        private RegistryKey OpenVMGRegistryKey()
        {
            RegistryKey rk = null;

            try
            {
                rk = Registry.LocalMachine.OpenSubKey(vmgRegistryLocation, true);
            }
            catch
            {
                Console.WriteLine("Cannot open VMG registry");
            }

            return rk;
        }
    }
}
