using System.Windows;

namespace Win7LogonBackgroundChanger
{
    /// <summary>
    /// Shows MainWindow. Started elevated with buttonset=N by Util.setButtonSet, it only writes N
    /// and ends.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (e.Args.Length > 0 && e.Args[0].StartsWith("buttonset="))
            {
                Util.setButtonSetRegistry(int.Parse(e.Args[0].Substring("buttonset=".Length)));
                this.Shutdown();
                return;
            }

            new MainWindow().Show();
        }
    }
}
