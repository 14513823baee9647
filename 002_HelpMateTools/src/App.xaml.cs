namespace HelpMateTools {
    /// <summary>
    /// App
    /// </summary>
    public partial class App : System.Windows.Application {
    }
}
