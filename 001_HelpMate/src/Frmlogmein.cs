/*
 * Code-behind for a WPF window whose constructor builds its XAML-defined layout and whose button2
 * click handler closes the window.
 */
namespace HelpMate
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for Frmlogmein.xaml
    /// </summary>
    public partial class frmLogMein : Window
    {
        public frmLogMein()
        {
            InitializeComponent();
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
