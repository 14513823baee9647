using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Win32;
using Win7LogonBackgroundChanger;
using Xunit;

public class LogonBackgroundTests
{
    // Runs ImagesCreation on a BackgroundWorker as applyWallpaper does; gives the 100 report.
    static ProgressChangedEventArgs Apply(string picture, string folder)
    {
        // This field is static, so it must be set before the worker starts.
        ImagesCreation.backgroundsFolder = folder;
        ProgressChangedEventArgs last = null;
        ManualResetEventSlim done = new ManualResetEventSlim();
        BackgroundWorker bgThread = new BackgroundWorker();
        bgThread.WorkerReportsProgress = true;
        // Only the 100 report is kept, so a run that never reaches 100 fails the two-minute wait.
        bgThread.ProgressChanged += (sender, e) => { if (e.ProgressPercentage == 100) { last = e; done.Set(); } };
        bgThread.DoWork += new ImagesCreation(new Uri(picture).ToString()).run;
        bgThread.RunWorkerAsync();
        Assert.True(done.Wait(TimeSpan.FromMinutes(2)));
        return last;
    }

    [Fact]
    public void ApplyWritesEveryBackgroundAtItsSizeAndUnder256KB()
    {
        TestFolders.Check();
        // The trailing separator is needed because file names are joined with + below.
        string folder = Path.Combine(Path.GetTempPath(), "backgrounds") + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(folder);
        string picture = Path.Combine(Path.GetTempPath(), "picture.png");
        // The fixed seed repeats the run. Random noise compresses poorly, which makes the 256 KB
        // limit a hard test.
        Random random = new Random(1);
        using (Bitmap bitmap = new Bitmap(1000, 400))
        {
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    bitmap.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
            bitmap.Save(picture, ImageFormat.Png);
        }

        Assert.Null(Apply(picture, folder).UserState);

        int count = ImagesCreation.imgResolutions.GetLength(0);
        // One file per resolution plus backgroundDefault.jpg.
        Assert.Equal(count + 1, Directory.GetFiles(folder).Length);
        for (int i = 0; i < count; i++)
        {
            string file = folder + "background" + ImagesCreation.imgResolutions[i, 0] + "x" + ImagesCreation.imgResolutions[i, 1] + ".jpg";
            Assert.True(new FileInfo(file).Length < 256 * 1024);
            using (Image image = Image.FromFile(file))
                Assert.Equal(new Size(ImagesCreation.imgResolutions[i, 0], ImagesCreation.imgResolutions[i, 1]), image.Size);
        }
        Assert.True(new FileInfo(folder + "backgroundDefault.jpg").Length < 256 * 1024);

        // A missing folder must still reach 100, but with a non-null UserState.
        Assert.NotNull(Apply(picture, Path.Combine(Path.GetTempPath(), "missing") + Path.DirectorySeparatorChar).UserState);
    }

    static string ThisFile([CallerFilePath] string path = "")
    {
        return path;
    }

    [Fact]
    public void EveryKeyThatTheCodeShowsHasText()
    {
        // CallerFilePath is the test source's path, so the sources are found relative to it, not
        // to the output folder.
        string source = Path.Combine(Path.GetDirectoryName(ThisFile()), "..", "004_Win7LogonBackgroundChanger", "src");
        // Only keys passed to getText as a string literal are found.
        string[] keys = Directory.GetFiles(source, "*.cs")
            .SelectMany(file => Regex.Matches(File.ReadAllText(file), "getText\\(\"(\\w+)\"\\)").Cast<Match>())
            .Select(match => match.Groups[1].Value).Distinct().ToArray();

        Assert.NotEmpty(keys);
        Assert.All(keys, key => Assert.False(string.IsNullOrEmpty(Util.getText(key)), key));
    }

    [Fact]
    public void TheTextShadowIsWrittenAndReadBack()
    {
        TestFolders.Check();
        Registry.LocalMachine.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Authentication\\LogonUI").Close();
        // The key must exist before the read. LIGHT is expected before this test writes a value.
        Assert.Equal((int)ButtonSet.LIGHT, Util.getButtonSet());

        Assert.True(Util.setButtonSetRegistry((int)ButtonSet.NONE));

        Assert.Equal((int)ButtonSet.NONE, Util.getButtonSet());
    }

    [Fact]
    public void TheEnableScriptIsWrittenBesideTheExecutable()
    {
        string script = Path.Combine(Path.GetDirectoryName(typeof(Util).Assembly.Location), "enable background change.cmd");
        // The file is deleted first so the checks read the newly written script. File.Delete does
        // not throw when the file is absent.
        File.Delete(script);

        ResourcesCreation.createCmdFile();

        string text = File.ReadAllText(script);
        Assert.Contains("/grant *S-1-5-11:(OI)(CI)M", text);
        Assert.Contains("reg add \"HKLM\\Software\\Microsoft\\Windows\\CurrentVersion\\Authentication\\LogonUI\\Background\" /v OEMBackground /t REG_DWORD /d 1 /f", text);
    }

    [Fact]
    public void DoubleClickingTheTitleBarMaximisesTheWindow()
    {
        bool handled = false;
        // The flag is static, so it is reset here so that only this call can set it.
        Interop.isMaximizing = false;

        // SC_MAXIMIZE with the title bar's hit-test code in the low bits.
        Interop.WindowProc(IntPtr.Zero, 0x0112, (IntPtr)0xF032, IntPtr.Zero, ref handled);

        Assert.True(Interop.isMaximizing);
    }
}
