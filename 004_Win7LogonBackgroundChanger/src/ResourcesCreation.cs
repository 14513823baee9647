using System;
using System.IO;
using System.Reflection;

namespace Win7LogonBackgroundChanger
{
    /// <summary>
    /// Writes the files that the program uses outside itself: the click sound, and beside the
    /// executable the scripts that launchCmd runs elevated to grant or remove the right of
    /// Authenticated Users (*S-1-5-11) to change the logon backgrounds; the enable script also
    /// turns the custom logon background on.
    /// </summary>
    static class ResourcesCreation
    {
        const string backgroundsFolder = "\"%windir%\\System32\\oobe\\info\\backgrounds\"";

        public static void createSound()
        {
            string path = Path.Combine(Path.GetTempPath(), "click_sound.wav");
            using (Stream sound = Assembly.GetExecutingAssembly().GetManifestResourceStream("Win7LogonBackgroundChanger.click_sound.wav"))
            using (FileStream file = File.Create(path))
                sound.CopyTo(file);
            // A MediaElement plays files, not resource streams.
            MainWindow.instance.click_sound.Source = new Uri(path);
        }

        public static void createCmdFile()
        {
            // Modify rights, inherited by the folder's files, and the OEMBackground value that
            // the start-up write sets when it has the rights.
            writeCmdFile("enable background change.cmd",
                "if not exist " + backgroundsFolder + " mkdir " + backgroundsFolder + "\r\n" +
                "icacls " + backgroundsFolder + " /grant *S-1-5-11:(OI)(CI)M\r\n" +
                "reg add \"HKLM\\Software\\Microsoft\\Windows\\CurrentVersion\\Authentication\\LogonUI\\Background\" /v OEMBackground /t REG_DWORD /d 1 /f\r\n");
        }

        public static void createCmdDisableFile()
        {
            writeCmdFile("disable background change.cmd", "icacls " + backgroundsFolder + " /remove:g *S-1-5-11\r\n");
        }

        static void writeCmdFile(string name, string commands)
        {
            string startPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            File.WriteAllText(Path.Combine(startPath, name), "@echo off\r\n" + commands);
        }
    }
}
