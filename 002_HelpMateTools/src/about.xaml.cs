/*
 * Fills the about window's text when it loads: one paragraph of fixed text is placed in a new
 * FlowDocument and assigned to r1's Document property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace HelpMateTools
{
    /// <summary>
    /// Interaction logic for about.xaml
    /// </summary>
    public partial class about : Window
    {
        public about()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loaded runs once per window instance, so each newly opened about window builds its own
        /// document.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Paragraph para = new Paragraph();
            para.Inlines.Add(new Run("JalneLin Technical Services is a Software(Product) based company. Company uses various development technology to build up a quality window softwares as well as web applications."));
            FlowDocument myflowdocument = new FlowDocument(para);

            r1.Document = myflowdocument;
        }
    }
}
