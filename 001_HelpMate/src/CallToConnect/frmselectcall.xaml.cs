/*
 * Lets a customer pick an issue type and describe it, then stores a call request through
 * dataClass.InsertCallRequest. Loading the window fills the issue list from the getIssue procedure
 * and puts a placeholder at index 0, which is why submitting requires an index above zero. The
 * caller sets the four customerDetails strings before Show. Any slot left null falls back to the
 * customer name or an empty string, so the window also works when it is opened without them.
 */
using System.Data;
using System.Windows;

using System.Windows.Controls;

namespace HelpMate.CallToConnect
{
    public partial class SelectCall : Window
    {
        dataClass dclass = new dataClass();

        /// <summary>
        /// Slots 0 to 3 are read into the request's Name, EmailId, MobNo and Address parameters, in
        /// that order.
        /// </summary>
        public string[] customerDetails = new string[4];

        public SelectCall()
        {
            InitializeComponent();
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch {}
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                DataSet ds = dclass.getIssue();
                if (ds != null)
                {
                    // When getIssue returns null or an empty first table, the list is not filled
                    // and gets no placeholder.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        cmbIssue.Items.Clear();

                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // Column 1 of each row supplies the shown text, and only this text is
                            // later sent as the Issue value; the row's other columns are dropped.
                            cmbIssue.Items.Add(ds.Tables[0].Rows[i][1].ToString());
                        }
                        // The placeholder is inserted after the loop so it sits at index 0, ahead
                        // of every issue, and is selected first.
                        cmbIssue.Items.Insert(0, "               --- Please Select ---");
                        cmbIssue.SelectedIndex = 0;
                    }
                }
            }
            catch {}
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Index 0 is the placeholder and -1 means nothing is selected; both end here
                // without any message.
                if (cmbIssue.SelectedIndex > 0)
                {
                    if (txtIssueDetails.Text != "")
                    {
                        string CustomerUserName = dataClass.customerName;
                        string[] param = new string[9];
                        param[0] = dclass.GetIPaddress();
                        param[1] = dclass.GetMACAddress();
                        param[2] = CustomerUserName;
                        param[3] = cmbIssue.SelectedItem.ToString();
                        // A null slot makes ToString throw, and the catch substitutes a default.
                        // Here the name falls back to the customer name held in the shared static
                        // field.
                        try
                        {
                            param[4] = customerDetails[0].ToString();
                        }
                        catch
                        {
                            param[4] = CustomerUserName;
                        }

                        try
                        {
                            param[5] = customerDetails[1].ToString();
                        }
                        catch
                        {
                            param[5] = "";
                        }

                        try
                        {
                            param[6] = customerDetails[2].ToString();
                        }
                        catch
                        {
                            param[6] = "";
                        }

                        try
                        {
                            param[7] = customerDetails[3].ToString();
                        }
                        catch
                        {
                            param[7] = "";
                        }

                        param[8] = txtIssueDetails.Text;


                        // An empty return means the row was inserted, so the form is reset for
                        // another request.
                        string msg = dclass.InsertCallRequest(param);
                        if (msg == "")
                        {
                            MessageBox.Show(" Thanks for contacting us for Support ! We will call you as soon as possible.", "JalneLin Tech Support", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                            cmbIssue.SelectedIndex = 0;
                            txtIssueDetails.Text = "";
                        }
                        else
                        {
                            MessageBox.Show(" Sorry ! your request could not be sent. Please try again.", "JalneLin Tech Support", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                        }
                    }
                    else
                    {
                        MessageBox.Show(" Please write your issue, so that we can assist you better.", "JalneLin Tech Support", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);

                    }
                }
            }
            catch { }
        }
    }
}
