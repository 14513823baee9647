using System;
using System.IO;
using Xunit;

/// <summary>
/// The code under test deletes temporary files and writes the registry. tests/run.sh points the
/// test process's temporary, home and registry folders into TEST_ROOT; a test that touches them
/// checks that first.
/// </summary>
static class TestFolders
{
    public static void Check()
    {
        string root = Environment.GetEnvironmentVariable("TEST_ROOT");
        Assert.False(string.IsNullOrEmpty(root), "Run the tests with tests/run.sh.");
        Assert.StartsWith(root, Path.GetTempPath());
        Assert.StartsWith(root, Environment.GetFolderPath(Environment.SpecialFolder.Personal));
        Assert.StartsWith(root, Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") ?? "");
    }
}
