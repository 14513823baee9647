/*
 * Code-behind for a WPF settings window that points an embedded WebBrowser at the software update
 * page once the browser loads, and also passes that page to Process.Start when the update button
 * is clicked.
 */
namespace HelpMate
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for Frmsetting.xaml
    /// </summary>
    public partial class frmSetting : Window
    {
        public frmSetting()
        {
            InitializeComponent();
        }

        private void btnUpdateSoft_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("http://updates.example/updatesoftware.aspx");
        }

        private void btnclose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void WebBrowser_Loaded(object sender, RoutedEventArgs e)
        {
            // Any exception from setting Source is caught and ignored, so the window stays open
            // whatever the browser then shows.
            try
            {
                WebBrowser1.Source = new Uri("http://updates.example/updatesoftware.aspx");
            }
            catch (Exception)
            {
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
