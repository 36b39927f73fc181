/*
 * Drives signature checking of a file through the native SecUtil.dll functions. The expected order
 * is: construct with a path, call init_Signature to obtain a handle and make one verify call, then
 * call verifyingSignature to poll until verification ends while reporting progress, and finally
 * call Close to release the handle. All calls share the handle in intptrSignature.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;

namespace CommonLib.Backup
{
    public class VerifySignature
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string secFilePath;

        public bool verifyEnabled;
        public bool verifyCompleted;

        [DllImport("SecUtil.dll",
            CharSet = CharSet.Unicode,
            EntryPoint = "SECUTIL_init_signature",
            CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr SECUTIL_init_signature(string filePath);

        [DllImport("SecUtil.dll",
            EntryPoint = "SECUTIL_verify_signature",
            CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr SECUTIL_verify_signature(IntPtr signature);

        [DllImport("SecUtil.dll",
            EntryPoint = "SECUTIL_progress_signature",
            CallingConvention = CallingConvention.Cdecl)]
        public static extern UIntPtr SECUTIL_progress_signature(IntPtr signature);

        [DllImport("SecUtil.dll",
            EntryPoint = "SECUTIL_term_signature",
            CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr SECUTIL_term_signature(IntPtr signature);


        public delegate void DeleNotifyProgress(double nProgress);
        public DeleNotifyProgress NotifyProgress;
        public int progressValue;

        /// <summary>
        /// Holds -5 until init_Signature stores the handle returned by the native init call.
        /// </summary>
        public IntPtr intptrSignature = new IntPtr(-5);


        public VerifySignature(string strfilepath)
        {
            secFilePath = strfilepath;

        }

        /// <summary>
        /// Returns true only when the handle is non-zero and the first verify call returns 0. A
        /// result of 1 also leaves false but is not logged, while any other code is logged and
        /// gives false.
        /// </summary>
        public Boolean init_Signature()
        {
            verifyEnabled = false;

            IntPtr ip_ret = SECUTIL_init_signature(secFilePath);
            intptrSignature = ip_ret;

            Trace.WriteLine("[RESULT] sign  File path string :   " + secFilePath);
            Trace.WriteLine("[RESULT] sign  SECUTIL_init_signature : " + ip_ret.ToString());

            if (ip_ret == IntPtr.Zero)
            {
                verifyEnabled = false;
            }
            else
            {

                IntPtr ip_res = SECUTIL_verify_signature(intptrSignature);
                Int32 recv = ip_res.ToInt32();

                if (recv == 0)
                {
                    verifyEnabled = true;
                }
                else if (recv != 1)
                {
                    Trace.WriteLine("[RESULT] sign  SECUTIL_verify_signature : " + recv.ToString());

                    verifyEnabled = false;
                }
            }

            return verifyEnabled;
        }

        /// <summary>
        /// Blocks the calling thread and keeps calling verify while it returns 0. After each call
        /// it reads the native progress and stores it in progressValue. The first non-zero status
        /// ends the loop, and whatever value it has, such as 1, -1 or -3, is returned unchanged.
        /// </summary>
        public Int32 verifyingSignature()
        {

            Int32 statusRet;

            DateTime Current = DateTime.Now;

            do
            {
                statusRet = SECUTIL_verify_signature(intptrSignature).ToInt32();

                {
                    UIntPtr progressCheckTest = new UIntPtr();
                    progressCheckTest = SECUTIL_progress_signature(intptrSignature);
                    progressValue = (Int32)progressCheckTest.ToUInt32();

                    if (NotifyProgress != null)
                    {
                        // Throttles callbacks to one per 10 ms or more, but a value of 100 or
                        // above always gets through, so the final progress is not dropped.
                        if ((DateTime.Now - Current).TotalMilliseconds > 10 || progressValue >= 100)
                        {
                            NotifyProgress(progressValue);
                            Current = DateTime.Now;
                        }
                    }
                }

            } while (statusRet == 0);




            verifyCompleted = true;

            if (statusRet == 1)
            {
                return 1;
            }

            else if (statusRet == -1)
            {
                return statusRet;
            }
            else if (statusRet == -3)
            {
                return statusRet;
            }


            return statusRet;



        }


        /// <summary>
        /// Releases the native handle; call this once verification is no longer needed.
        /// </summary>
        public void Close()
        {
            IntPtr ip_ret = SECUTIL_term_signature(intptrSignature);
            Trace.WriteLine("[RESULT] sign  SECUTIL_init_signature : " + ip_ret.ToString());

        }

    }


}
