/*
 * Polls the status of a set of network interfaces on a background thread and raises an event
 * whenever one differs from its previous reading. StartNICMonitorThread takes the interface key
 * list and launches NICMonitor. NICMonitor parses the list, takes a baseline reading, then repeats
 * a read, compare and copy cycle every 500 ms while the shared isNICMonitorThreadStart flag stays
 * true. StopNICMonitorThread clears that flag so the loop ends, then waits for the thread. Start
 * and stop are serialized through one lock object, and subscribers receive only the new status
 * value, not which interface changed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using log4net;

namespace HAUtility.Network
{
    public class NetworkStatusMonitor
    {
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    
        private event OnNICStatusChangeEventHandler NICStatusChangedHandler;
        /// <summary>
        /// The add accessor first removes the same delegate, so subscribing one handler twice still
        /// gives one invocation per change; remove does nothing when no handler is subscribed.
        /// </summary>
        public event OnNICStatusChangeEventHandler OnNICStatusChange
        {
            add
            {
                if (NICStatusChangedHandler != null)
                    NICStatusChangedHandler -= value;
                NICStatusChangedHandler += value;
            }
            remove
            {
                if (NICStatusChangedHandler != null)
                    NICStatusChangedHandler -= value;
            }
        }

        /// <summary>
        /// Shared between the caller's thread and the monitor thread: setting it to false is what
        /// ends the polling loop in NICMonitor.
        /// </summary>
        public bool isNICMonitorThreadStart = false;
        private object lockNICMonitorThread = new object();
        private Thread NICMonitorThread = null;

        /// <summary>
        /// Returns true when a monitor thread is running after the call. A null or empty key list
        /// is logged as an error and returns false, and a second call while running only logs and
        /// returns true. If a thread object is still held while the flag is false, no new thread
        /// starts and false is returned.
        /// </summary>
        public bool StartNICMonitorThread(String nicKeyList)
        {
            lock (lockNICMonitorThread)
            {
                try
                {
                    if (!isNICMonitorThreadStart)
                    {
                        if (!String.IsNullOrEmpty(nicKeyList))
                        {
                            if (NICMonitorThread == null)
                            {
                                NICMonitorThread = new Thread(NICMonitor);
                                NICMonitorThread.Start(nicKeyList);
                                isNICMonitorThreadStart = true;
                            }
                        }
                        else
                        {
                            throw new Exception("StartNICMonitorThread Failed - Parameter is Null");
                        }
                    }
                    else
                    {
                        log.Debug("[NetworkStatusMonitor] StartNICMonitorThread : Thread is Started");
                    }
                }
                catch (Exception ex)
                {
                    isNICMonitorThreadStart = false;
                    log.Error(String.Format("[NetworkStatusMonitor] StartNICMonitorThread : Thread is Start Exception - {0}, {1}", ex.Message, ex.StackTrace));
                }

                return isNICMonitorThreadStart;
            }
        }

        /// <summary>
        /// Clearing the flag before joining lets the loop exit on its next check, and the
        /// one-second wait covers at least one 500 ms sleep. The flag cannot be set again while the
        /// lock is held, so the return value is always false.
        /// </summary>
        public bool StopNICMonitorThread()
        {
            lock (lockNICMonitorThread)
            {
                isNICMonitorThreadStart = false;
                if (NICMonitorThread != null)
                {
                    try
                    {
                        if (!NICMonitorThread.Join(1000))
                        {
                            NICMonitorThread.Abort();
                        }
                        // Only reached when Join or Abort did not throw, which lets a later
                        // StartNICMonitorThread create a fresh thread.
                        NICMonitorThread = null;
                    }
                    catch (Exception ex)
                    {
                        log.Error(String.Format("[NetworkStatusMonitor] StopNICMonitorThread : Exception - {0}, {1}", ex.Message, ex.StackTrace));
                    }
                }
                return isNICMonitorThreadStart;
            }
        }

        private void NICMonitor(Object objNICKeyList)
        {
            String nicKeyList = (String)objNICKeyList;

            log.Debug(String.Format("[NetworkStatusMonitor] NICMonitor : NICKeyList - {0}", nicKeyList));

            // A key listed twice is read once, because each map skips a key that is already
            // present.
            String[] tokenArray = NetworkConfigurator.GetParsingArray(nicKeyList);

            Dictionary<String, NetworkConfigurator.NIC_STATUS> AllNICStatusDataCurrent = new Dictionary<string, NetworkConfigurator.NIC_STATUS>();
            Dictionary<String, NetworkConfigurator.NIC_STATUS> AllNICStatusDataPrevious = new Dictionary<string, NetworkConfigurator.NIC_STATUS>();

            Dictionary<String, NetworkConfigurator.NIC_STATUS> dicNICStatusData = new Dictionary<string, NetworkConfigurator.NIC_STATUS>();

            foreach (String token in tokenArray)
            {
                if (!dicNICStatusData.ContainsKey(token))
                {
                    dicNICStatusData.Add(token, NetworkConfigurator.GetNICStatusFromOneNIC(token));
                }
            }

            // Both Current and Previous are seeded with the same first reading, so no event fires
            // for the initial state.
            foreach (KeyValuePair<String, NetworkConfigurator.NIC_STATUS> pair in dicNICStatusData)
            {
                if (!AllNICStatusDataCurrent.ContainsKey(pair.Key))
                {
                    AllNICStatusDataCurrent.Add(pair.Key, pair.Value);
                    AllNICStatusDataPrevious.Add(pair.Key, pair.Value);
                }
            }

            while (isNICMonitorThreadStart)
            {
                try
                {
                    // 상태 갱신
                    dicNICStatusData.Clear();
                    foreach (String token in tokenArray)
                    {
                        if (!dicNICStatusData.ContainsKey(token))
                        {
                            dicNICStatusData.Add(token, NetworkConfigurator.GetNICStatusFromOneNIC(token));
                        }
                    }

                    // The Current map holds the newest reading and the Previous map holds the
                    // reading from the pass before.
                    AllNICStatusDataCurrent.Clear();
                    foreach (KeyValuePair<String, NetworkConfigurator.NIC_STATUS> dicItem in dicNICStatusData)
                    {
                        if (!AllNICStatusDataCurrent.ContainsKey(dicItem.Key))
                        {
                            AllNICStatusDataCurrent.Add(dicItem.Key, dicItem.Value);
                        }
                    }

                    // 갱신된 상태를 체크하여 Callback 처리
                    foreach (KeyValuePair<String, NetworkConfigurator.NIC_STATUS> currentItem in AllNICStatusDataCurrent)
                    {
                        foreach (KeyValuePair<String, NetworkConfigurator.NIC_STATUS> previousItem in AllNICStatusDataPrevious)
                        {
                            // Matching by key compares each interface only with its own earlier
                            // reading. For example, if a key read status A on the last pass and B
                            // now, the handler is called once with B. A key absent from Previous
                            // raises nothing.
                            if ((currentItem.Key == previousItem.Key) && (currentItem.Value != previousItem.Value))
                            {
                                if (NICStatusChangedHandler != null)
                                {
                                    log.Debug(String.Format("[NetworkStatusMonitor] NICMonitor : Network Status Changed({0}) - {1} -> {2}", currentItem.Key, previousItem.Value, currentItem.Value));
                                    // Handlers run synchronously on the monitor thread, so a slow
                                    // handler delays the next poll.
                                    NICStatusChangedHandler(currentItem.Value);
                                }
                            }
                        }
                    }

                    // Copying Current into Previous makes the next pass compare against this
                    // reading.
                    AllNICStatusDataPrevious.Clear();
                    foreach (KeyValuePair<String, NetworkConfigurator.NIC_STATUS> item in AllNICStatusDataCurrent)
                    {
                        if (!AllNICStatusDataPrevious.ContainsKey(item.Key))
                        {
                            AllNICStatusDataPrevious.Add(item.Key, item.Value);
                        }
                    }

                    Thread.Sleep(500);
                }
                catch (Exception ex)
                {
                    // Errors are logged and the loop continues, so one failed query does not end
                    // monitoring; the 500 ms sleep still applies after such an exception.
                    log.Error(String.Format("[NetworkStatusMonitor] NICMonitor : Exception - {0}, {1}", ex.Message, ex.StackTrace));
                    Thread.Sleep(500);
                }
            }
        }
    }
}
