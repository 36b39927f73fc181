/*
 * Sets up a single LicenseMan that registers as the system manager and routes requests to
 * SystemControl. Input of type MAN_SYSTEM is passed to a sink whose delegate points back at
 * LicenseMan.Request. Starting and stopping the service call the license library's start and end
 * routines.
 */
using System;

using System.Diagnostics;

using CommonLib;
using CommonLib.Control;
using CommonLib.IManager;

namespace DllLicenseMan.SystemControls
{
    public class LicenseMan : BaseMan
    {
        private static readonly LicenseMan _LicenseManager;
        private LicenseManInputSink _ISysManSink;
        private static SystemControl _sysCtrl;

        /// <summary>
        /// If construction throws, the error is only logged, so GetInstance returns null from then
        /// on.
        /// </summary>
        static LicenseMan()
        {
            try
            {
                _LicenseManager = new LicenseMan();
            }
            catch (Exception exp)
            {
                Debug.WriteLine(string.Format("### DllLIcense::LicenseManager::LicenseManager [{0}] ###\n", exp.Message));
            }
        }

        LicenseMan()
        {
            base.m_nManType = MAN_TYPE.MAN_SYSTEM;
            _ISysManSink = new LicenseManInputSink((DeleRequest)Request);
            // _sysCtrl is static but assigned here, so it exists only once the singleton has been
            // built.
            _sysCtrl = new SystemControl();
        }
        public static LicenseMan GetInstance()
        {
            return _LicenseManager;
        }

        public override int AcceptInput(CommonLib.IManager.IManInput Input)
        {
            MAN_TYPE ManType = Input.ManType;
            // Only system-type input is accepted; any other type returns -1 and registers nothing.
            if(ManType == MAN_TYPE.MAN_SYSTEM)
            {
                // The sink is added again on each accepted input.
                AddInputSink((IManInputSink)_ISysManSink);
                _ISysManSink.AcceptInput(Input);
            }
            else
            {
                return -1;
            }

            return 0;
        }
        public int ContinueService()
        {
            return 0;
        }
        public int PauseService()
        {
            return 0;
        }
        public override int StartService()
        {
            USBLicense.NET_iwareStart();
            return 0;
        }
        public override int StopService()
        {
            NVRUtil.OutputDebugString(NVRDebugType.E_INFORM, this, string.Format("[Stop Service (LicenseManager) - Start]"));
            USBLicense.NET_iwareEnd();
            NVRUtil.OutputDebugString(NVRDebugType.E_INFORM, this, string.Format("[Stop Service (LicenseManager) - End]"));

            return 0;
        }
        public override int Request(ref CommonLib.RequestObj reqObj )
        {
            // Passes through the RET_TYPE from SystemControl, cast to int.
            return (int)_sysCtrl.Request( ref reqObj);
        }
        public override int OnResponse(CommonLib.RequestObj ResObj) { return 0; }
        public override int OnEvent(CommonLib.EventObj EvtObj) { return 0; }
    }

    public class LicenseManInputSink : IManInputSink
    {
        DeleRequest _deleRequest = null;

        public LicenseManInputSink(DeleRequest deleRequest)
        {
            base.m_nManType = MAN_TYPE.MAN_SYSTEM;
            _deleRequest = deleRequest;
        }

        public override int Request(ref CommonLib.RequestObj reqObj)
        {
            // Calls the delegate given at construction, which LicenseMan binds to its own Request.
            return _deleRequest(ref reqObj);
        }
    }

   
}
