/*
 * Collects four customer details, checks that the database can be reached, then hands the details
 * to the Select Call window and hides itself. The connection test comes from a dataClass instance
 * created with the form. The details travel through SelectCall.customerDetails, whose slots 0 to 3
 * become the Name, EmailId, MobNo and Address values of the call request.
 */
using System.Data.SqlClient;
using System.Windows;

using System.Windows.Controls;

namespace HelpMate.calltoConnect
{
    /// <summary>
    /// Interaction logic for frmCalltoConnect.xaml
    /// </summary>
    public partial class frmCalltoConnect : Window
    {
        SqlConnection con;
        SqlDataAdapter adptr;
        SqlCommand cmd;
        dataClass cclass = new dataClass();

        public frmCalltoConnect()
        {
            InitializeComponent();
            textBox1.Focus();

        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // All four boxes must hold text; text made only of spaces still counts as filled.
                if (textBox1.Text != "" && textBox2.Text != "" && textBox3.Text != "" && textBox4.Text != "")
                {
                    // Opening and then at once closing only probes the connection. An empty string
                    // means success; any other returned text, such as "Connection Error", is shown
                    // to the user.
                    string csn = cclass.Openconnect();
                    cclass.CloseConnect();
                    if (csn == "")
                    {
                        HelpMate.CallToConnect.SelectCall callToConnect = new CallToConnect.SelectCall();
                        callToConnect.customerDetails[0] = textBox1.Text;
                        callToConnect.customerDetails[1] = textBox2.Text;
                        callToConnect.customerDetails[2] = textBox3.Text;
                        callToConnect.customerDetails[3] = textBox4.Text;
                        callToConnect.Show();
                        // This window stays hidden, so the program ends when Select Call closes.
                        Application.Current.MainWindow = callToConnect;
                        this.Hide();
                    }
                    else
                    {
                        MessageBox.Show(csn, "Software Package", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                    }
                }
                else
                {
                    MessageBox.Show("Oops !  any  field  is  Blank", "Software Package", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                }
            }

            catch { }
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch { }
        }
    }
}
