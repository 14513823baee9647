/*
 * Wraps all database access for the program. Each instance asks a remote service for the
 * connection string when it is constructed and keeps one SqlConnection. Every public data method
 * follows the same path: Openconnect, run a stored procedure, then CloseConnect in a finally
 * block, so the connection is not left open between calls. Database failures reach callers not as
 * exceptions but as "error", null, an empty DataSet or zero, depending on the method. Static
 * fields hold customer values shared by all instances, and two host helpers supply the IP and MAC
 * values sent with several procedures.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Net.NetworkInformation;

namespace HelpMate
{
    class dataClass
    {
        SqlConnection connect;
        SqlCommand cmd;
        SqlDataAdapter adp;
        /// <summary>
        /// These fields are static, so a value set once is seen by every dataClass instance and
        /// every form. getSWUpdateMsg and getMsg read RecId and MacAddress from here.
        /// </summary>
        public static string CustomerId;
        public static string customerName;
        public static string activationKey;
        public static string RecId;
        public static string MacAddress;
     
        HelpMate.WSHelpMate.Service1Client serv = new WSHelpMate.Service1Client();
        string aa = "frmupdatecheck.xaml";

        public dataClass()
        {
            // Each new dataClass makes this service call, so constructing one on a form also
            // contacts the service. The client is closed right after, and only the returned
            // connection string is kept.
            string ConStr = serv.getdatanew();
            serv.Close();
            connect = new SqlConnection(ConStr);

        }

        public string Openconnect()
        {

            string csn = "";
            // Only a Closed connection is opened; any other state returns "" as success without
            // opening. Any exception from Open becomes "Connection Error", which is the text
            // frmCalltoConnect shows to the user.
            if (connect.State == ConnectionState.Closed)
            {
                try
                {
                    connect.Open();
                }
                catch
                {

                    csn = "Connection Error";
                }
            }
            return csn;
          

        }

        public void CloseConnect()
        {
            // Only an Open connection is closed, and any error while closing is ignored, so every
            // finally block can call this without further checks.
            if (connect.State == ConnectionState.Open)
            {
                try
                {
                    connect.Close();
                }
                catch
                {

                }
            }
        }

        //get Mac address
        public string GetMACAddress()
        {

            string macAddresses = "";

            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {

                // Takes only the first interface that is up and breaks at once, so the += appends
                // a single address. PhysicalAddress.ToString gives the hex digits without
                // separators, and when no interface is up the result is "".
                if (nic.OperationalStatus == OperationalStatus.Up)
                {
                    macAddresses += nic.GetPhysicalAddress().ToString();
                    break;
                }
            }
            return macAddresses;
        }

        //get IP address
        public string GetIPaddress()
        {
            string strHostName = Dns.GetHostName();

            IPHostEntry ip = Dns.GetHostEntry(strHostName);
            IPAddress[] ipAddress = ip.AddressList;

            // Returns the last entry of the host's address list, whatever its address family. An
            // empty list would throw IndexOutOfRangeException to the caller, because this method
            // has no try block.
            return ipAddress[ipAddress.Length - 1].ToString();
        }

        //save call request
        public string InsertCallRequest(string[] parameterValue)
        {
            try
            {
                // Returns "" only after the procedure has run. A failed open or any exception
                // gives "error", and in both cases the finally block closes the connection.
                string csn = Openconnect();
                if (csn == "")
                {
                    // 0 IpAdd, 1 macadd, 2 UserName, 3 Issue
                    cmd = new SqlCommand();
                    cmd.CommandText = "InsCallRequest";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Connection = connect;
                    // Slots 0 to 8 of the array map in order to these nine parameters; an array
                    // shorter than nine throws, and the caller gets "error".
                    cmd.Parameters.AddWithValue("@IPaddress", parameterValue[0]);
                    cmd.Parameters.AddWithValue("@MacAddress", parameterValue[1]);
                    cmd.Parameters.AddWithValue("@UserName", parameterValue[2]);
                    cmd.Parameters.AddWithValue("@Issue", parameterValue[3]);
                    cmd.Parameters.AddWithValue("@Name", parameterValue[4]);
                    cmd.Parameters.AddWithValue("@EmailId", parameterValue[5]);
                    cmd.Parameters.AddWithValue("@MobNo", parameterValue[6]);
                    cmd.Parameters.AddWithValue("@Address", parameterValue[7]);
                    cmd.Parameters.AddWithValue("@IssueDetail", parameterValue[8]);
                    cmd.ExecuteNonQuery();

                    return "";
                }
                return "error";
            }
            catch 
            {
                return "error"; 
            }
            finally
            {
                CloseConnect();
            }
        }

        //save System IP and Mac address
        public string InsertIPandMAC(string[] parameterValue)
        {
            try
            {
                string csn = Openconnect();
                if (csn == "")
                {
                    // 0 IpAdd, 1 macadd
                    cmd = new SqlCommand();
                    cmd.CommandText = "InsSystemInformation";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Connection = connect;
                    // Only the first two slots are read: the IP address, then the MAC address.
                    cmd.Parameters.AddWithValue("@IPaddress", parameterValue[0]);
                    cmd.Parameters.AddWithValue("@Macaddress", parameterValue[1]);
                    cmd.ExecuteNonQuery();

                    return "";
                }
                return "error";
            }
            catch 
            {
                return "error"; 
            }
            finally
            {
                CloseConnect();
            }
        }

        //get issue
        public DataSet getIssue()
        {
            try
            {
                string csn = Openconnect();
                // Returns the filled DataSet, or null when the connection cannot be opened or the
                // procedure fails, so callers must check for null before reading Tables[0].
                if (csn == "")
                {
                    cmd = new SqlCommand();
                    cmd.CommandText = "getIssue";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Connection = connect;
                    DataSet ds = new DataSet();
                    SqlDataAdapter adp = new SqlDataAdapter();
                    adp.SelectCommand = cmd;
                    adp.Fill(ds);
                    return ds;
                }
                return null;

            }
            catch 
            {

                return null; 
            }
            finally
            {
                CloseConnect();
            }
        }

        //Check User Activation Check
        public DataSet checkUserActivation(string RecId, string ActivationKey, ref string strMsg)
        {
            // Created before the try, so every exit path returns a DataSet and never null.
            DataSet dtTable = new DataSet();
            try
            {
                string csn = Openconnect();
                if (csn == "")
                {
                    cmd = new SqlCommand();
                    cmd.CommandText = "CheckActivationOnLoad";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Connection = connect;
                    cmd.Parameters.AddWithValue("@IPAddress", GetIPaddress());
                    cmd.Parameters.AddWithValue("@MacAddress", GetMACAddress());
                    cmd.Parameters.AddWithValue("@CustID", RecId);
                    cmd.Parameters.AddWithValue("@ActivationKey", ActivationKey);
                    // The procedure writes its message into this output parameter, and the value
                    // can only be read after the procedure has run, hence the read after Fill.
                    SqlParameter parmOut = cmd.Parameters.Add("@ResultMsg", SqlDbType.NVarChar, 500);
                    parmOut.Direction = ParameterDirection.Output;

                    // The procedure runs only when both RecId and ActivationKey are empty strings.
                    // For any other input, the empty DataSet falls through to the final return and
                    // strMsg keeps its incoming value.
                    if (RecId == "" && ActivationKey == "")
                    {
                        SqlDataAdapter adp = new SqlDataAdapter();
                        adp.SelectCommand = cmd;
                        adp.Fill(dtTable);
                        strMsg = Convert.ToString(parmOut.Value);
                        return dtTable;
                    }
                }
                else
                {
                    return dtTable;
                }
            }
            catch {
                return dtTable; 
            }
            finally
            {
                CloseConnect();
            }
            return dtTable;
        }

        //Update for Custoer Activation
        public long updateUserActivation(string RecId, string ActivationKey, ref string strMsg)
        {
            int ret = 0;
            try
            {
                string csn = Openconnect();
                if (csn == "")
                {
                    cmd = new SqlCommand();
                    cmd.CommandText = "CheckActivationOnLoad";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Connection = connect;
                    cmd.Parameters.AddWithValue("@IPAddress", GetIPaddress());
                    cmd.Parameters.AddWithValue("@MacAddress", GetMACAddress());
                    cmd.Parameters.AddWithValue("@CustID", RecId);
                    cmd.Parameters.AddWithValue("@ActivationKey", ActivationKey);
                    SqlParameter parmOut = cmd.Parameters.Add("@ResultMsg", SqlDbType.NVarChar, 500);
                    parmOut.Direction = ParameterDirection.Output;

                    // ExecuteNonQuery returns the affected row count, or -1 when the procedure
                    // reports none. That count comes back through the long result on every path,
                    // and 0 comes back when the open fails or an exception occurs; both branches
                    // after the ret > 1 test return the same ret.
                    ret = cmd.ExecuteNonQuery();
                    // The message is read whatever the row count, so callers can show it even when
                    // no rows changed.
                    strMsg = Convert.ToString(cmd.Parameters["@ResultMsg"].Value);
                    if (ret > 1)
                    {
                        return ret;
                    }
                }
                else
                {
                    return ret;
                }
            }
            catch
            {
                return ret;
            }
            finally
            {
                CloseConnect();
            }
            return ret;
        }

        public DataSet getUserInfo(string[] parameterValue)
        {
            try
            {
                string csn = Openconnect();
                if (csn == "")
                {
                    cmd = new SqlCommand();
                    cmd.CommandText = "getProfileOfCustomer"; 
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Connection = connect;

                    // The array holds the MAC at slot 0 and the user record id at slot 1, the
                    // reverse of the order in which these lines add them.
                    cmd.Parameters.AddWithValue("@UserRecId", parameterValue[1]);
                    cmd.Parameters.AddWithValue("@Macaddress", parameterValue[0]);


                    DataSet ds = new DataSet();
                    SqlDataAdapter adp = new SqlDataAdapter();
                    adp.SelectCommand = cmd;
                    adp.Fill(ds);
                    return ds;
                }
                return null;

            }

            catch 
            {

                return null; 
            }
            finally
            {
                CloseConnect();
            }
        }

        //Subscription Plan
        public DataSet getUserSubscribePlan(string customerId)
        {
            try
            {
                string csn = Openconnect();
                if (csn == "")
                {
                    cmd = new SqlCommand();
                    cmd.CommandText = "getSubscribePlan";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Connection = connect;

                    // As in getIssue, a failed open or any error returns null.
                    cmd.Parameters.AddWithValue("@CustomerRecId", customerId);
                  
                    DataSet ds = new DataSet();
                    SqlDataAdapter adp = new SqlDataAdapter();
                    adp.SelectCommand = cmd;
                    adp.Fill(ds);
                    return ds;
                }
                return null;

            }
            catch {
                return null; 
            }
            finally
            {
                CloseConnect();
            }
        }

        //Get Message
        public DataSet getSWUpdateMsg()
        {
            try
            {
                string csn = Openconnect();
                if (csn == "")
                {
                    cmd = new SqlCommand();
                    cmd.CommandText = "getLiveMessage";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Connection = connect;
                    // Both values come from the static fields, so they must be set beforehand for
                    // the procedure to receive them.
                    cmd.Parameters.AddWithValue("@CustRecId", dataClass.RecId);
                    cmd.Parameters.AddWithValue("@Macaddress", dataClass.MacAddress);
                    DataSet ds = new DataSet();
                    SqlDataAdapter adp = new SqlDataAdapter();
                    adp.SelectCommand = cmd;
                    adp.Fill(ds);
                    return ds;
                }
                return null;

            }
            catch 
            {
                return null;
            }
            finally
            {
                CloseConnect();
            }
        }

        public DataSet getMsg()
        {
            // Unlike getSWUpdateMsg, failures here return this empty DataSet rather than null.
            DataSet ds = new DataSet();
            try
            {
                string csn = Openconnect();
                if (csn == "")
                {
                    cmd = new SqlCommand("getLiveMessage", connect);
                    cmd.CommandType = CommandType.StoredProcedure;
                    // Convert.ToInt32 turns a null RecId into 0 and throws on non-numeric text;
                    // the exception is caught and the empty DataSet is returned. The MAC is read
                    // fresh from the host instead of from the static field.
                    cmd.Parameters.AddWithValue("@CustRecId", Convert.ToInt32(dataClass.RecId));
                    cmd.Parameters.AddWithValue("@Macaddress",GetMACAddress());
                    SqlDataAdapter adp = new SqlDataAdapter();
                    adp.SelectCommand = cmd;
                    adp.Fill(ds);
                    return ds;
                }

                return ds;
            }
            catch
            {
                return ds;
            }
            finally
            {
                CloseConnect();
            }
        }

        //createLogs
        public int createLogs(int custId, string AppName)
        {
            int ret = 0;
            try
            {
                string csn = Openconnect();
                if (csn == "")
                {
                    cmd = new SqlCommand ("InsLogsCustomerHelpMate", connect);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@CustRecId", custId);
                    cmd.Parameters.AddWithValue("@ApplicationName", AppName);
                    // Returns the affected row count from the insert, or 0 when the connection
                    // cannot be opened or the call fails.
                    ret = cmd.ExecuteNonQuery();
                    return ret;
                }
                ret = 0;
                return ret;
            }
            catch
            {
                return ret;
            }
            finally 
            {
                CloseConnect();            
            }
        }

    }
}
