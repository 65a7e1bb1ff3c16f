using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace GameLauncher.Tests
{
    public class SecurityManagerTests
    {
        [Fact]
        public void ScanFailsWhileAListedToolRuns()
        {
            string tool = Path.Combine(Path.GetTempPath(), "speedhack");
            File.Copy("/bin/sleep", tool, true);
            using var process = Process.Start(tool, "30");
            try { Assert.False(SecurityManager.ScanProcesses()); }
            finally { process.Kill(); }
        }

        [Fact]
        public void HwidIsUpperCaseSha256Hex()
        {
            Assert.Matches(new Regex("^[0-9A-F]{64}$"), SecurityManager.GetHWID());
        }
    }
}
