/*
 * Keeps one Redis hash per HA client, keyed by the client's control address, in step with that
 * client's HA state. The constructor creates one Redis connection with the decrypted password, and
 * every later call writes through it. Enable registers or refreshes a client, first deleting other
 * entries that carry the same MAC address. Disable and FailoverRequest mark the active side
 * disabled. FailoverSuccess records the failure time and the replacing standby, and
 * FailbackSuccess restores the active side and returns the standby to Standby. FailoverFailed,
 * FailbackRequest, FailbackFailed and SendErrorMessage only log.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ServiceStack.Redis;

using HAServerService.OperationComposite;
using HAServerService.HAClientInfo;
using HAUtility.DataDefinition;
using HAUtility;
using HAUtility.Encryption;
using HAUtility.Network;

using log4net;
using System.Reflection;

namespace HAServerService.Handler
{
    public class HAClientStatusUpdateHandler : IHAOperations, IDisposable
    {
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	    private ErrorCallback OnErrorStatus;

        private RadisDBKey KeyValue = RadisDBKey.GetInstance();
        private string RedisServerIPAddress;
        private int RedisServerPort;
        private bool Disposed;

        private IRedisClient radisDBClient;

        public HAClientStatusUpdateHandler(string redisServerIPAddress, int redisServerPort, ErrorCallback errorCallback)
        {
            RedisServerIPAddress = redisServerIPAddress;
            RedisServerPort = redisServerPort;
            OnErrorStatus = errorCallback;

            radisDBClient = RedisClientFactory.Instance.CreateRedisClient(redisServerIPAddress, redisServerPort);
            // The password is set right after the client is created, before any handler method
            // sends a command through it.
            radisDBClient.Password = AES256Cipher.Decrypt(HAEnvironment.REDIS_PASSWORD, HAEnvironment.AES256_CIPHER_KEY);
            Disposed = false;
        }

        public void SendErrorMessage(HAClient haclient, REDIS_MESSAGE requestMessage)
        {
            log.Debug("[HAClientStatusUpdateHandler] SendErrorMessage");
        }

        public void Enable(HAClient haclient, REDIS_MESSAGE requestMessage)
        {
            RadisDBKey dBKey = new RadisDBKey();
            log.Debug("[HAClientStatusUpdateHandler] Enable : start");

            //Add 같은 Mac주소를 가진 단말 Active 또는 Standby 새로올라오면 먼저 뜬 데이타 무시
            removeMatchMacAddressClient(haclient.ControlAddress, haclient.clientNetworkCardMAC);

            // This check runs after the MAC cleanup, which never deletes this client's own key, so
            // a hash found here means the same control address was enabled before.
            bool existKey = radisDBClient.ContainsKey(haclient.ControlAddress);
            log.Debug(String.Format("[HAClientStatusUpdateHandler] existKey########{0}", existKey));
            if (!existKey)
            {
                //기동 필드명 추가
                radisDBClient.SetEntryInHash(haclient.ControlAddress, "REPLACE", "");
                radisDBClient.SetEntryInHash(haclient.ControlAddress, "FAILURE_TIME", "");
                radisDBClient.SetEntryInHash(haclient.ControlAddress, "RECOVERY_TIME", "");
                radisDBClient.SetEntryInHash(haclient.ControlAddress, "RECOVERY_STATE", "");
            }

            // Any mode other than STANDBY is recorded as Active, and STATE and MODE always receive
            // the same value here.
            if (haclient.ClientMode == HAClientMode.STANDBY)
            {
                dBKey.STATE = "Standby";
                dBKey.MODE = "Standby";
            }
            else
            {
                dBKey.STATE = "Active";
                dBKey.MODE = "Active";
            }

            // ServiceAddress may hold one or two addresses. The second is taken only when
            // HAEnvironment.DELIMITER occurs in it; otherwise TARGETIP2 stays null and is stored
            // below as an empty string.
            if (!string.IsNullOrEmpty(haclient.ServiceAddress))
            {
                dBKey.TARGETIP1 = NetworkConfigurator.GetParsingArray(haclient.ServiceAddress)[0];
                if (haclient.ServiceAddress.IndexOf(HAEnvironment.DELIMITER) >= 0)
                {
                    dBKey.TARGETIP2 = NetworkConfigurator.GetParsingArray(haclient.ServiceAddress)[1];
                }
            }
            dBKey.ISHA_ENABLE = "true";

            // A null MAC is stored as an empty string, which removeMatchMacAddressClient skips, so
            // clients without a MAC never remove one another.
            dBKey.MACADDRESS = haclient.clientNetworkCardMAC;
            if (dBKey.MACADDRESS == null) dBKey.MACADDRESS = "";

            // All six fields are written every time, overwriting any STATE or ISHA_ENABLE value
            // left by an earlier Disable or failover.
            radisDBClient.SetEntryInHash(haclient.ControlAddress, "STATE", dBKey.STATE);
            radisDBClient.SetEntryInHash(haclient.ControlAddress, "MODE", dBKey.MODE);
            radisDBClient.SetEntryInHash(haclient.ControlAddress, "TARGETIP1", dBKey.TARGETIP1 == null ? "" : dBKey.TARGETIP1);
            radisDBClient.SetEntryInHash(haclient.ControlAddress, "TARGETIP2", dBKey.TARGETIP2 == null ? "" : dBKey.TARGETIP2);
            radisDBClient.SetEntryInHash(haclient.ControlAddress, "ISHA_ENABLE", dBKey.ISHA_ENABLE);
            radisDBClient.SetEntryInHash(haclient.ControlAddress, "MACADDRESS", dBKey.MACADDRESS);
            log.Debug("[HAClientStatusUpdateHandler] Enable  MACADDRESS : " + dBKey.MACADDRESS); 


            log.Debug("[HAClientStatusUpdateHandler] Enable : end");
            dBKey = null;
        }

        /// <summary>
        /// Scans every key in the database and deletes each whole entry, other than controlAddress,
        /// whose MACADDRESS field equals the given MAC. A device that returns under a new control
        /// address therefore ends up with one entry. The cost grows with the key count, because the
        /// hash of every short key is fetched.
        /// </summary>
        private void removeMatchMacAddressClient(string controlAddress, string clientNetworkCardMAC)
        {
            List<string> allKeyList = radisDBClient.GetAllKeys();

            foreach (string key in allKeyList)
            {
                if (key.Length > 15) continue;//HAClient Key는 IP형태가 기본이라 15자리보다 이전일 수 없음
                Dictionary<string, string> keyValues = radisDBClient.GetAllEntriesFromHash(key);
                string mac = "";
                if (keyValues.Count > 0)
                {
                    // TryGetValue sets mac to null when the field is missing, and the
                    // IsNullOrEmpty test below covers that case.
                    keyValues.TryGetValue("MACADDRESS", out mac);
                }
                if (!string.IsNullOrEmpty(mac) && mac == clientNetworkCardMAC && key != controlAddress)
                {
                    // Remove deletes the whole hash, including its failure and recovery fields.
                    radisDBClient.Remove(key);
                    log.Debug(string.Format("[HAClientStatusUpdateHandler] removeMatchMacAddressClient : execute remove clientNetworkCardMAC::{0}//id::{1}", clientNetworkCardMAC, key));
                }
            }
        }

        /// <summary>
        /// When no HAClient is given, the message Id serves as the key. Only STATE and ISHA_ENABLE
        /// change, and all other fields are kept.
        /// </summary>
        public void Disable(HAClient haclient, REDIS_MESSAGE requestMessage, bool failure)
        {
            log.Debug("[HAClientStatusUpdateHandler] Disable");
            string key = null;

            if (haclient != null)
            {
                key = haclient.ControlAddress;
            }
            else
            {
                key = requestMessage.Id;
            }
            radisDBClient.SetEntryInHash(key, "STATE", "Disable");
            radisDBClient.SetEntryInHash(key, "ISHA_ENABLE", "false");
        }

        /// <summary>
        /// Only the active side is marked. standbyClient is not read, and the times and REPLACE are
        /// left for FailoverSuccess.
        /// </summary>
        public void FailoverRequest(HAClient activeClient, HAClient standbyClient)
        {
            log.Debug("[HAClientStatusUpdateHandler] FailoverRequest");
            string key = null;

            if (activeClient != null)
            {
                key = activeClient.ControlAddress;
                radisDBClient.SetEntryInHash(key, "STATE", "Disable");
                radisDBClient.SetEntryInHash(key, "ISHA_ENABLE", "false");
            }
        }

        /// <summary>
        /// The standby update at the end runs even when the active update is skipped because the
        /// active client or its control address is missing.
        /// </summary>
        public void FailoverSuccess(HAClient activeClient, HAClient standbyClient)
        {
            log.Debug("[HAClientStatusUpdateHandler] FailoverSuccess");

            if (activeClient != null &&  (!string.IsNullOrEmpty(activeClient.ControlAddress)))
            {
                radisDBClient.SetEntryInHash(activeClient.ControlAddress, "STATE", "Disable");
                radisDBClient.SetEntryInHash(activeClient.ControlAddress, "RECOVERY_TIME", "");
                // The trailing 000 in the format is copied literally, giving 14 digits of UTC time
                // plus three zeros, 17 characters in all. RECOVERY_TIME is cleared first so an
                // older recovery time does not stand beside the new failure time.
                radisDBClient.SetEntryInHash(activeClient.ControlAddress, "FAILURE_TIME", DateTime.UtcNow.ToString("yyyyMMddHHmmss000"));
                //for test
                String failureTime = "";
                // The hash is read back only for the debug log. failureTime becomes null when the
                // field is absent, and String.Format prints that as empty.
                Dictionary<string, string> keyValues = radisDBClient.GetAllEntriesFromHash(activeClient.ControlAddress);
                if (keyValues.Count > 0)
                {
                    keyValues.TryGetValue("FAILURE_TIME", out failureTime);
                }
                log.Debug(string.Format("[HAClientStatusUpdateHandler] FailoverSuccess FAILURE_TIME:::{0}", failureTime));

                radisDBClient.SetEntryInHash(activeClient.ControlAddress, "ISHA_ENABLE", "false");
                // REPLACE records which standby took over; it is written empty when there is no
                // standby client.
                radisDBClient.SetEntryInHash(activeClient.ControlAddress, "REPLACE", standbyClient == null ? "" : standbyClient.ControlAddress);
                radisDBClient.SetEntryInHash(activeClient.ControlAddress, "ISHA_ENABLE", "false");
            }
            else
            {
                log.Debug(String.Format("[HAClientStatusUpdateHandler] FailoverSuccess - Redis UPdate Fail"));
            }

            if (standbyClient != null)
            {
                // FakeActive is the standby state that FailbackSuccess later resets to Standby.
                radisDBClient.SetEntryInHash(standbyClient.ControlAddress, "STATE", "FakeActive");
            }
        }

        public void FailoverFailed(HAClient activeClient, HAClient standbyClient)
        {
            log.Debug("[HAClientStatusUpdateHandler] FailoverFailed");
        }

        public void FailbackRequest(HAClient standbyClient, HAClient activeClient)
        {
            log.Debug("[HAClientStatusUpdateHandler] FailbackRequest");
        }

        /// <summary>
        /// Reverses FailoverSuccess. The active side goes back to Active with ISHA_ENABLE true and
        /// a RECOVERY_TIME in the same 17-character format as FAILURE_TIME, while FAILURE_TIME is
        /// kept so both times can be read together.
        /// </summary>
        public void FailbackSuccess(HAClient standbyClient, HAClient activeClient)
        {
            log.Debug("[HAClientStatusUpdateHandler] FailbackSuccess");
            if (activeClient != null && (!string.IsNullOrEmpty(activeClient.ControlAddress)))
            {
                radisDBClient.SetEntryInHash(activeClient.ControlAddress, "STATE", "Active");
                radisDBClient.SetEntryInHash(activeClient.ControlAddress, "RECOVERY_TIME", DateTime.UtcNow.ToString("yyyyMMddHHmmss000"));
                //정상으로 전환후 Enable 지우지 못하는 부분 설정: true로 변경
                radisDBClient.SetEntryInHash(activeClient.ControlAddress, "ISHA_ENABLE", "true");
            }
            else
            {
                log.Debug(String.Format("[HAClientStatusUpdateHandler] FailbackSuccess - Redis UPdate Fail"));
            }

            if (standbyClient != null)
            {
                // REPLACE is cleared on the standby's own hash; this method leaves the REPLACE
                // field of the active hash as it was.
                radisDBClient.SetEntryInHash(standbyClient.ControlAddress, "STATE", "Standby");
                radisDBClient.SetEntryInHash(standbyClient.ControlAddress, "REPLACE", "");
            }

            // Without an active client there is no hash to read back for the log lines below.
            if (activeClient == null) return;

            //for test
            String failureTime = "";
            String recoverytime = "";
            Dictionary<string, string> keyValues = radisDBClient.GetAllEntriesFromHash(activeClient.ControlAddress);
            if (keyValues.Count > 0)
            {
                keyValues.TryGetValue("FAILURE_TIME", out failureTime);
                keyValues.TryGetValue("RECOVERY_TIME", out recoverytime);
            }
            log.Debug(string.Format("[HAClientStatusUpdateHandler] FailbackSuccess activeClient.ControlAddress::{0}//FAILURE_TIME:::{1}", activeClient.ControlAddress, failureTime));
            log.Debug(string.Format("[HAClientStatusUpdateHandler] FailbackSuccess activeClient.ControlAddress::{0}//RECOVERY_TIME:::{1}", activeClient.ControlAddress, recoverytime));
        }

        public void FailbackFailed(HAClient standbyClient, HAClient activeClient)
        {
            log.Debug("[HAClientStatusUpdateHandler] FailbackFailed");
        }

        #region IDisposable 멤버

        public void Dispose()
        {
            log.Debug("[HAClientStatusUpdateHandler] Dispose");

            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing equals false, the method has been called by the 
        /// runtime from inside the finalizer and you should not reference 
        /// other objects. Only unmanaged resources can be disposed.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.Disposed)
            {
                // The flag is set once, and later calls find it true and do nothing.
                Disposed = true;
            }
        }
        #endregion
    }
}
