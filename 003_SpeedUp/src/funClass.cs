using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace SpeedUp
{
    /// <summary>
    /// The Clean Up steps; each returns 1 on success and 0 otherwise.
    /// </summary>
    class funClass
    {
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        static extern int SHEmptyRecycleBin(IntPtr hwnd, string pszRootPath, uint dwFlags);

        // SHERB_NOCONFIRMATION | SHERB_NOPROGRESSUI | SHERB_NOSOUND
        const uint SHERB_SILENT = 0x7;
        // What SHEmptyRecycleBin returns when the bin is already empty.
        const int E_UNEXPECTED = unchecked((int)0x8000FFFF);

        public int deleteTemporaryFiles()
        {
            try
            {
                // True also removes subfolders left empty, but the temp folder itself stays.
                deleteFiles(Path.GetTempPath(), true);
                return 1;
            }
            catch
            {
                return 0;
            }
        }

        public int disableUpdates()
        {
            try
            {
                // CreateSubKey opens the key if it exists. Without write access to HKLM it throws,
                // and the method returns 0.
                RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\WindowsUpdate\\Auto Update");
                // 1: never check for updates
                key.SetValue("AUOptions", 1, RegistryValueKind.DWord);
                key.Close();
                return 1;
            }
            catch
            {
                return 0;
            }
        }

        public int emptyRecyclebin()
        {
            try
            {
                // A null root path empties the bins of all drives. IntPtr.Zero means no owner
                // window.
                int result = SHEmptyRecycleBin(IntPtr.Zero, null, SHERB_SILENT);
                return (result == 0 || result == E_UNEXPECTED) ? 1 : 0;
            }
            catch
            {
                return 0;
            }
        }

        public int diskCleanupUtill()
        {
            try
            {
                // Returns 1 once cleanmgr starts, without waiting for it to finish.
                Process.Start("cleanmgr.exe");
                return 1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Deletes the files under folder, skipping those in use; with removeFolders also the
        /// subfolders that this empties.
        /// </summary>
        public static void deleteFiles(string folder, bool removeFolders)
        {
            // If the top folder cannot be listed, the exception reaches the caller. Errors in
            // subfolders are caught below.
            foreach (string file in Directory.GetFiles(folder))
            {
                try
                {
                    File.Delete(file);
                }
                catch { }
            }

            foreach (string subFolder in Directory.GetDirectories(folder))
            {
                try
                {
                    deleteFiles(subFolder, removeFolders);
                    // This is checked after recursing, so a folder emptied in this pass is
                    // removed. A locked file keeps its folder.
                    if (removeFolders && Directory.GetFileSystemEntries(subFolder).Length == 0)
                        Directory.Delete(subFolder);
                }
                catch { }
            }
        }
    }
}
