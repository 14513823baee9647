/*
 * Gives the main window its actions: each handler starts an external program, folder or web
 * address with Process.Start, ends the application, or opens a new about window. The handlers
 * share no fields, so they run independently and in whatever order the user clicks. A launch takes
 * one of three forms: a bare target that Windows opens through its file or address association,
 * iexplore.exe with the address as argument, or cmd.exe /c running a command with no console. A
 * failed start throws, the empty catch absorbs it, and the window stays as it was.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace HelpMateTools
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// InitializeComponent builds the window from its XAML, which is also where the handlers
        /// below are attached to controls by name, so renaming a handler means changing the XAML
        /// too.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Explorer opens the Computer folder by its shell identifier; as in every handler
                // here, any launch failure is silently swallowed.
                Process.Start("explorer.exe", "::{20d04fe0-3aea-1069-a2d8-08002b30309d}");
            }
            catch
            {
            }
        }

        private void button6_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Naming iexplore.exe sends the address to Internet Explorer whatever the default
                // browser is; if that program cannot be found, Process.Start throws and nothing
                // opens.
                Process.Start("iexplore.exe", "www.google.com");
            }
            catch
            {
            }
        }

        private void button11_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("iexplore.exe", "https://mail.google.com/");
            }
            catch
            {
            }
        }

        private void button12_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("iexplore.exe", "https://mail.yahoo.com/");
            }
            catch
            {
            }
        }

        private void button13_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("iexplore.exe", "www.hotmail.com");
            }
            catch
            {
            }
        }

        private void button14_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("iexplore.exe", "www.rediffmail.com");
            }
            catch
            {
            }
        }

        private void button15_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("iexplore.exe", "www.partner-store.example");
            }
            catch
            {
            }
        }

        private void button16_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("iexplore.exe", "www.ebay.in");
            }
            catch
            {
            }
        }

        private void button17_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("iexplore.exe", "www.amazon.com");
            }
            catch
            {
            }
        }

        private void button7_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("iexplore.exe", "www.google.com");
            }
            catch
            {
            }
        }

        private void button8_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("iexplore.exe", "www.yahoo.com");
            }
            catch
            {
            }
        }

        private void button9_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("iexplore.exe", "www.bing.com");
            }
            catch
            {
            }
        }

        private void button10_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("iexplore.exe", "www.ask.com");
            }
            catch
            {
            }
        }

        private void button2_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Personal is the user's Documents folder; given a folder path alone,
                // Process.Start opens it in a File Explorer window.
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                Process.Start(folder);
            }
            catch
            {
            }
        }

        private void button3_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // shutdown with /s powers the machine off and /t 0 sets a zero-second delay, so it
                // begins as soon as the click is handled, with no confirmation asked here.
                Process.Start("shutdown", "/s /t 0");
            }
            catch
            {
            }
        }

        private void button4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The Music folder, and the Pictures folder in the next handler, follow the same
                // folder-opening pattern as the Documents button.
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                Process.Start(folder);
            }
            catch
            {
            }
        }

        private void button5_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                Process.Start(folder);
            }
            catch
            {
            }
        }

        private void button6_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("iexplore.exe", "www.walmart.com");
            }
            catch
            {
            }
        }

        private void button18_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("iexplore.exe", "http://plus.google.com/");
            }
            catch
            {
            }
        }

        private void button19_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no program named, the bare host name relies on the shell recognising it as
                // a web address and opening it in the default browser, unlike the iexplore.exe
                // handlers.
                Process.Start("www.twitter.com");
            }
            catch
            {
            }
        }

        private void button20_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("www.facebook.com");
            }
            catch
            {
            }
        }

        private void button21_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("www.linkedin.com");
            }
            catch
            {
            }
        }

        private void label7_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // rstrui.exe is started by name alone and located through the system search path.
                Process.Start("rstrui.exe");
            }
            catch
            {
            }
        }

        private void label8_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A .msc file opens through its association with the Microsoft Management Console.
                Process.Start("devmgmt.msc");
            }
            catch
            {
            }
        }

        private void label9_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ProcessStartInfo proc = new ProcessStartInfo();
                // Building the full path from the system directory means the program is found
                // without relying on the search path.
                proc.FileName = Path.Combine(Environment.SystemDirectory, @"dfrgui.exe");
                // The runas verb asks Windows for elevation, which shows a UAC prompt; declining
                // it makes Process.Start throw and the catch ignores it. Verbs only take effect
                // when UseShellExecute is true, which is the default on .NET Framework.
                proc.Verb = "runas";
                Process.Start(proc);
            }
            catch
            {
            }
        }

        private void label10_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // cmd /c runs the command and then exits, so the console process ends once the
                // snap-in has been handed off.
                string cmdToExecute = "wf.msc";
                ProcessStartInfo procStartInfo = new ProcessStartInfo("cmd.exe");
                procStartInfo.Arguments = "/c " + cmdToExecute;
                // Redirecting output requires UseShellExecute to be false, and with it false
                // CreateNoWindow keeps the console from appearing.
                procStartInfo.CreateNoWindow = true;
                procStartInfo.UseShellExecute = false;
                procStartInfo.RedirectStandardOutput = true;
                procStartInfo.RedirectStandardError = true;
                // Nothing reads the output, so its pipes and the process handle are closed at once.
                Process p = Process.Start(procStartInfo);
                p.StandardOutput.Close();
                p.StandardError.Close();
                p.Close();
            }
            catch
            {
            }
        }

        private void label11_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // control opens the named control panel applet; the rest of the launch matches the
                // firewall handler above.
                string cmdToExecute = "control nusrmgr.cpl";
                ProcessStartInfo procStartInfo = new ProcessStartInfo("cmd.exe");
                procStartInfo.Arguments = "/c " + cmdToExecute;
                procStartInfo.CreateNoWindow = true;
                procStartInfo.UseShellExecute = false;
                procStartInfo.RedirectStandardOutput = true;
                procStartInfo.RedirectStandardError = true;
                // Nothing reads the output, so its pipes and the process handle are closed at once.
                Process p = Process.Start(procStartInfo);
                p.StandardOutput.Close();
                p.StandardError.Close();
                p.Close();
            }
            catch
            {
            }
        }

        private void button26_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("www.flickr.com");
            }
            catch
            {
            }
        }

        private void button22_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("http://www.ageofempiresonline.com");
            }
            catch
            {
            }
        }

        private void button23_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("http://www.halowaypoint.com");
            }
            catch
            {
            }
        }

        private void button24_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("http://www.hitman.com/");
            }
            catch
            {
            }
        }

        private void button25_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("http://www.needforspeed.com");
            }
            catch
            {
            }
        }

        private void label6_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A bare host name again, opened through the shell association like the social
                // site buttons.
                Process.Start("www.helpmate-vendor.example");
            }
            catch
            {
            }
        }

        private void button27_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Environment.Exit ends the process at once with exit code 0 rather than closing
                // windows through WPF, so no window Closing handlers run.
                Environment.Exit(0);
            }
            catch
            {
            }
        }

        private void label13_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Each double-click creates a new about window; Show returns at once and leaves
                // the main window usable, so several about windows can be open together.
                about a1 = new about();
                a1.Show();
            }
            catch
            {
            }
        }

        private void label14_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The full login address opens in the default browser; any sign-in happens on the
                // site, not in this code.
                Process.Start("http://helpmate-crm.example/customer/login.aspx");
            }
            catch
            {
            }
        }

        private void button29_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same as the label13 handler, giving the about window a second entry point from a
                // button.
                about a1 = new about();
                a1.Show();
            }
            catch
            {
            }
        }
    }
}
