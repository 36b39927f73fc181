/*
 * Wraps one shared OLE DB connection to a Jet database and reads or writes users, Windows logon
 * credentials and server ports. CreateDBWithFullPath must run first to set the connection string.
 * Each public call then opens the connection through ConnectDB, runs one command and closes it
 * through DisconnectDB in a finally block, so a call that opened it always closes it. Results are
 * FAIL when the connection would not open, ERROR when the command threw and SUCCESS otherwise, and
 * exception messages are logged through OutputDebugString. Most queries pick their row by a fixed
 * UID literal rather than an argument.
 */
using System;
using System.Data;
using System.Data.OleDb;

using MSLib.Diagnostics;
using MSLib.Units;
using CommonLib;
using NetworkInfo = ElvoVio.Units.NetworkInfo;
using UNIT_TYPE = ElvoVio.Units.UNIT_TYPE;
using USER_CAP = ElvoVio.Units.USER_CAP;

namespace MSLib.Control.DB
{
    public class OLEDBAdapter
    {
        /// <summary>
        /// The single connection every method shares. It is readonly, so CreateDBWithFullPath
        /// retargets this same object instead of replacing it.
        /// </summary>
        readonly OleDbConnection m_OleDbConnection;

        /// <summary>
        /// Leaves the connection string empty, so until CreateDBWithFullPath runs, Open throws
        /// inside ConnectDB and every query returns FAIL.
        /// </summary>
        public OLEDBAdapter()
        {
            m_OleDbConnection = new OleDbConnection();
        }

        /// <summary>
        /// Points the shared connection at the Jet 4.0 database file at the given path. It never
        /// opens the file, so a missing file is not reported here; the error shows up later, when a
        /// call's ConnectDB gets ERROR and that call returns FAIL.
        /// </summary>
        public RET_TYPE CreateDBWithFullPath(string strDBFullPath)
        {
            // Closes the connection if it is open. ConnectionString can be changed only while the
            // connection is closed.
            m_OleDbConnection.Dispose();

            string strConnectionString = string.Format(
                "Provider=Microsoft.JET.OLEDB.4.0;Jet OLEDB:Database Password=<DB_PASSWORD>;data source={0}", strDBFullPath);
            m_OleDbConnection.ConnectionString = strConnectionString;

            return RET_TYPE.SUCCESS;
        }

        //----------------------------------------------------------------------
        // connection method

        RET_TYPE ConnectDB(OleDbConnection oleDbConnection)
        {
            // Maps any exception from Open, such as an empty connection string or a missing file,
            // to a logged ERROR. A null connection is skipped and still counts as SUCCESS. Callers
            // continue only on SUCCESS, so an ERROR here reaches their callers as FAIL.
            try
            {
                if (oleDbConnection != null)
                    oleDbConnection.Open();
            }
            catch (Exception ex)
            {
                OutputDebugString("ConnectDB", ex.Message);
                return RET_TYPE.ERROR;
            }

            return RET_TYPE.SUCCESS;
        }

        RET_TYPE DisconnectDB(OleDbConnection oleDbConnection)
        {
            // Closes the connection and turns an exception into a logged ERROR. Every caller runs
            // this in a finally block and ignores its result.
            try
            {
                if (oleDbConnection != null)
                    oleDbConnection.Close();
            }
            catch (Exception ex)
            {
                OutputDebugString("DisconnectDB", ex.Message);
                return RET_TYPE.ERROR;
            }

            return RET_TYPE.SUCCESS;
        }

        //----------------------------------------------------------------------
        // SELECT method

        public RET_TYPE SelectWindowsLogonInfo(ref string strUserName, ref string strPassword)
        {
            // Reads the ID and PWD of the WindowsLogon row with StorageUID 9 into the ref
            // arguments. With no match both arguments keep their incoming values and the result is
            // still SUCCESS; with several rows the last one read wins.
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                OleDbCommand cmd = new OleDbCommand();
                try
                {
                    cmd.Connection = m_OleDbConnection;
                    cmd.CommandText = string.Format(
                        "SELECT [ID], [PWD] FROM [WindowsLogon] WHERE [StorageUID] = {0}",
                        9u);

                    OleDbDataReader obReader = cmd.ExecuteReader();
                    while (obReader.Read())
                    {
                        int i = 0;
                        // Columns are read by position, in SELECT order. A NULL makes GetString
                        // throw, which gives ERROR, possibly after strUserName has already been
                        // overwritten.
                        strUserName = obReader.GetString(i++);
                        strPassword = obReader.GetString(i++);
                    }
                    obReader.Close();

                    ret = RET_TYPE.SUCCESS;
                }
                catch (Exception ex)
                {
                    OutputDebugString("SelectWindowsLogonInfo", ex.Message);
                    ret = RET_TYPE.ERROR;
                }
                finally
                {
                    if (cmd != null)
                        cmd.Dispose();

                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        public RET_TYPE SelectDefaultAdminUser(ref User user)
        {
            // Fills the given User from the User row with UID 5. Fields not read here keep their
            // values, and no match leaves the user unchanged with SUCCESS.
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                OleDbCommand cmd = new OleDbCommand();
                try
                {
                    cmd.Connection = m_OleDbConnection;
                    cmd.CommandText = string.Format(
                        "SELECT * FROM [User] WHERE UID = {0}", 5u);

                    OleDbDataReader obReader = cmd.ExecuteReader();
                    while (obReader.Read())
                    {
                        int i = 0;
                        // SELECT * ties these positional reads to the table's column order: UID,
                        // type, password, phone, email, permission. An added or reordered column
                        // shifts every read after it. A NULL text column throws, giving ERROR with
                        // the earlier fields already written.
                        user.m_nUID = (uint)obReader.GetInt32(i++);
                        user.m_nType = (UNIT_TYPE)obReader.GetInt32(i++);
                        user.m_strPassword = obReader.GetString(i++);
                        user.m_strPhone = obReader.GetString(i++);
                        user.m_strEmail = obReader.GetString(i++);
                        user.m_nFuncPermission = (USER_CAP)obReader.GetInt32(i++);
                    }
                    obReader.Close();

                    ret = RET_TYPE.SUCCESS;
                }
                catch (Exception ex)
                {
                    OutputDebugString("SelectDefaultAdminUser", ex.Message);
                    ret = RET_TYPE.ERROR;
                }
                finally
                {
                    if (cmd != null)
                        cmd.Dispose();

                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        public RET_TYPE SelectMasterNetworkInfo(ref NetworkInfo NetInfo)
        {
            // Sets only the master control port of NetInfo from the MasterServer row with UID 8
            // and leaves every other field untouched.
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                OleDbCommand cmd = new OleDbCommand();
                try
                {
                    cmd.Connection = m_OleDbConnection;
                    cmd.CommandText = string.Format(
                        "SELECT [ControlPort] FROM [MasterServer] WHERE UID = {0}",
                        8u);

                    OleDbDataReader obReader = cmd.ExecuteReader();
                    while (obReader.Read())
                    {
                        int i = 0;
                        NetInfo.m_nMasterControlPort = obReader.GetInt32(i++);
                    }

                    obReader.Close();

                    ret = RET_TYPE.SUCCESS;
                }
                catch (Exception ex)
                {
                    OutputDebugString("SelectMasterNetworkInfo", ex.Message);
                    ret = RET_TYPE.ERROR;
                }
                finally
                {
                    if (cmd != null)
                        cmd.Dispose();

                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        public RET_TYPE SelectStorageNetworkInfo(ref NetworkInfo NetInfo)
        {
            // Reads the three storage ports of the StorageServer row with UID 9, the same row that
            // UpdateStorageNetworkInfo writes.
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                OleDbCommand cmd = new OleDbCommand();
                try
                {
                    cmd.Connection = m_OleDbConnection;
                    cmd.CommandText = string.Format(
                        "SELECT [RemotePort], [ControlPort], [MediaPort] FROM [StorageServer] WHERE UID = {0}",
                        9u);

                    OleDbDataReader obReader = cmd.ExecuteReader();
                    while (obReader.Read())
                    {
                        int i = 0;
                        NetInfo.m_nStorageRemotePort = obReader.GetInt32(i++);
                        NetInfo.m_nStorageControlPort = obReader.GetInt32(i++);
                        NetInfo.m_nStorageMediaPort = obReader.GetInt32(i++);
                        // The reserved port is not stored but derived: a remote port of 9000 gives
                        // 9001.
                        NetInfo.m_nReservedPort = NetInfo.m_nStorageRemotePort + 1;
                    }

                    obReader.Close();

                    ret = RET_TYPE.SUCCESS;
                }
                catch (Exception ex)
                {
                    OutputDebugString("SelectStorageNetworkInfo", ex.Message);
                    ret = RET_TYPE.ERROR;
                }
                finally
                {
                    if (cmd != null)
                        cmd.Dispose();

                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        //----------------------------------------------------------------------
        // UPDATE method

        public RET_TYPE UpdateUser(User user)
        {
            // Writes the password, phone, email and permission through the spUpdateUser stored
            // query, keyed by the user's own UID. The row count from ExecuteNonQuery is ignored,
            // so a UID with no row still returns SUCCESS.
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                OleDbCommand cmd = new OleDbCommand();
                try
                {
                    cmd.Connection = m_OleDbConnection;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "spUpdateUser";

                    // OLE DB binds parameters by position, not by name, so they must be added in
                    // the order spUpdateUser declares them.
                    OleDbParameter param;
                    param = new OleDbParameter("@UID", OleDbType.Integer);
                    // The unsigned UID is cast unchecked, so values above int.MaxValue wrap
                    // negative; for example, 4294967295 becomes -1.
                    param.Value = (int)user.m_nUID;
                    cmd.Parameters.Add(param);

                    param = new OleDbParameter("@Password", OleDbType.VarChar, 128);
                    param.Value = user.m_strPassword;
                    cmd.Parameters.Add(param);

                    param = new OleDbParameter("@Phone", OleDbType.VarChar, 32);
                    param.Value = user.m_strPhone;
                    cmd.Parameters.Add(param);

                    param = new OleDbParameter("@Email", OleDbType.VarChar, 64);
                    param.Value = user.m_strEmail;
                    cmd.Parameters.Add(param);

                    param = new OleDbParameter("@FuncPermission", OleDbType.BigInt);
                    param.Value = user.m_nFuncPermission;
                    cmd.Parameters.Add(param);

                    cmd.ExecuteNonQuery();

                    ret = RET_TYPE.SUCCESS;
                }
                catch (Exception ex)
                {
                    OutputDebugString("UpdateUser", ex.Message);
                    ret = RET_TYPE.ERROR;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        public RET_TYPE UpdateWindowsLogonInfo(string strUserName, string strPassword)
        {
            // The password is masked before logging, so only the user name reaches the debug
            // output.
            string strMsg = string.Format("UpdateWindowsLogonInfo ID[{0}] PWD[{1}]", strUserName, "****");
            SOLRALIXDebug.WriteLine(strMsg);

            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                SOLRALIXDebug.WriteLine("UpdateWindowsLogonInfo after ConnectDB");

                OleDbCommand cmd = new OleDbCommand();
                try
                {
                    cmd.Connection = m_OleDbConnection;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "spUpdateWindowsLogonToWL";

                    OleDbParameter param;
                    // StorageUID 9 matches the row SelectWindowsLogonInfo reads. It is added first
                    // because parameters bind by position.
                    param = new OleDbParameter("@StorageUID", OleDbType.Integer);
                    param.Value = 9;
                    cmd.Parameters.Add(param);

                    // ID and PWD are declared with a size of 32, and ADO.NET truncates longer
                    // input strings to the declared size.
                    param = new OleDbParameter("@ID", OleDbType.VarChar, 32);
                    param.Value = strUserName;
                    cmd.Parameters.Add(param);

                    param = new OleDbParameter("@PWD", OleDbType.VarChar, 32);
                    param.Value = strPassword;
                    cmd.Parameters.Add(param);

                    cmd.ExecuteNonQuery();

                    SOLRALIXDebug.WriteLine("UpdateWindowsLogonInfo after ExecuteNonQuery");

                    ret = RET_TYPE.SUCCESS;
                }
                catch (Exception ex)
                {
                    OutputDebugString("UpdateWindowsLogonInfo", ex.Message);
                    ret = RET_TYPE.ERROR;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }

            // Logs the outcome on every path, including FAIL when the connection never opened.
            SOLRALIXDebug.WriteLine(string.Format("UpdateWindowsLogonInfo return [{0}]", ret));
            return ret;
        }

        public RET_TYPE UpdateStorageNetworkInfo(NetworkInfo NetInfo)
        {
            // Formats the three port integers straight into the SQL for the StorageServer row with
            // UID 9. The reserved port is not written; SelectStorageNetworkInfo recomputes it from
            // the remote port.
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                OleDbCommand cmd = new OleDbCommand();
                try
                {
                    cmd.Connection = m_OleDbConnection;
                    string strSQL = string.Format(
                        "UPDATE [StorageServer] SET " +
                        "[RemotePort] = {0}, [ControlPort] = {1}, [MediaPort] = {2} " +
                        "WHERE [UID] = {3}",
                        NetInfo.m_nStorageRemotePort,
                        NetInfo.m_nStorageControlPort,
                        NetInfo.m_nStorageMediaPort,
                        9u);

                    cmd.CommandText = strSQL;
                    cmd.ExecuteNonQuery();

                    ret = RET_TYPE.SUCCESS;
                }
                catch (Exception ex)
                {
                    OutputDebugString("UpdateStorageNetworkInfo", ex.Message);
                    ret = RET_TYPE.ERROR;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        //----------------------------------------------------------------------
        // output debug string method
        protected void OutputDebugString(string strMethod, string strMsg)
        {
            // Produces a line such as "### DllADOMan::SystemControl::ConnectDB [message] ###".
            // Being protected, it lets subclasses log in the same format.
            string str = string.Format("### DllADOMan::SystemControl::{0} [{1}] ###\n", strMethod, strMsg);
            SOLRALIXDebug.WriteLine(str);
        }
    }
}
