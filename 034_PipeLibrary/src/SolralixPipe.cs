/*
 * Runs a background named-pipe server that accepts one connection at a time, reads one
 * length-prefixed message from each connection and raises OnReceive with the bytes. Static client
 * methods send one message per connection. The constructor starts Receive or ServiceReceive on a
 * thread-pool thread. Both loops run while IsRun is set, creating a new server instance for each
 * message and closing it after the handlers return. Handlers run on that pool thread, so a slow
 * handler delays the next connection. Dispose clears IsRun and then connects to the pipe, so a
 * loop blocked in WaitForConnection wakes up, finishes that pass and exits.
 */
using System;
using System.IO.Pipes;
using System.Threading;
using System.Collections.Generic;

namespace PipeLibrary
{
    public class SolralixPipe
    {
        
        /// <summary>
        /// Cleared by Dispose and read by the pool thread's loop; volatile makes the change visible
        /// to that thread without a lock.
        /// </summary>
        private  volatile bool IsRun = true;
        public delegate void ByteHandler(byte[] array);
        /// <summary>
        /// Backing delegate for OnReceive. The receive loops read it directly and invoke it with
        /// each message; it is null while no handler is attached.
        /// </summary>
        private ByteHandler OnReceiveEvent;
        public event ByteHandler OnReceive
        {
            add
            {
                ByteHandler temp = OnReceiveEvent;               // Local copy
                ByteHandler comparand;                        // Another local copy
                do
                {
                    comparand = temp;
                    ByteHandler source = (ByteHandler)System.Delegate.Combine(comparand, value);                 // Current add to overall event
                temp = Interlocked.CompareExchange(ref OnReceiveEvent, source, comparand); // Update with thread safety
                }
                while (temp != comparand);                          // Check if the event is the same as the one 
                                                                    // you're trying to change. Loops if it was modified
                                                                    // in some other thread
            }
            remove
            {
                ByteHandler temp = OnReceiveEvent;               // Local copy
                ByteHandler comparand;                        // Another local copy
                do
                {
                    comparand = temp;
                    ByteHandler source = (ByteHandler)System.Delegate.Remove(comparand, value);           // Current remove from overall event
                    temp = Interlocked.CompareExchange(ref OnReceiveEvent, source, comparand); // Update with thread safety
                }
                while (temp != comparand);                          // Check if the event is the same as the one 
                                                                    // you're trying to change. Loops if it was modified
                                                                    // in some other thread
            }
        }

        /// <summary>
        /// IsServiceReceive chooses the loop: false runs Receive with default pipe security, and
        /// true runs ServiceReceive, which grants the Users group read/write access. maxTreadCount
        /// is passed to every server instance as the maximum number of instances allowed for this
        /// pipe name.
        /// </summary>
        public SolralixPipe(string name,bool IsServiceReceive = false, int maxTreadCount = 10)
        {
            Name = name;
            MaxTreadCount = maxTreadCount;
            // Name and MaxTreadCount are set before queuing, because the pool thread reads them as
            // soon as it starts.
            if(!IsServiceReceive ) ThreadPool.QueueUserWorkItem(Receive);
            else ThreadPool.QueueUserWorkItem(ServiceReceive);
        }
        public string Name { get; private set; }
        public int MaxTreadCount { get; private set; }
        /// <summary>
        /// Same as Dispose(), but wakes the pipe with the given name, for when it differs from
        /// Name.
        /// </summary>
        public void Dispose(string name)
        {
            IsRun = false;
            // The connection itself is what wakes the waiting server, and the returned error code
            // is ignored. With Send's zero timeout, the wake-up reaches the loop only if a server
            // instance is waiting at that moment.
            Send(name, null);
        }
        public void Dispose()
        {
            IsRun = false;
            Send(Name,null);
        }

        private void Receive(object data)
        {
            while (IsRun)
            {
                NamedPipeServerStream pipeServer = null;
                try
                {
                    pipeServer = new NamedPipeServerStream(Name, PipeDirection.InOut, MaxTreadCount, PipeTransmissionMode.Byte, PipeOptions.WriteThrough);

                    pipeServer.WaitForConnection();
                    // The parameterless Read is the PipeStream extension. It reads a 4-byte
                    // length, then that many bytes, and closes the server stream itself.
                    byte[] message = pipeServer.Read();

                    if (OnReceiveEvent != null && message != null)
                    {
                        // Handlers run synchronously on the pool thread before the pipe is closed,
                        // so an exception from a handler lands in the catch below.
                        OnReceiveEvent(message);
                    }

                    pipeServer.Close();
                }catch(Exception)
                {
                    // Any failure, including one thrown by a handler, pauses five seconds before
                    // the next server instance is created.
                    Thread.Sleep(5000);
                }
            }
        }

        private void ServiceReceive(object data)
        {
            PipeSecurity pipesecurity = null;
            try
            {
                // Built once before the loop and shared by every server instance that
                // ServiceReceive creates.
                PipeAccessRule rule = new PipeAccessRule("Users", PipeAccessRights.ReadWrite, System.Security.AccessControl.AccessControlType.Allow);
                pipesecurity = new PipeSecurity();
                pipesecurity.AddAccessRule(rule);
            }
            catch (Exception)
            {
                pipesecurity = null; // no "Users" account nor pipe ACLs (Mono): the pipe keeps its default access
            }

            while (IsRun)
            {
                // Errors, including handler exceptions, are swallowed, and the loop creates a new
                // instance at once, without the pause that Receive makes.
                try
                {
                    // Unlike Receive, this overload passes explicit in and out buffer sizes and
                    // the access rules built above.
                    NamedPipeServerStream pipeServer = new NamedPipeServerStream(Name, PipeDirection.InOut, MaxTreadCount, PipeTransmissionMode.Byte, PipeOptions.None, 4028, 4028, pipesecurity);
                    pipeServer.WaitForConnection();
                    
                    byte[] message = pipeServer.Read();

                    if (OnReceiveEvent != null && message != null)
                    {
                        OnReceiveEvent(message);
                    }

                    pipeServer.Close();
                }catch(Exception)
                {
                }
            }
        }

        public static PipeErrCode Send(string name,byte[] buf)
        {
            // Connects on the local machine ("." as the server name) with the anonymous
            // impersonation level. The using block disposes the client even after the explicit
            // Close calls below.
            using (NamedPipeClientStream pipeClient = new NamedPipeClientStream(".", name, PipeDirection.InOut, PipeOptions.None, System.Security.Principal.TokenImpersonationLevel.Anonymous))
            {
                try
                {
                    // A zero timeout makes the attempt fail at once with TimeoutException when no
                    // server instance of this name is waiting, for example while the receiver is
                    // still running handlers for the previous message.
                    pipeClient.Connect(0);
                    if (pipeClient.IsConnected)
                    {
                        pipeClient.Write(buf);
                        pipeClient.Close();
                        return PipeErrCode.Success;
                    }
                    else
                    {
                        pipeClient.Close();
                        return PipeErrCode.NotConnect;
                    }
                }
                catch(UnauthorizedAccessException)
                {
                    pipeClient.Close();
                    return PipeErrCode.UnauthorizedAccessException;
                }
                catch(TimeoutException)
                {
                    pipeClient.Close();
                    return PipeErrCode.TimeoutException;
                }
                catch (Exception)
                {
                    pipeClient.Close();
                    return PipeErrCode.Exception;
                }
            }
        }


        /// <summary>
        /// Same as Send, except that Connect has no timeout.
        /// </summary>
        public static PipeErrCode MediaSend(string name, byte[] buf)
        {
            using (NamedPipeClientStream pipeClient = new NamedPipeClientStream(".", name, PipeDirection.InOut , PipeOptions.None,System.Security.Principal.TokenImpersonationLevel.Anonymous))
            {
                try
                {

                    // Without a timeout, Connect waits until a server instance of this name is
                    // free, so the call blocks instead of returning TimeoutException while the
                    // receiver is busy.
                    pipeClient.Connect();

                    if (pipeClient.IsConnected)
                    {
                        pipeClient.Write(buf);
                        pipeClient.Close();
                        
                        return PipeErrCode.Success;
                    }
                    else
                    {
                        pipeClient.Close();
                        return PipeErrCode.NotConnect;
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    pipeClient.Close();
                    return PipeErrCode.UnauthorizedAccessException;
                }
                catch (TimeoutException)
                {
                    pipeClient.Close();
                    return PipeErrCode.TimeoutException;
                }
                catch (Exception)
                {
                    pipeClient.Close();
                    return PipeErrCode.Exception;
                }
            }
        }
    }
}
