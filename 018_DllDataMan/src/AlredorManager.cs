/*
 * Collects messages from broker subscriptions and broker errors into one queue, then delivers them
 * one at a time on a background thread. Each listener method wraps its incoming string in a
 * LogEvent tagged with a type and enqueues it while holding the queue's lock. SendEventThread
 * polls the queue every 5 ms, dequeues under the same lock, and passes the type and payload to
 * NotifyEvent3 outside the lock. The parameterised constructor must be used, because it creates
 * the broker client, queue, thread and delegates that PostLogin, the listeners and Release rely
 * on. Static helpers copy strings to and from native character buffers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;
using LogLib;
using CommonLib.Events;
using CommonLib.Channels;
using Newtonsoft.Json;
using MQClient;
using XmlLib;
using System.Xml.Serialization;

namespace DllDataMan
{
    public partial class AlredorManager : IDisposable
    {
        #region Sw Datas
        /// <summary>
        /// Server address and port, which stay null and 0 until SetServerInfo stores them.
        /// </summary>
        private string m_strServerIp;
        private UInt32 m_nServerPort;

        DataMan m_dataMan;

        IntPtr m_pOnEventCallbackFunc = IntPtr.Zero;
        IntPtr m_pOnExceptionCallbackFunc = IntPtr.Zero;

        /// <summary>
        /// Holds a boxed Guid; both constructors set it to Guid.Empty.
        /// </summary>
        private System.ValueType m_CurLogInUuid;

        private System.ValueType m_CurLogInUserGruopUuid;

        private string m_strSessionID;

        /// <summary>
        /// Shared by the listener callbacks (producers) and SendEventThread (consumer). The queue
        /// object is also the lock that every access takes, so replacing it would break the
        /// locking.
        /// </summary>
        private Queue<LogEvent> m_queEventData;
        /// <summary>
        /// SendEventThread replaces this reference when it restarts itself, so Release waits on the
        /// most recently started thread.
        /// </summary>
        private Thread m_SendEventThread = null;
        /// <summary>
        /// SendEventThread reads this loop flag on every pass. Release clears it both to end the
        /// loop and to stop the thread from restarting after an exception.
        /// </summary>
        private bool m_bThread;

        XMLSerializeManager m_XmlSerialize;
        #endregion
        /*----------------------------------------------------------------------------------------------*/

        private ActiveMQMessageClient m_MQClient;

        /// <summary>
        /// Created once in the parameterised constructor, and PostLogin hands these same instances
        /// to AddConsumer. Keeping them in fields keeps them referenced for as long as the manager
        /// lives.
        /// </summary>
        private StubEventListener Dele_EventCallBack;
        private StubEventListener Dele_TsEventCallBack;
        private StubExceptionListener Dele_ExceptionListener;
        private StubEventListener Dele_ComponentActionCallBack;

        /*----------------------------------------------------------------------------------------------*/
        public static unsafe void ConvertStringToChar(string strSrc, sbyte* szDest, int length)
        {
            IntPtr ptrStr = IntPtr.Zero;
            // Strings of length or more characters are cut to length - 1 characters so strcpy_s
            // has room for the terminator.
            if(strSrc.Length >= length)
            {
                ptrStr = Marshal.StringToHGlobalAnsi(strSrc.Substring(0, length - 1));
            }
            else
            {
                ptrStr = Marshal.StringToHGlobalAnsi(strSrc);
            }

            // strcpy_s writes into szDest, which has room for length bytes, and the temporary ANSI
            // copy is freed right after. Example: with length 8, "HelloWorld" is cut to "HelloWo"
            // plus the terminator.
            DllDataMan.NativeMethods.strcpy_s(szDest, (uint)length, (sbyte*)(void*)ptrStr);
            Marshal.FreeHGlobal(ptrStr);
        }

        /// <summary>
        /// Wide-character version of the copy above: length counts UTF-16 elements, not bytes. With
        /// length 4, "ABCDE" becomes "ABC" plus a null terminator.
        /// </summary>
        public static unsafe void ConvertStringToChar2(string strSrc, char* szDest, int length)
        {
            IntPtr ptrStr = IntPtr.Zero;
            if (strSrc.Length >= length)
            {
                ptrStr = Marshal.StringToHGlobalUni(strSrc.Substring(0, length - 1));
            }
            else
            {
                ptrStr = Marshal.StringToHGlobalUni(strSrc);
            }

            DllDataMan.NativeMethods.wcscpy_s(szDest, (uint)length, (char*)(void*)ptrStr);
            Marshal.FreeHGlobal(ptrStr);
        }

        public static unsafe void ConvertCharToString(sbyte* szSrc, ref string strDst)
        {
            int nLen;
            byte[] byStr = null;
            // The +1 makes the copy include the terminating null byte. For "abc", strlen gives 3
            // and 4 bytes are copied.
            nLen = (int)DllDataMan.NativeMethods.strlen(szSrc) + 1;
            byStr = new byte[nLen];
            Marshal.Copy((IntPtr)(void*)szSrc, byStr, 0, nLen);
            // Code page 0 selects the system default ANSI encoding. The decoded text still ends
            // with '\0' ("abc\0"), and the IndexOf/Remove step below trims it back to "abc".
            strDst = Encoding.GetEncoding(0).GetString(byStr, 0, nLen);

            int nIndex = strDst.IndexOf('\0');
            if(nIndex > -1)
            {
                strDst = strDst.Remove(nIndex);
            }
        }

        /****************************************************************************************************
       ** Summary       : Constructor.
       ** Return Value  : void
       ** Arguments     : DataMan parentMan - 
       ** DateTime      : 2014/8/25
       ** History       : 
       ** Remarks       : 
       ****************************************************************************************************/
        public AlredorManager(DataMan parentMan)
        {
            m_strServerIp = null;
            m_nServerPort = 0;
            m_dataMan = parentMan;

            m_MQClient = new ActiveMQMessageClient();

            // The queue must exist before the thread starts below, because SendEventThread locks
            // on it in its first pass.
            m_queEventData = new Queue<LogEvent>();

            // The flag is set before Start so the loop does not exit immediately.
            m_bThread = true;
 
            ThreadStart ts = new ThreadStart(SendEventThread);
            m_SendEventThread = new Thread(ts);
            m_SendEventThread.Name = "SendEventThread";
            m_SendEventThread.Start();

            m_CurLogInUuid = System.Guid.Empty;

            Dele_EventCallBack = new StubEventListener(EvnetListenerFunc3);
            Dele_TsEventCallBack = new StubEventListener(TsEvnetListenerFunc);
            Dele_ExceptionListener = new StubExceptionListener(ExceptionListenerFunc);
            Dele_ComponentActionCallBack = new StubEventListener(ComponentActionListenerFunc);
        }

        /****************************************************************************************************
        ** Summary       : AlredorManager
        ** Return Value  : 
        ** Arguments     : void
        ** DateTime      : 2014/11/5
        ** History       : 
        ** Remarks       : 
        ****************************************************************************************************/
        public AlredorManager()
        {
            // This overload creates no broker client, queue or thread, so the listener methods
            // cannot be used on an instance built this way; Release skips what is missing.
            m_strServerIp = null;
            m_nServerPort = 0;
            m_CurLogInUuid = System.Guid.Empty;
        }

        /*----------------------------------------------------------------------------------------------*/

        private void ReleaseUnManagedResources()
        {
            Release();
        }

        public void Release()
        {
            if (m_MQClient != null)
            {
                m_MQClient.Disconnect();
            }
            m_bThread = false;

            // Waits up to 5000 ms. The loop sleeps only 5 ms between flag checks, so it normally
            // ends well before the timeout, and Abort is used only if the thread is still alive
            // after it.
            if(m_SendEventThread != null && !m_SendEventThread.Join(5000))
            {
                if(m_SendEventThread.IsAlive)
                {
                    m_SendEventThread.Abort();
                    m_SendEventThread.Join();
                }
            }

            // The queue is null when the parameterless constructor was used. Any events still
            // pending here are dropped without being delivered.
            if (m_queEventData != null)
            {
                if (m_queEventData.Count > 0)
                {
                    m_queEventData.Clear();
                }
            }
        }

        /****************************************************************************************************
        ** Summary       : SetServerInfo
        ** Return Value  : void
        ** Arguments     : string strIp -> 
        **                 UInt32 nPort -> 
        ** DateTime      : 2014/11/5
        ** History       : 
        ** Remarks       : 
        ****************************************************************************************************/
        public void SetServerInfo(string strIp, UInt32 nPort)
        {
            m_strServerIp = strIp;
            m_nServerPort = nPort;
        }

        /*----------------------------------------------------------------------------------------------*/
        public UInt32 SendCMSLog(ulong log_type, ulong subtype, uint uid, uint device_uid, string class_name,
                                             string user_id, string keyword, string description, string local_time, ulong log_status, ulong res_code)
        {
            UInt32 nStatus = 0;

            return nStatus;
        }
        /*----------------------------------------------------------------------------------------------*/
        public unsafe Int32 NotifyEvent2(void* pNotifyData, int nType)
        {
            Int32 nStatus = 0;

            return nStatus;
        }

        /*----------------------------------------------------------------------------------------------*/
        public unsafe void EvnetListenerFunc2(int cmd, int value, void* message, void* data)
        {
            
        }

        #region MQ
        public void EvnetListenerFunc3(string xml)
        {
            MQMessage objMQM = null;
            LogEvent pEventData = null;

            // The lock is taken before the try block, and each of the three exit paths calls
            // Monitor.Exit exactly once. Any new return added inside must release the lock as
            // well. Deserialisation runs while the lock is held.
            Monitor.Enter(m_queEventData);
            string xmldata = xml;

            try
            {
                // The payload is parsed as JSON into MQMessage: mesgType becomes the event type
                // and message becomes the payload. Input such as "null" yields a null object,
                // which is logged and dropped.
                objMQM = JsonConvert.DeserializeObject<MQMessage>(xmldata);
                if (objMQM == null)
                {
                    Monitor.Exit(m_queEventData);
                    LogLib.LogManager.OutputDebugString(string.Format("[DllDataMan][EvnetListenerFunc3] xmlData is nullptr"));
                    return;
                }

                pEventData = new LogEvent();

                pEventData.Set(objMQM.mesgType, objMQM.message);

                m_queEventData.Enqueue(pEventData);

            }
            catch (Exception ex)
            {
                // A parse failure is logged and that message is discarded; nothing is queued.
                Monitor.Exit(m_queEventData);

                LogLib.LogManager.OutputDebugString("[EXCEPTION] AlredorManager.EvnetListenerFunc3 : " + ex.Message);

                return;
            }
            Monitor.Exit(m_queEventData);
        }

        public void TsEvnetListenerFunc(string strBuffer)
        {
            Monitor.Enter(m_queEventData);
            LogEvent pEventData = null;

            try
            {
                // Null buffers are dropped. Every event from this listener carries the type
                // "TransactionEventMessage", which is the value NotifyEvent3 receives.
                if(strBuffer == null)
                {
                    Monitor.Exit(m_queEventData);
                    LogLib.LogManager.OutputDebugString(string.Format("[DllDataMan][TsEvnetListenerFunc] xmlData is nullptr"));
                    return;
                }

                pEventData = new LogEvent();

                pEventData.Set("TransactionEventMessage", strBuffer);

                m_queEventData.Enqueue(pEventData);

            }
            catch (Exception ex)
            {
                Monitor.Exit(m_queEventData);

                LogLib.LogManager.OutputDebugString("[EXCEPTION] AlredorManager.TsEvnetListenerFunc : " + ex.Message);

                return;
            }
            Monitor.Exit(m_queEventData);
        }

        public void ExceptionListenerFunc(string ErrorCode, string message)
        {
            LogEvent pEventData = null;
            string strErrorCode = null;

            // Only the broker-connection failure code is queued, with its decimal text as the type
            // and a null payload. Any other error code is ignored.
            if (ErrorCode == ((int)ErrorCodeDef.CMS_ERROR_CODE.CMS_ERROR_MQ_CONNECTION_FAIL_BROKER).ToString())
            {
                strErrorCode = ((int)ErrorCodeDef.CMS_ERROR_CODE.CMS_ERROR_MQ_CONNECTION_FAIL_BROKER).ToString();
                pEventData = new LogEvent();

                pEventData.Set(strErrorCode, null);

                // This enqueue is taken under the queue lock, like the other listeners.
                lock (m_queEventData)
                {
                    m_queEventData.Enqueue(pEventData);
                }
            }
        }

        public void ComponentActionListenerFunc(string strJson)
        {
            Monitor.Enter(m_queEventData);
            LogEvent pEventData = null;

            try
            {
                // Same locking and exit pattern as the other listeners. Events from this listener
                // are tagged "ActionTopicMessage".
                if (strJson == null)
                {
                    Monitor.Exit(m_queEventData);
                    LogLib.LogManager.OutputDebugString(string.Format("[DllDataMan][ComponentActionListenerFunc] json is nullptr"));
                    return;
                }

                pEventData = new LogEvent();

                pEventData.Set("ActionTopicMessage", strJson);

                m_queEventData.Enqueue(pEventData);

            }
            catch (Exception ex)
            {
                Monitor.Exit(m_queEventData);

                LogLib.LogManager.OutputDebugString("[EXCEPTION] AlredorManager.ComponentActionListenerFunc : " + ex.Message);

                return;
            }
            Monitor.Exit(m_queEventData);
        }

        public void StubDisconnect()
        {
            // StubDisconnect and StubEventLogStop do the same thing: each removes the broker
            // consumer.
            m_MQClient.RemoveConsumer();
        }

        public void StubEventLogStop()
        {
            m_MQClient.RemoveConsumer();
        }

        public int PostLogin(string cms_uid, string cms_group_id, string cms_group_level)
        {
            // First subscription, made without a topic name; its messages arrive in
            // EvnetListenerFunc3 as JSON.
            int nRet = m_MQClient.AddConsumer(1, cms_uid, cms_group_id, Dele_EventCallBack);
            if (nRet == 0)
            {
                LogLib.LogManager.OutputDebugString(string.Format("------------------------------------------------------------"));
                LogLib.LogManager.OutputDebugString(string.Format("AlredorManager : PostLogin Success(EventCallBack)"));
                LogLib.LogManager.OutputDebugString(string.Format("------------------------------------------------------------"));

            }
            else
            {
                LogLib.LogManager.OutputDebugString(string.Format("------------------------------------------------------------"));
                LogLib.LogManager.OutputDebugString(string.Format("AlredorManager : PostLogin Failed(EventCallBack)"));
                LogLib.LogManager.OutputDebugString(string.Format("------------------------------------------------------------"));

            }

            // Subscribes to EVENT_TOPIC, so messages reach TsEvnetListenerFunc.
            nRet = m_MQClient.AddConsumer("EVENT_TOPIC", 1, cms_uid, cms_group_id, "", Dele_TsEventCallBack);
            if (nRet == 0)
            {
                LogLib.LogManager.OutputDebugString(string.Format("------------------------------------------------------------"));
                LogLib.LogManager.OutputDebugString(string.Format("AlredorManager : PostLogin Success(TsEventCallBack)"));
                LogLib.LogManager.OutputDebugString(string.Format("------------------------------------------------------------"));

            }
            else
            {
                LogLib.LogManager.OutputDebugString(string.Format("------------------------------------------------------------"));
                LogLib.LogManager.OutputDebugString(string.Format("AlredorManager : PostLogin Failed(TsEventCallBack)"));
                LogLib.LogManager.OutputDebugString(string.Format("------------------------------------------------------------"));

            }

            // Subscribes to ACTION_TOPIC with null user and group values, so messages reach
            // ComponentActionListenerFunc.
            nRet = m_MQClient.AddConsumer("ACTION_TOPIC", 1, null, null, null, Dele_ComponentActionCallBack);
            if(nRet == 0)
            {
                LogLib.LogManager.OutputDebugString(string.Format("------------------------------------------------------------"));
                LogLib.LogManager.OutputDebugString(string.Format("AlredorManager : PostLogin Success(TsEventCallBack)"));
                LogLib.LogManager.OutputDebugString(string.Format("------------------------------------------------------------"));
            }
            else
            {
                LogLib.LogManager.OutputDebugString(string.Format("------------------------------------------------------------"));
                LogLib.LogManager.OutputDebugString(string.Format("AlredorManager : PostLogin Failed(TsEventCallBack)"));
                LogLib.LogManager.OutputDebugString(string.Format("------------------------------------------------------------"));
            }
            
            // Only the ACTION_TOPIC result is returned; earlier failures appear only in the debug
            // log. If the first AddConsumer fails but the third returns 0, the caller still gets
            // 0.
            return nRet;
        }

        #endregion

        /****************************************************************************************************
      ** Summary       : SendEventThread
      ** Return Value  : void
      ** Arguments     : void
      ** DateTime      : 2014/11/5
      ** History       : 
      ** Remarks       : 
      ****************************************************************************************************/
        private void SendEventThread()
        {
            LogEvent pEventData = null;
            ThreadStart ts;

            try
            {
                pEventData = null;
                while(m_bThread == true)
                {
                    pEventData = null;
                    // Dequeue happens under the lock, but dispatch happens after the lock is
                    // released. This lets the listeners keep enqueueing while NotifyEvent3 runs.
                    Monitor.Enter(m_queEventData);
                    if (m_queEventData.Count > 0)
                    {
                        pEventData = m_queEventData.Dequeue();
                    }
                    Monitor.Exit(m_queEventData);

                    if (pEventData == null)
                    {
                        // The queue is empty, so the thread sleeps 5 ms before polling again.
                        Thread.Sleep(5);
                        continue;
                    }
                    else
                    {
                        // The event is delivered, then disposed, which drops only its byte buffer.
                        NotifyEvent3(pEventData.strType, pEventData.objMQMessage);

                        if (pEventData != null)
                        {
                            pEventData.Dispose();
                        }
                    }
                }
            }
            catch (ThreadAbortException taex)
            {
                // Raised when Release aborts the thread; the thread is not restarted in this case.
                System.Diagnostics.Debug.WriteLine("[EXCEPTION] AlredorManager.SendEventThread : " + taex.Message);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("[EXCEPTION] AlredorManager.SendEventThread : " + ex.Message);
 
                // The event that threw was already dequeued, so it is lost. A new thread replaces
                // the field while the failing thread ends after this block. Release has already
                // cleared the flag, so no restart happens after shutdown.
                if (m_bThread == true)
                {
                    // Restart
                    ts = new ThreadStart(SendEventThread);
                    m_SendEventThread = new Thread(ts);
                    m_SendEventThread.Name = "SendEventThread";
                    m_SendEventThread.Start();
                }
            }
        }

        #region Class
        /// <summary>
        /// The constructor creates all four lists empty, so they are not null unless a caller
        /// reassigns them.
        /// </summary>
        public class AlredorDBUpdateMsg
        {
            public int m_nType;
            public int m_nOperation;
            public string m_nRequestUid;
            public List<string> m_lstChannelUIDList;
            public List<string> m_lstExternalChannelUIDList;
            public List<string> m_lstParentUIDList;
            public List<string> m_lstExternalParentUIDList;

            public AlredorDBUpdateMsg()
            {
                m_nType = 0;
                m_nOperation = 0;
                m_nRequestUid = "";
                m_lstChannelUIDList = new List<string>();
                m_lstParentUIDList = new List<string>();
                m_lstExternalChannelUIDList = new List<string>();
                m_lstExternalParentUIDList = new List<string>();
            }
        }
        #endregion

        /*----------------------------------------------------------------------------------------------*/
        #region Event Class
        private class LogEvent : IDisposable
        {
            #region Private
            /// <summary>
            /// These fields are filled only by the pointer-based Set. The listeners use the
            /// string-based Set, which leaves them at their defaults.
            /// </summary>
            private int m_Cmd;
            private int m_Value;
            private byte[] m_MsgBuffer;
            private int m_nSize;
            #endregion

            #region public
            /// <summary>
            /// Payload and type that SendEventThread passes to NotifyEvent3.
            /// </summary>
            public Object objMQMessage;
            public string strType;
            #endregion

            public LogEvent()
            {
                m_MsgBuffer = null;

                strType = "";
            }

            private void ReleaseUnManagedResources()
            {
                if (m_MsgBuffer != null)
                {
                    m_MsgBuffer = null;
                }
            }

            public void Set(string type, Object objMQMsg)
            {
                strType = type;
                objMQMessage = objMQMsg;
            }

            /// <summary>
            /// Allocates a fresh 4096-byte array and copies nBufferSize bytes into its start, so
            /// nBufferSize must not exceed 4096. For example, 100 fills bytes 0–99 and leaves the
            /// rest zero; 0 or a negative size copies nothing.
            /// </summary>
            public unsafe void Set(Int32 nCmd, Int32 nValue, void* pBuffer, Int32 nBufferSize)
            {
                m_nSize = nBufferSize;
                m_MsgBuffer = new byte[4096];
                m_Cmd = nCmd;
                m_Value = nValue;
                if(m_MsgBuffer != null)
                {
                    if(nBufferSize > 0)
                    {
                        Marshal.Copy((IntPtr)pBuffer, m_MsgBuffer, 0, nBufferSize);
                    }
                 }
            }

            public Int32 GetCmd()
            {
                Int32 nCmd;
                nCmd = this.m_Cmd;
                return nCmd;
            }

            public Int32 GetValue()
            {
                Int32 nValue;
                nValue = this.m_Value;
                return nValue;
            }

            /// <summary>
            /// Returns the buffer and resets the stored size to 0 as a side effect.
            /// </summary>
            public byte[] GetMsgBuffer()
            {
                m_nSize = 0;
                return this.m_MsgBuffer;
            }

            public void Clear()
            {
                if (m_MsgBuffer != null)
                {
                    m_MsgBuffer = null;
                }
            }

            /// <summary>
            /// Disposing clears only the byte buffer; strType and objMQMessage are left as they
            /// were.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (disposing == true)
                {
                    this.ReleaseUnManagedResources();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        };
        #endregion

        /// <summary>
        /// Dispose reaches Release through ReleaseUnManagedResources. Calling Dispose twice runs
        /// Release twice, which disconnects the broker client again.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                this.ReleaseUnManagedResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);        
        }
    
    }
}
