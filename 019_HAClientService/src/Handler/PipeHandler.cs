/*
 * Carries messages between the service and its UI over named pipes through two static byte queues.
 * Bytes received from the UI pipe are queued by the receive callback, and SendToUi serializes
 * outgoing messages into the other queue. The constructor starts two background threads that poll
 * these queues every 100 ms. One thread deserializes incoming messages and dispatches them to the
 * IPipeListener, and the other sends outgoing buffers to the UI pipe with retries. Each queue has
 * its own lock, taken for every enqueue and dequeue, and Stop clears both queues and aborts the
 * threads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using HAUtility;
using HAUtility.DataDefinition;
using log4net;
using PipeLibrary;

namespace HAClientService.Handler
{
  public class PipeHandler
  {
    private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Cap on either queue. When a queue already holds this many entries, the next enqueue clears
    /// it entirely rather than dropping the oldest entry, so the 257th message leaves a queue of
    /// one.
    /// </summary>
    private static readonly int MAX_QUEUE_COUNT = 256;
    /// <summary>
    /// Static, so every PipeHandler instance and both static thread procedures share the same two
    /// queues.
    /// </summary>
    private static Queue<byte[]> messageQueueFromClientUi = new Queue<byte[]>();
    private static Queue<Byte[]> messageQueueToClientUi = new Queue<Byte[]>();

    private readonly SolralixPipe fromUiPipe;
    private readonly BinaryFormatter formatter;
    private readonly IPipeListener pipeMessageListener;

    /// <summary>
    /// The thread procedures are static and get their inputs through Start's argument: the listener
    /// for the message handler, and this instance's formatter for the sender.
    /// </summary>
    private Thread threadMessageHandler = new Thread(threadProcMessageHandler);
    private Thread threadSendtoUiHandler = new Thread(threadProcSendtoUiHandler);

    private static object lockObj = new object();
    /// <summary>
    /// Each queue has a separate lock, so receiving from the UI and sending to it do not block each
    /// other.
    /// </summary>
    private static object lockMessageQueueFromClientUi = new object();
    private static object lockMessageQueueToClientUi = new object();

    public PipeHandler(IPipeListener pipeMessageListener)
    {
      try
      {
        this.pipeMessageListener = pipeMessageListener;

        this.fromUiPipe = new SolralixPipe(PIPE_NAME.HA_SERVICE_PIPE, true, 10);
        // The receive handler is attached before the threads start. A message that arrives early
        // is still queued in the static queue.
        this.fromUiPipe.OnReceive += this.OnUiMessage;
        this.formatter = new BinaryFormatter();

        // Any exception in this block is logged and swallowed, so construction never throws. The
        // threads start last, after the formatter that the sender thread needs has been created.
        this.threadMessageHandler.Start(pipeMessageListener);
        this.threadSendtoUiHandler.Start(this.formatter);
      }
      catch (Exception e)
      {
        this.log.Error(string.Format("PipeHandler Error:{0}", e));
      }
    }

    public void Stop()
    {
      this.log.Debug("[PipeHandler] Stop : queue, Thread stop..");

      try
      {
        // The queues are cleared and nulled under their locks. SendToUi and OnUiMessage create a
        // new queue when they find it null.
        lock (lockMessageQueueFromClientUi)
        {
          messageQueueFromClientUi.Clear();
          messageQueueFromClientUi = null;
        }
        lock (lockMessageQueueToClientUi)
        {
          messageQueueToClientUi.Clear();
          messageQueueToClientUi = null;
        }

        // The threads are aborted because neither loop has an exit condition.
        if (this.threadMessageHandler != null)
        {
          this.threadMessageHandler.Abort();
          this.threadMessageHandler = null;
        }
        if (this.threadSendtoUiHandler != null)
        {
          this.threadSendtoUiHandler.Abort();
          this.threadSendtoUiHandler = null;
        }

        this.log.Debug("[PipeHandler] Stop : queue, Thread stopped!");
      }
      catch (Exception e)
      {
        this.log.Debug(string.Format("[PipeHandler] Stop : Exception - {0}", e.Message));
      }
    }

    public void SendToUi(PIPE_CLIENT_MESSAGE_TYPE type)
    {
      lock (lockMessageQueueToClientUi)
      {
        try
        {
          // Serialization happens before the queue is touched. If it throws, the error is logged
          // and nothing is enqueued.
          var buffer = new MemoryStream();
          this.formatter.Serialize(buffer, new PIPE_CLIENT_MESSAGE(type));
          if (messageQueueToClientUi == null)
          {
            messageQueueToClientUi = new Queue<byte[]>();
          }
          else
          {
            if (messageQueueToClientUi.Count >= MAX_QUEUE_COUNT)
            {
              this.log.Debug(string.Format("[PipeHandler] SendToUi : this.messageQueueToClientUi.Clear()"));
              messageQueueToClientUi.Clear();
            }
          }
          messageQueueToClientUi.Enqueue(buffer.ToArray());
        }
        catch (Exception e)
        {
          this.log.Error(string.Format("[PipeHandler] SendToUi : exception - e{0}\n{1}", e.Message, e.StackTrace));
        }
      }
    }

    /// <summary>
    /// Same as the type-only overload, but it wraps a payload. The payload must be serializable by
    /// BinaryFormatter, or the call only logs an error.
    /// </summary>
    public void SendToUi(PIPE_CLIENT_MESSAGE_TYPE type, object data)
    {
      lock (lockMessageQueueToClientUi)
      {
        try
        {
          var stream = new MemoryStream();
          this.formatter.Serialize(stream, new PIPE_CLIENT_MESSAGE(type, data));
          if (messageQueueToClientUi == null)
          {
            messageQueueToClientUi = new Queue<byte[]>();
          }
          else
          {
            if (messageQueueToClientUi.Count >= MAX_QUEUE_COUNT)
            {
              this.log.Debug(string.Format("[PipeHandler] SendToUi : this.messageQueueToClientUi.Clear()"));
              messageQueueToClientUi.Clear();
            }
          }
          messageQueueToClientUi.Enqueue(stream.ToArray());
        }
        catch (Exception e)
        {
          this.log.Error(string.Format("[PipeHandler] SendToUi : exception - e{0}\n{1}", e.Message, e.StackTrace));
        }
      }
    }

    /// <summary>
    /// The sender thread dequeues one buffer and holds the queue lock through the whole
    /// send-and-retry sequence. Any SendToUi call therefore waits until that buffer is delivered or
    /// dropped.
    /// </summary>
    private static void threadProcSendtoUiHandler(object obj)
    {
      var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      var formatter = (BinaryFormatter)obj;

      while (true)
      {
        // Count is read without the lock only to decide whether to sleep. It is checked again
        // under the lock before dequeuing.
        if (messageQueueToClientUi.Count <= 0)
        {
          Thread.Sleep(100);
        }
        else
        {
          lock (lockMessageQueueToClientUi)
          {
            if (messageQueueToClientUi.Count > 0)
            {
              var buffer = messageQueueToClientUi.Dequeue();
              try
              {
                var err = PipeErrCode.Success;
                var cnt = 0;
                // Each attempt first waits 100 ms. Exceptions and error codes both increment cnt,
                // and the loop stops on the failure that finds cnt already at 50. That allows
                // about 51 attempts, roughly five seconds, before the buffer is discarded.
                while (true)
                {
                  Thread.Sleep(100);
                  try
                  {
                    err = SolralixPipe.Send(PIPE_NAME.HA_UI_PIPE, buffer);
                  }
                  catch (Exception e)
                  {
                    log.Error(string.Format("[PipeHandler] SendToUi (*Late Guys) : Exception - {0}", e.Message));
                    if ((cnt++) >= 50) break;
                    continue;
                  }
                  // The failure counter is incremented only when the send did not succeed. A
                  // success breaks out of the loop without logging.
                  if ((err == PipeErrCode.Success) || ((cnt++) >= 50))
                  {
                    if (err == PipeErrCode.Success) break;
                    log.Error(string.Format("[PipeHandler] SendToUi (*Late Guys) : Error - {0} (Left:{1})", err.ToString(), messageQueueToClientUi.Count));
                    break;
                  }
                }
              }
              catch (Exception e)
              {
                log.Error(string.Format("[PipeHandler] threadProcMessageHandler : Exception - {0}", e.Message));
                log.Error(string.Format("[PipeHandler] threadProcMessageHandler : Exception - {0}", e.StackTrace));
              }
            }
          }
        }
      }
    }

    private static void threadProcMessageHandler(object obj)
    {
      var formatter = new BinaryFormatter();
      // This thread has its own formatter whose Binder is PipeMessageBinder, which decides how
      // type names in incoming bytes resolve during deserialization.
      formatter.Binder = new PipeMessageBinder();
      var pipeMessageListener = (IPipeListener)obj;
      var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      MemoryStream mem = null;

      while (true)
      {
        // As in the sender loop, this unlocked Count check only chooses between sleeping and
        // taking the lock to recheck.
        if (messageQueueFromClientUi.Count <= 0)
        {
          Thread.Sleep(100);
        }
        else
        {
          lock (lockMessageQueueFromClientUi)
          {
            if (messageQueueFromClientUi.Count > 0)
            {
              var buffer = messageQueueFromClientUi.Dequeue();
              try
              {
                mem = new MemoryStream(buffer);
                // A buffer that does not deserialize to PIPE_CLIENT_MESSAGE throws, which is
                // logged below, and that message is skipped.
                var message = (PIPE_CLIENT_MESSAGE)formatter.Deserialize(mem);

                log.Debug(String.Format("[PipeHandler] threadProcMessageHandler : Message type - {0}", Convert.ToString(message.Type)));
                // Listener callbacks run on this thread while the incoming-queue lock is held, so
                // OnUiMessage waits until each dispatch returns.
                switch (message.Type)
                {
                  case PIPE_CLIENT_MESSAGE_TYPE.UI_REQUEST_REGISTRATION:
                    pipeMessageListener.OnRegistrationRequest();
                    break;
                  case PIPE_CLIENT_MESSAGE_TYPE.UI_REQUEST_UNREGISTRATION:
                    pipeMessageListener.OnUnregistrationRequest();
                    break;
                  case PIPE_CLIENT_MESSAGE_TYPE.UI_REQUEST_SERVICE_STATUS:
                    pipeMessageListener.OnStatusReportRequest();
                    break;
                  case PIPE_CLIENT_MESSAGE_TYPE.UI_REQUEST_HA_TARGET_SERVICE_LIST:
                    log.Debug("[PipeHandler] threadProcMessageHandler : Received UI_REQUEST_HA_TARGET_SERVICE_LIST - TODO !!!");
                    break;
                  case PIPE_CLIENT_MESSAGE_TYPE.UI_REQUEST_HA_DISABLE:
                    pipeMessageListener.OnHADisableRequest();
                    break;
                  default:
                    log.Debug("[PipeHandler] threadProcMessageHandler : Received Unknown Message Type");
                    break;
                }

                // Disposing and nulling mem here means the finally block disposes it only when an
                // exception skipped this step.
                mem.Dispose();
                mem = null;
              }
              catch (Exception e)
              {
                log.Error(String.Format("[PipeHandler] threadProcMessageHandler : Exception - {0}", e.Message));
              }
              finally
              {
                if (mem != null)
                {
                  mem.Dispose();
                  mem = null;
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// The pipe receive callback only queues the raw bytes, and decoding happens on the handler
    /// thread. It recreates the queue if Stop set it to null, and it clears the queue when full, as
    /// SendToUi does.
    /// </summary>
    private void OnUiMessage(byte[] message)
    {
      lock (lockMessageQueueFromClientUi)
      {
        try
        {
          if (messageQueueFromClientUi == null)
          {
            messageQueueFromClientUi = new Queue<byte[]>();
          }
          else
          {
            if (messageQueueFromClientUi.Count >= MAX_QUEUE_COUNT)
            {
              this.log.Debug(string.Format("[PipeHandler] OnUiMessage : this.messageQueueFromClientUi.Clear()"));
              messageQueueFromClientUi.Clear();
            }
          }
          messageQueueFromClientUi.Enqueue(message);
        }
        catch (Exception e)
        {
          this.log.Error(string.Format("[PipeHandler] SendToUi : exception - e{0}\n{1}", e.Message, e.StackTrace));
        }
      }
    }
  }
}
