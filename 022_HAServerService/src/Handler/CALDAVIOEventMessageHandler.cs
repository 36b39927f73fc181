/*
 * Reports high-availability lifecycle events to a CALDAVIO web service and polls that service for
 * license status. The constructor builds one WebServiceClientRequest, starts a background loop
 * that refreshes a license flag on a configured period, and sends a server-started event. Dispose
 * sends a server-stopped event and closes the client. The IHAOperations callbacks for enable,
 * disable, failover and failback map a client's mode and outcome to an event code, then pass
 * control and service addresses to SMEventSend, which turns them into one message text.
 * Active-client enables are held back by a 4-second one-shot timer that DelayActiveTimer and
 * lastHAclient share.
 */
using HAUtility;
using HAUtility.Configuration;
using HAUtility.DataDefinition;
using HAUtility.Network;
using HAUtility.WebServiceClient;
using HAServerService.HAClientInfo;
using HAServerService.OperationComposite;
using System;
using System.Reflection;
using System.Threading;
using log4net;

namespace HAServerService.Handler
{
    public class CALDAVIOEventMessageHandler : IHAOperations, IDisposable
    {
        private WebServiceClientRequest webService;

        private ErrorCallback OnErrorStatus;

        /// <summary>
        /// The endpoint values are kept so that the license loop can build a new web service client
        /// whenever the field is null.
        /// </summary>
        private string HA_IP = string.Empty;
        private int HA_Port;
        private string CALDAVIO_IP = string.Empty;
        private int CALDAVIO_Port;

        /// <summary>
        /// Written only by the license loop and read through IsLicenseAuthorized. It stays false
        /// until the first recognised reply arrives.
        /// </summary>
        private bool isLicenseAuthorized;
        private ServerConfigurationHandler config;
        private bool Disposed;
        /// <summary>
        /// A one-shot timer that delays the active-enable event. It is non-null only while such an
        /// event is pending, and ActiveSendFunc clears it.
        /// </summary>
        private Timer DelayActiveTimer;
        /// <summary>
        /// The active client whose delayed enable event is pending, or null when none is pending.
        /// </summary>
        private HAClient lastHAclient;
        private Thread LicenseAurhorizeThread;

        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public CALDAVIOEventMessageHandler(string HAIP, int HAPort, string SSMIP, int CALDAVIOPort, ErrorCallback errorCallback)
        {
            this.HA_IP = HAIP;
            this.HA_Port = HAPort;
            this.CALDAVIO_IP = SSMIP;
            this.CALDAVIO_Port = CALDAVIOPort;
            this.OnErrorStatus = errorCallback;
            this.Disposed = false;

            // The configuration is fetched before the start event is sent, because SMEventSend
            // below reads ServerAddress from it.
            this.config = ServerConfigurationHandler.GetInstance();            
            // CALDAVIO WebService
            this.webService = new WebServiceClientRequest(HAIP, HAPort, SSMIP, CALDAVIOPort);

            // LIcense Check
            this.LicenseAurhorizeThread = new Thread(this.LicenseThreadProc);
            this.LicenseAurhorizeThread.IsBackground = true; // the poll never ends: it must not keep the stopped service's process alive
            this.LicenseAurhorizeThread.Start();

            // Event Send
            this.SMEventSend(HAEnvironment.HA_EVENT_SERVER_STARTED, "HA Service Started", this.config.ServerAddress, null, null);
            this.log.Debug("[CALDAVIOEventMessageHandler] CALDAVIOEventMessageHandler : Send Service Starting Message");
        }

        public bool IsLicenseAuthorized()
        {
            return this.isLicenseAuthorized;
        }

        /// <summary>
        /// Runs forever on the background thread started by the constructor. Each pass asks the
        /// service for the license text, sets the flag, and sleeps for the configured
        /// LisenceCheckPeriod.
        /// </summary>
        private void LicenseThreadProc()
        {
            while (true)
            {
                try
                {
                    string message = string.Empty;
                    if (this.webService == null)
                    {
                        this.webService = new WebServiceClientRequest(HA_IP, HA_Port, CALDAVIO_IP, CALDAVIO_Port);
                    }

                    message = webService.LicenseRequest(this.CALDAVIO_IP, this.CALDAVIO_Port);
                    if (message == null)
                    {
                        // The continue still runs the finally block, so a null reply waits a full
                        // period and leaves the flag as it was.
                        continue;
                    }

                    // Only these two exact texts authorise the license. Any other non-null reply,
                    // including a small change in wording, turns authorisation off.
                    switch (message)
                    {
                        case "SI License activated":
                            this.isLicenseAuthorized = true;
                            break;

                        case "Enterprise License activated":
                            this.isLicenseAuthorized = true;
                            break;
                        default:
                            this.isLicenseAuthorized = false;
                            break;
                    }
                }
                catch (Exception e)
                {
                    // A failed request only logs. The previous flag value is kept until a later
                    // pass succeeds.
                    this.log.Debug(string.Format("[CALDAVIOEventMessageHandler] GetLicenseAutherizedFromSM : EXCEPTION - {0}", e.ToString()));
                }
                finally
                {
                    Thread.Sleep(this.config.LisenceCheckPeriod);
                }
            }
        }

        /// <summary>
        /// Builds the event text from up to three parts and sends it. Every exception is caught and
        /// logged, so callers never see a failure.
        /// </summary>
        private void SMEventSend(string EventCode, string EventName, string SrcKey, string DestKey, string TargetAddresses)
        {
            try
            {
                // An empty but non-null TargetAddresses skips this parsing and still counts as
                // present in the formats below.
                if (!string.IsNullOrEmpty(TargetAddresses) == true)
                {
                    string[] TargetAddress = NetworkConfigurator.GetParsingArray(TargetAddresses);
                    string[] target1IPs = NetworkConfigurator.GetParsingIPArray(TargetAddress[0]);
                    string[] target2IPs = null;
                    // A second target is used only when it is present, non-empty and different
                    // from the first, so the same addresses are not listed twice.
                    if (TargetAddress.Length > 1 && !string.IsNullOrEmpty(TargetAddress[1]) && TargetAddress[0] != TargetAddress[1])
                    {
                        target2IPs = NetworkConfigurator.GetParsingIPArray(TargetAddress[1]);
                    }

                    // The first target's IPs are joined with ", ", and the second target's IPs are
                    // appended after them. For example, IPs a and b followed by c give "a, b, c".
                    string IPAddresstext = "";            
                    if (target1IPs != null)
                    {
                        for (int i = 0; i < target1IPs.Length; i++)
                        {
                            if (i != 0)
                            {
                                IPAddresstext += ", " + target1IPs[i];
                            }
                            else
                            {
                                IPAddresstext += target1IPs[i];
                            }
                        }
                    }
                    if (target2IPs != null)
                    {
                        for (int j = 0; j < target2IPs.Length; j++)
                        {
                            IPAddresstext += ", " + target2IPs[j];
                        }
                    }
                    TargetAddresses = IPAddresstext;
                }

                // The formats are "S to D ( T )", "S to D", "S ( T )", "D ( T )", or plain "S".
                // Any other mix of null parts, such as only D or nothing, sends a null message.
                string EventMessage = null;
                if (SrcKey != null && DestKey != null && TargetAddresses != null)
                {
                    EventMessage = SrcKey + " to " + DestKey + " ( " + TargetAddresses + " )";
                }
                else if (SrcKey != null && DestKey != null && TargetAddresses == null)
                {
                    EventMessage = SrcKey + " to " + DestKey;
                }
                else if (SrcKey != null && DestKey == null && TargetAddresses != null)
                {
                    EventMessage = SrcKey + " ( " + TargetAddresses + " )";
                }
                else if (SrcKey == null && DestKey != null && TargetAddresses != null)
                {
                    EventMessage = DestKey + " ( " + TargetAddresses + " )";
                }
                else if (SrcKey != null && DestKey == null && TargetAddresses == null)
                {
                    EventMessage = SrcKey;
                }
                else
                {
                    EventMessage = null;
                }

                this.log.Debug(string.Format("[CALDAVIOEventMessageHandler] SMEventSend : EventMeesage - {0}", EventMessage));
                // A false result is logged but not retried.
                if (!this.webService.ReqCALDAVIOEvent(EventCode, EventName, EventMessage))
                {
                    this.log.Error("[CALDAVIOEventMessageHandler] SMEventSend : Fail");
                }
            }
            catch (Exception ex)
            {
                this.log.Error(string.Format("[CALDAVIOEventMessageHandler] SMEventSend : Exception - {0}", ex.Message));
            }
        }

        /// <summary>
        /// A timer callback that runs about 4000 ms after the last restart from Enable. The obj
        /// argument is the client passed when the timer was created, because Change keeps the
        /// original state.
        /// </summary>
        private void ActiveSendFunc(object obj)
        {
            HAClient newhaclient = (HAClient)obj;

            this.log.Debug("[CALDAVIOEventMessageHandler] HA_EVENT_ACTIVE_ENABLE");
            this.SMEventSend(HAEnvironment.HA_EVENT_ACTIVE_ENABLE, "Active Client Enabled", newhaclient.ControlAddress, null, null);
            
            // The timer is stopped and disposed, and both fields are cleared, so the next active
            // Enable starts a fresh delay.
            this.DelayActiveTimer.Change(Timeout.Infinite, Timeout.Infinite);
            this.DelayActiveTimer.Dispose();
            this.DelayActiveTimer = null;
            this.lastHAclient = null;
        }

        public void SendErrorMessage(HAClient haclient, REDIS_MESSAGE requestMessage)
        {
            this.log.Debug("[CALDAVIOEventMessageHandler] SendErrorMessage");
        }

        /// <summary>
        /// A standby client is reported at once, while an active client's event is debounced. For
        /// example, Enable calls for the same active client at 0 s and at 3 s send a single event
        /// at about 7 s.
        /// </summary>
        public void Enable(HAClient haclient, REDIS_MESSAGE requestMessage)
        {
            if (haclient == null)
            {
                return;
            }

            if (haclient.ClientMode == HAClientMode.STANDBY)
            {
                this.log.Debug("[CALDAVIOEventMessageHandler] HA_EVENT_STANDBY_ENABLE");
                this.SMEventSend(HAEnvironment.HA_EVENT_STANDBY_ENABLE, "Standby Client Enabled", haclient.ControlAddress, null, null);
            }
            else
            {
                // A different active client that arrives while an enable is pending is reported at
                // once. The pending timer for the earlier client keeps running, and lastHAclient
                // is left unchanged.
                if (this.lastHAclient != null && this.lastHAclient != haclient)
                {
                    // Active Down -> ACtive Enable 반복
                    this.log.Debug("[CALDAVIOEventMessageHandler] HA_EVENT_ACTIVE_ENABLE * 죽었던 ACTIVE가 살아나면서 반복 Enable요청 중에 다른 ACTIVE Enable 요청이 올 경우!! *");
                    this.SMEventSend(HAEnvironment.HA_EVENT_ACTIVE_ENABLE, "Active Client Enabled", haclient.ControlAddress, null, null);
                }
                else
                {
                    if (this.DelayActiveTimer == null)
                    {
                        // The timer fires only once: the period is Infinite.
                        this.DelayActiveTimer = new Timer(this.ActiveSendFunc, haclient, 4000, Timeout.Infinite);
                    }
                    else
                    {
                        // Pushes the pending send back by 4000 ms. The timer still carries the
                        // client it was created with.
                        this.DelayActiveTimer.Change(4000, Timeout.Infinite);
                    }

                    // Records the pending client, so a later Enable from another client takes the
                    // immediate path above.
                    this.lastHAclient = haclient;
                }
            }
        }

        /// <summary>
        /// For a standby client with failure set, only the broken event is sent, and the method
        /// returns. Otherwise the event reflects the client's mode, and the failure flag is
        /// ignored.
        /// </summary>
        public void Disable(HAClient haclient, REDIS_MESSAGE requestMessage, bool failure)
        {
            if (haclient == null)
            {
                return;
            }

            if (haclient.ClientMode == HAClientMode.STANDBY)
            {
                if (failure)
                {
                    this.log.Debug("[CALDAVIOEventMessageHandler] HA_EVENT_STANDBY_CLIENT_BROKEN");
                    this.SMEventSend(HAEnvironment.HA_EVENT_STANDBY_CLIENT_BROKEN, "Standby Client Failure", haclient.ControlAddress, null, null);
                    return;
                }                
            }

            if (haclient.ClientMode == HAClientMode.STANDBY)
            {
                this.log.Debug("[CALDAVIOEventMessageHandler] HA_EVENT_STANDBY_DISABLE");
                this.SMEventSend(HAEnvironment.HA_EVENT_STANDBY_DISABLE, "Standby Client Disabled", haclient.ControlAddress, null, null);
            }
            else
            {
                this.log.Debug("[CALDAVIOEventMessageHandler] HA_EVENT_ACTIVE_DISABLE");
                this.SMEventSend(HAEnvironment.HA_EVENT_ACTIVE_DISABLE, "Active Client Disabled", haclient.ControlAddress, null, null);
            }
        }

        /// <summary>
        /// activeClient is dereferenced here and must not be null. With no standby client, the
        /// message uses the "S ( T )" form.
        /// </summary>
        public void FailoverRequest(HAClient activeClient, HAClient standbyClient)
        {
            this.log.Debug("[CALDAVIOEventMessageHandler] FailoverRequest");

            if (standbyClient != null)
            {
                this.SMEventSend(HAEnvironment.HA_EVENT_FAILOVER_REQUEST, "Failover Request", activeClient.ControlAddress, standbyClient.ControlAddress, activeClient.ServiceAddress);
            }
            else
            {
                this.SMEventSend(HAEnvironment.HA_EVENT_FAILOVER_REQUEST, "Failover Request", activeClient.ControlAddress, null, activeClient.ServiceAddress);
            }
        }

        public void FailoverSuccess(HAClient activeClient, HAClient standbyClient)
        {
            this.log.Debug("[CALDAVIOEventMessageHandler] FailoverSuccess");
            // Both clients are dereferenced here, so neither may be null.
            this.SMEventSend(HAEnvironment.HA_EVENT_FAILOVER_SUCCEEDED, "Failover Success", activeClient.ControlAddress, standbyClient.ControlAddress, activeClient.ServiceAddress);
        }

        public void FailoverFailed(HAClient activeClient, HAClient standbyClient)
        {
            this.log.Debug("[CALDAVIOEventMessageHandler] FailoverFailed");
            if (standbyClient != null)
            {
                this.SMEventSend(HAEnvironment.HA_EVENT_FAILOVER_FAILED, "Failover Failed", activeClient.ControlAddress, standbyClient.ControlAddress, activeClient.ServiceAddress);
            }
            else
            {
                // A missing standby client is reported under its own event code, not as a failed
                // failover.
                this.SMEventSend(HAEnvironment.HA_EVENT_STANDBY_CLIENT_NOT_EXIST, "Failover Failed(No Standby Client)", activeClient.ControlAddress, null, activeClient.ServiceAddress);
            }
        }

        /// <summary>
        /// The parameter order is standby first, then active. With no standby client, the message
        /// takes the "D ( T )" form with the active client's address.
        /// </summary>
        public void FailbackRequest(HAClient standbyClient, HAClient activeClient)
        {
            this.log.Debug("[CALDAVIOEventMessageHandler] FailbackRequest");
            if (standbyClient != null)
            {
                this.SMEventSend(HAEnvironment.HA_EVENT_FAILBACK_REQUEST, "Failback Request", standbyClient.ControlAddress, activeClient.ControlAddress, activeClient.ServiceAddress);
            }
            else
            {
                this.SMEventSend(HAEnvironment.HA_EVENT_FAILBACK_REQUEST, "Failback Request", null, activeClient.ControlAddress, activeClient.ServiceAddress);
            }
        }

        public void FailbackSuccess(HAClient standbyClient, HAClient activeClient)
        {
            this.log.Debug("[CALDAVIOEventMessageHandler] FailbackSuccess");
            if (standbyClient != null)
            {
                this.SMEventSend(HAEnvironment.HA_EVENT_FAILBACK_SUCCEEDED, "Failback Success", standbyClient.ControlAddress, activeClient.ControlAddress, activeClient.ServiceAddress);
            }
            else
            {
                this.SMEventSend(HAEnvironment.HA_EVENT_FAILBACK_SUCCEEDED, "Failback Success", null, activeClient.ControlAddress, activeClient.ServiceAddress);
            }
        }

        public void FailbackFailed(HAClient standbyClient, HAClient activeClient)
        {
            this.log.Debug("[CALDAVIOEventMessageHandler] FailbackFailed");
            if (standbyClient != null)
            {
                this.SMEventSend(HAEnvironment.HA_EVENT_FAILBACK_FAILED, "Failback Failed", standbyClient.ControlAddress, activeClient.ControlAddress, activeClient.ServiceAddress);
            }
            else
            {
                this.SMEventSend(HAEnvironment.HA_EVENT_FAILBACK_FAILED, "Failback Failed", null, activeClient.ControlAddress, activeClient.ServiceAddress);
            }
        }

        /// <summary>
        /// Unlike SMEventSend, this method returns the result and does not catch exceptions, so a
        /// throwing request reaches the caller.
        /// </summary>
        public bool Send(RECOVERY_REDIS_MESSAGE message)
        {
            string MessageText = string.Format("{0} ({1})", message.name, message.GetCALDAVIOMessage());
            this.log.Debug(string.Format("[CALDAVIOEventMessageHandler] Send Recovery Message : {0}", MessageText));
            if (!this.webService.ReqCALDAVIOEvent(message.type, message.name, message.GetCALDAVIOMessage()))
            {
                this.log.Error("[CALDAVIOEventMessageHandler][Send] Recovery Message Send Fail");
                return false;
            }

            return true;
        }

        public void Dispose()
        {
            this.log.Debug("[CALDAVIOEventMessageHandler] Dispose");
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Explicit disposal sends the stop event and closes the client only while the web service
        /// still exists. The Disposed flag turns every later call into a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing) 
        {
            if (!this.Disposed)
            {
                if (disposing == true && this.webService != null)
                {
                    // The stop event must be sent before ReqCALDAVIOClose, because SMEventSend
                    // uses the same client.
                    this.SMEventSend(HAEnvironment.HA_EVENT_SERVER_STOPPED, "HA Service Stopped", this.config.ServerAddress, null, null);
                    this.log.Debug("[ServerServiceController] Start : Send Service Stopping Message");

                    this.webService.ReqCALDAVIOClose();
                }

                this.webService = null;
                this.Disposed = true;
            }
        }
    }
}
