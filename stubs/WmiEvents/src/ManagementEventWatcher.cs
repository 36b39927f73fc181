// Stand-in for System.Management.ManagementEventWatcher (WMI event queries), which Mono does not
// implement: its constructor and finalizer throw NotImplementedException. Only the query the code
// uses is served: "SELECT * FROM __InstanceCreationEvent WITHIN n WHERE TargetInstance ISA
// 'Win32_Process' AND TargetInstance.Name = 'x.exe'", by polling the process list every n seconds.
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;

namespace System.Management
{
    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class EventArrivedEventArgs : EventArgs
    {
    }

    public class ManagementEventWatcher : IDisposable
    {
        public event EventArrivedEventHandler EventArrived;

        private readonly string m_ProcessName;
        private readonly int m_Interval;
        private readonly object m_Lock = new object();
        private Timer m_Timer;
        private HashSet<int> m_Known;

        public ManagementEventWatcher(string query)
        {
            Match name = Regex.Match(query, @"TargetInstance\.Name\s*=\s*'([^']*)'", RegexOptions.IgnoreCase);
            Match within = Regex.Match(query, @"WITHIN\s+(\d+)", RegexOptions.IgnoreCase);
            if (!name.Success || query.IndexOf("__InstanceCreationEvent", StringComparison.OrdinalIgnoreCase) < 0)
                throw new NotSupportedException("Only process creation events by name are watched: " + query);
            m_ProcessName = Regex.Replace(name.Groups[1].Value, @"\.exe$", "", RegexOptions.IgnoreCase);
            m_Interval = within.Success ? int.Parse(within.Groups[1].Value) * 1000 : 1000;
        }

        /// <summary>
        /// Processes running at Start are known already; each one seen later raises EventArrived.
        /// </summary>
        public void Start()
        {
            lock (m_Lock)
            {
                if (m_Timer != null) return;
                m_Known = Snapshot();
                m_Timer = new Timer(Poll, null, m_Interval, m_Interval);
            }
        }

        public void Stop()
        {
            lock (m_Lock)
            {
                if (m_Timer == null) return;
                m_Timer.Dispose();
                m_Timer = null;
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private HashSet<int> Snapshot()
        {
            HashSet<int> ids = new HashSet<int>();
            foreach (Process p in Process.GetProcessesByName(m_ProcessName))
                ids.Add(p.Id);
            return ids;
        }

        private void Poll(object state)
        {
            int created = 0;
            lock (m_Lock)
            {
                if (m_Timer == null) return;
                HashSet<int> now = Snapshot();
                foreach (int id in now)
                    if (!m_Known.Contains(id)) created++;
                m_Known = now;
            }
            for (int i = 0; i < created; i++)
            {
                EventArrivedEventHandler handler = EventArrived;
                if (handler != null) handler(this, new EventArrivedEventArgs());
            }
        }
    }
}
