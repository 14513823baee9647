using System.Data;
using System.Windows;

namespace HelpMate
{
    /// <summary>
    /// Runs the activation check for this machine, then opens the window named by the first
    /// argument: logmein, settings or plans; Call to Connect when there is none.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            dataClass dclass = new dataClass();
            string msg = "Connection Error";
            DataSet ds = dclass.checkUserActivation("", "", ref msg);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                MessageBox.Show(msg, "HelpMate", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                this.Shutdown();
                return;
            }

            DataRow row = ds.Tables[0].Rows[0];
            dataClass.RecId = row["RecId"].ToString();
            dataClass.customerName = row["CustomerName"].ToString();
            dataClass.MacAddress = dclass.GetMACAddress();

            string window = e.Args.Length > 0 ? e.Args[0].ToLower() : "";
            if (window == "logmein")
                new frmLogMein().Show();
            else if (window == "settings")
                new frmSetting().Show();
            else if (window == "plans")
                new frmSubscribePlans().Show();
            else
                new calltoConnect.frmCalltoConnect().Show();
        }
    }
}
