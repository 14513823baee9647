/*
 * Gathers application helpers: a throttled update check, localized string lookup, a permission
 * test on the logon background folder, and reading or writing the LogonUI ButtonSet registry
 * value. checkUpdate counts starts in the saved settings and calls isUpToDate at most once per
 * seven days. isUpToDate records the server's reply in appVersionStatus, which later calls read to
 * skip straight to the notification. Writes to ButtonSet go straight to the registry first; when
 * that fails, they relaunch the program through an elevation prompt with the level on its command
 * line.
 */
using System;
using System.CodeDom.Compiler;
using System.Text;
using System.Net;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Diagnostics;
using System.Resources;
using System.Windows;

namespace Win7LogonBackgroundChanger
{
    class Util
    {
        /// <summary>
        /// Stays "OK" until the server answers OUTDATED or BLOCK; after that, checkUpdate skips
        /// both the throttle and the request.
        /// </summary>
        public static string appVersionStatus = "OK";
        public delegate void dlNoParam();
        
        /// <summary>
        /// Returns false only for a trimmed reply of OUTDATED or BLOCK; any other reply, or any
        /// network or read failure, counts as up to date. lastCheck advances only on an exact OK,
        /// so an unexpected reply leads to a new request on the next start.
        /// </summary>
        public static bool isUpToDate()
        {
            bool upToDate = true;
            try
            {
                string url = "http://www.updates.example";
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                WebResponse response = request.GetResponse();
                StreamReader sr = new StreamReader(response.GetResponseStream());
                string line = sr.ReadToEnd().Trim();
                sr.Close();
                response.Close();
                if (line == "OUTDATED" || line == "BLOCK")
                {
                    upToDate = false;
                    appVersionStatus = line;
                }
                else if (line == "OK")
                {
                    Properties.Settings.Default.lastCheck = DateTime.Now;
                }
                Properties.Settings.Default.nbStart2 = 0;
            }
            catch (Exception)
            {
                // Do, nothing, just assume that we are up to date
            }
            // Runs on both the success and failure paths, so the counter reset is saved whenever a
            // reply arrived.
            Properties.Settings.Default.Save();
            return upToDate;
        }

        public static void checkUpdate()
        {
            if (appVersionStatus == "OK")
            {
                try
                {
                    Properties.Settings.Default.nbStart += 1;
                    Properties.Settings.Default.nbStart2 += 1;
                    DateTime lastCheck = Properties.Settings.Default.lastCheck;
                    // With lastCheck three days back, the settings are saved and no request is
                    // made; at eight days it falls through to isUpToDate.
                    if (((DateTime.Now - lastCheck) < TimeSpan.FromDays(7)))
                    {
                        Properties.Settings.Default.Save();
                        return; 
                    }
                }
                catch (Exception)
                { 
                }
                if (isUpToDate()) return;
            }
            // Dispatcher.Invoke runs the notification on the window's UI thread and waits for it
            // to finish.
            dlNoParam dl = new dlNoParam(MainWindow.instance.DisplayUpdateNotification);
            MainWindow.instance.Dispatcher.Invoke(dl);
        }

        // Localization management
        static System.Resources.ResourceManager rm;
        static Util()
        {
            Util.rm = new System.Resources.ResourceManager("Win7LogonBackgroundChanger.UI", System.Reflection.Assembly.GetExecutingAssembly());
        }

        public static string getText(string t)
        {
            // Uses CurrentCulture, not CurrentUICulture, to pick the resource set; a key absent
            // from every set yields null.
            return Util.rm.GetString(t, System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// True only when a rule, explicit or inherited, allows WriteData on backgroundDefault.jpg
        /// to the well-known Authenticated Users SID S-1-5-11; a missing folder or any read error
        /// gives false.
        /// </summary>
        public static bool isBackgroundChangeEnabledForEveryone()
        {
            try
            {
                String s = Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\oobe\\info\\backgrounds\\";
                if (!Directory.Exists(s))
                {
                    return false;
                }
                FileSecurity fSecurity = new FileSecurity(s + "backgroundDefault.jpg", AccessControlSections.Access);
                AuthorizationRuleCollection rules = fSecurity.GetAccessRules(true, true, typeof(SecurityIdentifier));

                for (int i = 0; i < rules.Count; ++i)
                {
                    FileSystemAccessRule fileRule = (FileSystemAccessRule)rules[i];
                    if (fileRule.IdentityReference.Value == "S-1-5-11" && fileRule.AccessControlType == AccessControlType.Allow &&
                        (fileRule.FileSystemRights & FileSystemRights.WriteData) == FileSystemRights.WriteData)
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception shows that authenticated users are not allowed to write
                return false;
            }
            return false;
        }

        public static int getButtonSet()
        {
            int buttonLevel = 0;
            RegistryKey key = Registry.LocalMachine;
            RegistryKey sub_key = key.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Authentication\\LogonUI\\", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.QueryValues);
            Object r = sub_key.GetValue("ButtonSet");
            sub_key.Close();
            // A missing value leaves the default level of 0.
            if (r != null)
                buttonLevel = (int) r;
            return buttonLevel;
        }

        /// <summary>
        /// Returns true once the elevated process has started, before it has written anything; a
        /// refused prompt shows a warning and returns false. With level 2, the new instance gets
        /// the argument buttonset=2.
        /// </summary>
        public static bool setButtonSet(int level)
        {
            if (setButtonSetRegistry(level))
                return true;
            else
            {
                try
                {
                    string exeName = Assembly.GetExecutingAssembly().Location;
                    Process proc = new Process();
                    proc.StartInfo.FileName = exeName;
                    proc.StartInfo.Arguments = "buttonset=" + level;
                    proc.StartInfo.Verb = "runas";
                    proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    proc.Start();
                }
                catch (Exception)
                {
                    // The user refused the elevation
                    MessageBox.Show(MainWindow.instance, Util.getText("operationCanceled"), Util.getText("error"), MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Any failure, such as lacking write rights under HKEY_LOCAL_MACHINE, returns false so
        /// that setButtonSet can fall back to elevation.
        /// </summary>
        public static bool setButtonSetRegistry(int level)
        {
            try
            {
                RegistryKey key = Registry.LocalMachine;
                RegistryKey sub_key = key.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Authentication\\LogonUI\\", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.QueryValues | RegistryRights.SetValue);
                sub_key.SetValue("ButtonSet", level, RegistryValueKind.DWord);
                sub_key.Close();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
