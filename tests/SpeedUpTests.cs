using System.IO;
using SpeedUp;
using Xunit;

public class SpeedUpTests
{
    [Fact]
    public void CleanUpDeletesTheTemporaryFilesThatScanCounts()
    {
        TestFolders.Check();
        scan scanRes = new scan();
        int before = scanRes.scanResult();
        string temp = Path.GetTempPath();
        Directory.CreateDirectory(Path.Combine(temp, "junk", "deeper"));
        File.WriteAllText(Path.Combine(temp, "a.tmp"), "");
        File.WriteAllText(Path.Combine(temp, "junk", "b.tmp"), "");
        File.WriteAllText(Path.Combine(temp, "junk", "deeper", "c.tmp"), "");
        int junk = scanRes.scanResult();
        // All three new files must be counted, including the two in subfolders.
        Assert.Equal(before + 3, junk);

        Assert.Equal(1, new funClass().deleteTemporaryFiles());

        Assert.False(File.Exists(Path.Combine(temp, "a.tmp")));
        // The subfolders go because deleting the files emptied them.
        Assert.False(Directory.Exists(Path.Combine(temp, "junk")));
        // This is compared with junk rather than before, since files in use stay behind.
        Assert.True(scanRes.scanResult() < junk);
    }
}
