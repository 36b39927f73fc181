/*
 * Starts, watches and stops a local redis-server child process. StartRedisServer first writes the
 * configuration file through BuildConfigurationFile, then launches the executable with that file
 * as its argument, keeps the Process in redisProcess and reads its output asynchronously. If the
 * child exits while the Exited handler is attached, the ErrorCallback given to the constructor
 * receives an UNEXPECTLY_TERMINATION error carrying the exit code. StopRedisServer detaches that
 * handler before ending the child, so a deliberate stop is not reported. It then also ends any
 * other process named redis-server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Security.AccessControl;

using HAUtility;
using HAUtility.DataDefinition;
using HAUtility.Encryption;

using log4net;
using System.Reflection;

namespace HAServerService.Handler
{
    class RedisProcessHandler
    {
 	    /// <summary>
 	    /// Receives the unexpected-exit reports raised from redisProcess_Exited.
 	    /// </summary>
 	    private ErrorCallback OnErrorStatus;
	    private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Holds the child started by StartRedisServer. It is null before a start and after
        /// StopRedisServer has closed the child.
        /// </summary>
        private Process redisProcess;

        public RedisProcessHandler(ErrorCallback onErrorStatus)
        {
            OnErrorStatus = onErrorStatus;
        }

        /// <summary>
        /// When any process named redis-server already runs, whether or not this handler started
        /// it, the method only logs. The port reaches Redis only through the configuration file.
        /// </summary>
        public void StartRedisServer(int port)
        {
            // Redis 프로세스가 실행중인지 확인
            Process[] processList = System.Diagnostics.Process.GetProcessesByName("redis-server");

            if (processList.GetLength(0) == 0)
            {
                log.Debug(String.Format("StartRedisServer port:{0}", port));
                // Configuration 초기화
                BuildConfigurationFile(port);

                // Redis Process 정보 생성
                ProcessStartInfo startInfo = new ProcessStartInfo();

                startInfo.FileName = HAEnvironment.SERVER_REDIS_EXECUTION_PATH;
                // The path is quoted so spaces survive, and backslashes are doubled because
                // redis-server reads the argument as an escaped string.
                // Off Windows the file stands under '/' (MONO_IOMAP=all) or under its literal name.
                string confPath = HAEnvironment.SERVER_REDIS_CONFIGURATION_PATH.Replace(@"\", Path.DirectorySeparatorChar == '\\' ? @"\\" : "/");
                if (Path.DirectorySeparatorChar != '\\' && !File.Exists(confPath)) confPath = HAEnvironment.SERVER_REDIS_CONFIGURATION_PATH;
                startInfo.Arguments = "\"" + confPath + "\"";
                // Output is redirected and drained asynchronously after start so the child never
                // blocks on a full pipe buffer.
                startInfo.RedirectStandardOutput = true;
                startInfo.RedirectStandardError = true;
                // UseShellExecute must be false, or Process.Start rejects the output and error
                // redirection set above.
                startInfo.UseShellExecute = false;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.CreateNoWindow = true;

                log.Debug(String.Format("SERVER_REDIS_EXECUTION_PATH : {0}", HAEnvironment.SERVER_REDIS_EXECUTION_PATH));
                log.Debug(String.Format("SERVER_REDIS_CONFIGURATION_PATH : {0}", HAEnvironment.SERVER_REDIS_CONFIGURATION_PATH));

                // Redis 프로세스를 생성
                this.redisProcess = new Process();

                this.redisProcess.StartInfo = startInfo;
                // EnableRaisingEvents is required for Exited to fire. The handler is attached
                // before Start, so even an immediate exit is reported.
                this.redisProcess.EnableRaisingEvents = true;
                this.redisProcess.Exited += new EventHandler(this.redisProcess_Exited);
                // Redis 프로세스를 실행
                try
                {
                    if (this.redisProcess.Start())
                    {
                        log.Debug("[RedisProcessHandler] Redis Start() - OK");
                        // No OutputDataReceived or ErrorDataReceived handler is attached, so the
                        // lines are read and discarded.
                        this.redisProcess.BeginOutputReadLine();
                        this.redisProcess.BeginErrorReadLine();
                    }
                    else
                    {
                        log.Error("[RedisProcessHandler] Redis Start() - Fail");
                    }

                }catch (Exception e)
                {
                    log.Error(String.Format("[RedisProcessHandler] StartRedisServer() : redis starting Exception - {0}", e.Message));
                    // StopRedisServer cleans up after a failed start, and any error it meets is
                    // caught and logged inside it.
                    StopRedisServer();
                }
            }
            else //Already Redis-Server Started
            {
                log.Error("[RedisProcessHandler] Redis Start : Already Redis-Server Started");
            }
        }

        /// <summary>
        /// The redis-server this handler started while it runs, else those found by name (under
        /// Mono on Debian the process is named after the binary redis-check-rdb, so by name finds
        /// none).
        /// </summary>
        public Process[] GetRunningRedisServer()
        {
            if (this.redisProcess != null && !this.redisProcess.HasExited)
                return new Process[] { this.redisProcess };
            return Process.GetProcessesByName("redis-server");
        }

        /// <summary>
        /// Reports the child's exit code through the constructor's ErrorCallback. StopRedisServer
        /// unsubscribes first, so only exits it did not cause arrive here.
        /// </summary>
        private void redisProcess_Exited(object sender, EventArgs e)
        {
            log.Error(String.Format("[RedisProcessHandler] redisProcess_Exited : Unexpectly Terminated, ExitCode : {0}",this.redisProcess.ExitCode));
            OnErrorStatus(new ErrorInfo(ERROR_CODE.UNEXPECTLY_TERMINATION, ErrorMessageType.STRING, redisProcess.ExitCode.ToString()));
        }

        public void StopRedisServer()
        {
            try
            {
                if (this.redisProcess != null)
                {
                    // Removing a new EventHandler detaches the one added in StartRedisServer,
                    // because delegates compare equal by target and method.
                    this.redisProcess.Exited -= new EventHandler(this.redisProcess_Exited);
                    log.Debug("[RedisProcessHandler] StopRedisServer : Redis-Process Wait for Exit..");
                    //Graceful Process-End
                    if (!this.redisProcess.WaitForExit(1000))//wait until 1sec
                    {
                        log.Debug("[RedisProcessHandler] StopRedisServer : Redis-Process Wait Failed, Killing..");
                        //Forced Process-Kill
                        this.redisProcess.Kill();
                        log.Debug("[RedisProcessHandler] StopRedisServer : Redis-Process Killed");
                    }

                    log.Debug("[RedisProcessHandler] StopRedisServer : Redis-Process Exited");
                    //Redis Shutdown 이후 Stop 신호 무시
                    if (this.redisProcess != null)
                    {
                        log.Debug("[RedisProcessHandler] StopRedisServer : Remove ExitEvent Handler");
                        this.redisProcess.Exited -= new EventHandler(this.redisProcess_Exited);
                        log.Debug("[RedisProcessHandler] StopRedisServer : Close Process");
                        // Close frees the handle and Dispose releases the component. Setting the
                        // field to null sends a later StopRedisServer to the already-stopped
                        // branch and makes GetRunningRedisServer fall back to a lookup by name.
                        this.redisProcess.Close();
                        log.Debug("[RedisProcessHandler] StopRedisServer : Dispose Process");
                        this.redisProcess.Dispose();
                        this.redisProcess = null;
                    }
                }
                else
                {
                    log.Debug("[RedisProcessHandler] StopRedisServer : Already redisProcess Stopped");
                }
            }
            catch (Exception e)
            {
                log.Error(String.Format("[RedisProcessHandler] StopRedisServer : Exception - {0}", e.Message));
            }

            //Redis 두개 올라오는 현상
            try
            {
                // Redis 프로세스가 실행중인지 확인
                Process[] processList = System.Diagnostics.Process.GetProcessesByName("redis-server");
                // Every process still named redis-server counts as a duplicate, including one this
                // handler never started. Each is waited on for up to one second and then killed.
                if (processList.Length > 0)
                {
                    log.Debug(String.Format("[RedisProcessHandler] StopRedisServer : Duplicately Executed Redis-Process Count - {0}", processList.Length));
                    foreach (Process p in processList)
                    {
                        // Processes that have already exited are skipped and are not closed here.
                        if (!p.HasExited)
                        {
                            log.Debug("[RedisProcessHandler] StopRedisServer : Duplicately Executed Redis-Process WaitForExit..");
                            //Graceful Process-End
                            if (!p.WaitForExit(1000))//wait until 1sec
                            {
                                log.Debug("[RedisProcessHandler] StopRedisServer : Duplicately Executed Redis-Process Killing..");
                                //Forced Process-Kill
                                p.Kill();
                                log.Debug("[RedisProcessHandler] StopRedisServer : Duplicately Executed Redis-Process Killed");
                            }

                            log.Debug("[RedisProcessHandler] StopRedisServer : Duplicately Executed Redis-Process Exited");
                            p.Close();
                            p.Dispose();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(String.Format("[RedisProcessHandler] StopRedisServer(Duplicated Redis Process Kill) : Exception - {0}", e.Message));
            }
        }

        /// <summary>
        /// Writes a four-line configuration that replaces any earlier file. For port 6379 the first
        /// line is "port 6379", and the last line has no trailing newline.
        /// </summary>
        private void BuildConfigurationFile(int port)
        {
            string logpath      = HAEnvironment.SERVER_REDIS_LOG_PATH.Replace(@"\", @"\\");
            string localpath    = HAEnvironment.SERVER_REDIS_CONFIGURATION_PATH;
            // A password that does not decrypt (null) gets no requirepass line (redis-server
            // refuses "requirepass" without a value) but "protected-mode no": with neither a
            // password nor a bind Redis serves loopback only, not the HA clients.
            string password     = AES256Cipher.Decrypt(HAEnvironment.REDIS_PASSWORD, HAEnvironment.AES256_CIPHER_KEY);

            // "logfile stdout" sends the Redis log into the redirected output stream that
            // StartRedisServer reads.
            File.WriteAllText(localpath, "port " + port + Environment.NewLine
            + "loglevel warning " + Environment.NewLine
            + "logfile stdout" + Environment.NewLine
            + (password == null ? "protected-mode no" : "requirepass " + password));

            log.Debug(String.Format("{0} : port {1} loglevel debug logfile \"{2}\"", HAEnvironment.SERVER_REDIS_CONFIGURATION_PATH, port, logpath));
        }
    }
}
