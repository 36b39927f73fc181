/*
 * Logs in to a server by sending a password over TCP and records a successful logon as a status
 * file on disk. Login runs from the button or the Enter key. It deletes any existing status file,
 * connects to the configured endpoint, sends the password as ASCII and reads one reply. A reply of
 * "OK" or "Unauthorized" sets the static license flag, creates the status file and closes the
 * form; any other reply leaves the form open. The static CheckLogon, Logout and
 * IsLicenseAuthorized methods let other code read or clear this state without a form instance.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Text;
using HAUtility;
using HAUtility.LangLib;
using log4net;
using System.Reflection;

namespace HAClientUi 
{
    public partial class HALogin : Form
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Milliseconds; Login applies it to the socket's ReceiveTimeout and SendTimeout.
        /// </summary>
        private static readonly int timeout = 5000;

        /// <summary>
        /// Static, so it is shared by every HALogin and lasts for the process. Only an "OK" reply
        /// sets it to true, and an "Unauthorized" reply sets it back to false.
        /// </summary>
        static private bool isLicenseAuthorized = false;

        /// <summary>
        /// Snapshot of the text box taken when Login starts; this is what gets encoded and sent.
        /// </summary>
        private string haClientLoginPassword;

        private string serverIP;
        private int    serverPort;

        /// <summary>
        /// Created fresh for each Login attempt and disposed before Login returns, so it is null
        /// between attempts.
        /// </summary>
        private Socket   loginClientSocket;
        private IPEndPoint ipep;

        /// <summary>
        /// LoadLanguage must run after InitializeComponent because it overwrites the designer's
        /// texts. Prefilling the password lets Login be called without the user typing anything.
        /// </summary>
        public HALogin(string serverIP, int serverPort, string serverPassword)
        {
            InitializeComponent();
            LoadLanguage();

            this.serverIP   = serverIP;
            this.serverPort = serverPort;

            textBoxLoginPassword.Text = serverPassword;

            log.Debug(string.Format("[HALogin] HALogin : Server Info, IP ( {0}) / PORT ( {1} )",serverIP, serverPort));
        }

        public static bool IsLicenseAuthorized()
        {
            return isLicenseAuthorized;
        }
        /// <summary>
        /// Only tests whether the status file exists. An "Unauthorized" reply also creates that
        /// file, so this can be true while IsLicenseAuthorized is false.
        /// </summary>
        public static bool CheckLogon()
        {
            if (File.Exists(HAEnvironment.LOGIN_STATUS_FILE_PATH))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Translation index 29 supplies both the window title and the button caption, and index 0
        /// supplies the password label.
        /// </summary>
        private void LoadLanguage()
        {
            this.Text                 = string.Format("{0}", HAUtility.LangLib.LangManager.TransLanguage(29));
            this.labelLoginPassword.Text = string.Format("{0}", HAUtility.LangLib.LangManager.TransLanguage(0));
            this.buttonLogin.Text     = string.Format("{0}", HAUtility.LangLib.LangManager.TransLanguage(29));
        }

        /// <summary>
        /// Returns true only when the file existed and was deleted. Returns false when it was
        /// absent or deletion threw; the exception is logged.
        /// </summary>
        public static bool Logout()
        {
            try
            {
                if(File.Exists(HAEnvironment.LOGIN_STATUS_FILE_PATH))
                {
                    File.Delete(HAEnvironment.LOGIN_STATUS_FILE_PATH);

                    return true;
                }
                else
                {

                    return false;
                }
            }
            catch(Exception e)
            {
                log.Error(string.Format("[HALogin] Logout : Exception - {0}", e.Message));
                
                return false;
            }
        }

        /// <summary>
        /// Returns true whether the file was created now or already existed, and false only if an
        /// exception was thrown. Disposing the stream that File.Create returns releases the file
        /// handle.
        /// </summary>
        static private bool Logon()                
        {
            try
            {
                if(!File.Exists(HAEnvironment.LOGIN_STATUS_FILE_PATH))
                {
                    File.Create(HAEnvironment.LOGIN_STATUS_FILE_PATH).Dispose();
                    return true;
                }
                else
                {
                    return true;
                }
            }
            catch(Exception e)
            {
                log.Error(string.Format("[HALogin] logon : exception - {0}", e.Message));

                return false;
            }
        }

        private void buttonLogin_Click(object sender, EventArgs e)
        {
            Login();
        }

        private void textBoxLoginPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter starts a login; other keys reach the text box unchanged.
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    Login();
                    break;
            }
        }

        public void Login()
        {
            Cursor = Cursors.WaitCursor;

            // Clearing the status file first means CheckLogon stays false unless this attempt gets
            // an accepted reply.
            Logout();

            // With an empty password nothing is sent, and only the cursor is restored below.
            if ((textBoxLoginPassword.Text != null) && (textBoxLoginPassword.Text != ""))
            {            
                if(loginClientSocket != null)
                {                    
                    loginClientSocket.Dispose();
                    loginClientSocket = null;
                }

                haClientLoginPassword = textBoxLoginPassword.Text;

                labelLoginStatus.Text = "Login...";
                // Errors here are only logged. The connect step and the Connected check below
                // decide whether the attempt goes on.
                try
                {                                             
                    loginClientSocket = new Socket(AddressFamily.InterNetwork,
                                                    SocketType.Stream, ProtocolType.Tcp);

                    ipep = new IPEndPoint(IPAddress.Parse(serverIP), serverPort);

                    loginClientSocket.ReceiveTimeout = timeout;
                    loginClientSocket.SendTimeout    = timeout;
                }
                catch (Exception ex)
                {
                    log.Error(string.Format("[HALogin] buttonLogin_Click : Socket Exception - {0}", ex.Message));
                }

                try
                {
                    labelLoginStatus.Text = "Connecting..";

                    if (!loginClientSocket.Connected)
                    {
                        loginClientSocket.Connect(ipep);
                    }
                }
                catch (Exception ex)
                {
                    labelLoginStatus.Text = "Connecting Error - " + ex.Message;
                }

                // The null check covers a socket that could not be created in the first try block.
                if (loginClientSocket != null && loginClientSocket.Connected)
                {
                    labelLoginStatus.Text = "Connected";                    

                    // Encoding.ASCII replaces any non-ASCII character with '?', so the server sees
                    // only 7-bit text.
                    byte[] sendData = Encoding.ASCII.GetBytes(haClientLoginPassword);                    
                    
                    int sendResult = 0;


                    try
                    {
                        // send login
                        sendResult = loginClientSocket.Send(sendData, sendData.Length, SocketFlags.None);                       

                        // A partial send only skips this status update. The receive step below
                        // still runs because it only needs sendResult > 0.
                        if (sendResult == sendData.Length)
                        {
                            labelLoginStatus.Text = "Send Success";
                            log.Debug(string.Format("[HALogin] buttonLogin_Click : Send success, length - {0}", sendData.Length));
                        }
                    }
                    catch (Exception ex)
                    {
                        labelLoginStatus.Text = "Send Error - " + ex.Message;
                        log.Error(string.Format("[HALogin] buttonLogin_Click : Send Exception - {0}", ex.Message));
                    }

                    if (sendResult > 0)
                    {
                        byte[] receiveData = new byte[1024];
                        char[] receiveMessage = null;
                        try
                        {
                            // sendResult is reused to hold the received byte count. Only this
                            // single Receive call is made, so the whole reply must arrive in one
                            // read of at most 1024 bytes.
                            sendResult = loginClientSocket.Receive(receiveData);

                            if (sendResult > 0)
                            {
                                labelLoginStatus.Text = "Receive Success";

                                receiveMessage = new char[sendResult];
                                // The whole buffer is decoded, then only the first count
                                // characters are copied; ASCII gives one char per byte. Example:
                                // the server sends "OK", so count is 2 and msgResponse is "OK".
                                Encoding.ASCII.GetString(receiveData).CopyTo(0, receiveMessage, 0, sendResult);

                                string msgResponse = new string(receiveMessage);
                                
                                // The comparison is exact and case-sensitive with no trimming, so
                                // a reply such as "OK\r\n" goes to the default branch.
                                switch(msgResponse)
                                {
                                    case "OK":
                                        isLicenseAuthorized = true;
                                        labelLoginStatus.Text = "login success";
                                        // The return value of Logon is ignored; the form closes
                                        // even if the status file could not be created.
                                        Logon();

                                        string currentLanguage = LangManager.GetCurrnetLanguage().ToLower();                                       
                                        log.Debug(string.Format("[HALogin] buttonLogin_Click : login success"));

                                        if (loginClientSocket != null)
                                        {
                                            loginClientSocket.Dispose();
                                            loginClientSocket = null;
                                        }

                                        Close();                                        
                                        break;
                                    
                                    case "Unauthorized":
                                        isLicenseAuthorized = false;
                                        labelLoginStatus.Text = "UNAUTHORIZED";
                                        // The status file is written here too, so an unlicensed
                                        // client still counts as logged on.
                                        Logon();
                                        
                                        Close();
                                        break;

                                    default:
                                        // The form stays open so the user can retry. The socket is
                                        // disposed at the end of Login.
                                        labelLoginStatus.Text = "login fail";
                                        log.Debug(string.Format("[HALogin] buttonLogin_Click : login fail"));
                                        break;
                                }
                            }
                            else
                            {
                                log.Debug(string.Format("[HALogin] buttonLogin_Click : Received No data, Result - {0}", sendResult));
                            }

                            
                        }
                        catch(Exception ex)
                        {
                            // Also reached when no reply arrives within the receive timeout.
                            MessageBox.Show("Error - " + ex.Message);
                            log.Error(string.Format("[HALogin] buttonLogin_Click : Receive Exception - {0}", ex.Message));
                        }
                    }
                    else
                    {
                        log.Debug(string.Format("[HALogin] buttonLogin_Click : Close Socket, Send Result - {0}", sendResult));
                    }
                }
            }

            // Final cleanup for every path. After an "OK" reply the socket is already null here.
            if(loginClientSocket != null)
            {
                loginClientSocket.Dispose();
                loginClientSocket = null;
            }

            Cursor = Cursors.Default;
        }
    }
}
