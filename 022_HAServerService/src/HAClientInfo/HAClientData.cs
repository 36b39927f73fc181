using System;
using System.Collections.Generic;
using System.Linq;

namespace HAServerService.HAClientInfo
{
    /// <summary>
    /// The server's record of the registered clients (active and standby, keyed by control
    /// address) and of the pending failover and failback requests (keyed by the active client).
    /// One instance per process; Dispose clears it and the next GetInstance starts a new one.
    /// </summary>
    public sealed class HAClientData : IDisposable
    {
        private static readonly object instanceLock = new object();
        private static HAClientData instance;

        private readonly object lockData = new object();
        private readonly Dictionary<string, HAClient> activeClients = new Dictionary<string, HAClient>();
        private readonly Dictionary<string, HAClient> standbyClients = new Dictionary<string, HAClient>();
        private readonly Dictionary<string, FailoverRequestData> failoverRequests = new Dictionary<string, FailoverRequestData>();
        private readonly Dictionary<string, FailbackRequestData> failbackRequests = new Dictionary<string, FailbackRequestData>();

        private HAClientData() { }

        public static HAClientData GetInstance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                    instance = new HAClientData();
                return instance;
            }
        }

        // Active clients
        public void AddActive(string key, HAClient client) { lock (lockData) activeClients[key] = client; }
        public bool RemoveActive(string key) { lock (lockData) return activeClients.Remove(key); }
        public bool ContainsActive(string key) { lock (lockData) return activeClients.ContainsKey(key); }
        public bool GetActive(string key, out HAClient client) { lock (lockData) return TryGet(activeClients, key, out client); }

        /// <summary>A copy: the caller may walk it while the record changes.</summary>
        public Dictionary<string, HAClient> GetActiveClients() { lock (lockData) return new Dictionary<string, HAClient>(activeClients); }

        // Standby clients
        public void AddStandby(string key, HAClient client) { lock (lockData) standbyClients[key] = client; }
        public bool RemoveStandby(string key) { lock (lockData) return standbyClients.Remove(key); }
        public bool ContainsStandby(string key) { lock (lockData) return standbyClients.ContainsKey(key); }
        public bool GetStandby(string key, out HAClient client) { lock (lockData) return TryGet(standbyClients, key, out client); }
        public Dictionary<string, HAClient> GetStandbyClients() { lock (lockData) return new Dictionary<string, HAClient>(standbyClients); }

        /// <summary>An active or a standby client under this key.</summary>
        public bool GetClient(string key, out HAClient client)
        {
            lock (lockData)
                return TryGet(activeClients, key, out client) || TryGet(standbyClients, key, out client);
        }

        /// <summary>Finds the standby that stands in for (replaces) the client of this key.</summary>
        public bool ContainReplaceIdInStandbyClients(string replaceId, out string standbyKey)
        {
            lock (lockData)
            {
                standbyKey = standbyClients.Where(pair => pair.Value.ReplacementInfo.ReplaceClientId == replaceId)
                    .Select(pair => pair.Key).FirstOrDefault();
                return standbyKey != null;
            }
        }

        // Failover requests
        public void AddFailoverRequest(string activeKey, FailoverRequestData request) { lock (lockData) failoverRequests[activeKey] = request; }
        public bool RemoveFailoverRequest(string activeKey) { lock (lockData) return activeKey != null && failoverRequests.Remove(activeKey); }
        public bool ContainsFailoverRequest(string activeKey) { lock (lockData) return activeKey != null && failoverRequests.ContainsKey(activeKey); }

        /// <summary>The oldest pending failover request, or null.</summary>
        public FailoverRequestData GetFailoverRequest()
        {
            lock (lockData) return failoverRequests.Values.OrderBy(r => r.RequestTime).FirstOrDefault();
        }

        /// <summary>Whether a failover request of another active client uses this standby.</summary>
        public bool getUsingOtherActiveFailoverRequest(string activeKey, string standbyKey)
        {
            lock (lockData)
                return failoverRequests.Values.Any(r => r.ActiveKey != activeKey && r.StandbyKey == standbyKey);
        }

        // Failback requests
        public void AddFailbackRequest(string activeKey, FailbackRequestData request) { lock (lockData) failbackRequests[activeKey] = request; }
        public bool RemoveFailbackRequest(string activeKey) { lock (lockData) return activeKey != null && failbackRequests.Remove(activeKey); }
        public bool ContainsFailbackRequest(string activeKey) { lock (lockData) return activeKey != null && failbackRequests.ContainsKey(activeKey); }

        /// <summary>The oldest pending failback request, or null.</summary>
        public FailbackRequestData GetFailbackRequest()
        {
            lock (lockData) return failbackRequests.Values.OrderBy(r => r.RequestTime).FirstOrDefault();
        }

        private static bool TryGet<T>(Dictionary<string, T> map, string key, out T value)
        {
            value = default(T);
            return key != null && map.TryGetValue(key, out value);
        }

        public void Dispose()
        {
            lock (lockData)
            {
                activeClients.Clear();
                standbyClients.Clear();
                failoverRequests.Clear();
                failbackRequests.Clear();
            }
            lock (instanceLock)
            {
                if (instance == this)
                    instance = null;
            }
        }
    }
}
