/*
 * Shows the customer's subscription plans in an embedded browser, with the page chosen by the
 * shared dataClass.RecId value; the close button just closes the window.
 */
using System;

using System.Windows;

using System.Windows.Controls;

namespace HelpMate
{
    public partial class frmSubscribePlans : Window
    {
        dataClass dclass = new dataClass();

        public frmSubscribePlans()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void WebBrowser1_Loaded(object sender, RoutedEventArgs e)
        {
            // The source is set when the browser control loads, so RecId must already hold the
            // customer's id at that point.
            WebBrowser1.Source = new Uri("http://www.jalnelintechcrm.example/userSubscriptionPlan.aspx?custid=" + dataClass.RecId);
        
        }

    }
}
