using System;
using System.IO;

namespace LANLALOR.Tests
{
    /// <summary>Scratch folders for the tests, under the system's temp folder.</summary>
    internal static class TestFiles
    {
        public static string NewFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "lanlalor-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
