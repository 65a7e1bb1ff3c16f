/*
 * Provides two checks: scanning running processes for names that contain any entry of a fixed
 * list, and deriving a machine fingerprint by hashing machine name, user name and OS version with
 * SHA-256.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace GameLauncher
{
    public static class SecurityManager
    {
        private static readonly string[] ForbiddenProcesses = new[]
        {
            "cheatengine", "cheatengine-x86_64", "cheatengine-i386",
            "processhacker", "x64dbg", "ollydbg", "ida64", "ida32",
            "wireshark", "fiddler", "httpdebugger", "speedhack",
            "speedgear", "gameconqueror", "trainer", "aimbot",
            "multihack", "bot", "radarhack"
        };

        public static bool ScanProcesses()
        {
            foreach(var process in Process.GetProcesses())
            {
                try
                {
                    // Processes whose name can't be read throw here and are skipped by the catch
                    // below.
                    string name = process.ProcessName.ToLower();

                    // Matching is by lowercase substring, so a process named x64dbg-portable
                    // matches the x64dbg entry.
                    if(ForbiddenProcesses.Any(x => name.Contains(x)))
                    {
                        return false;
                    }
                }
                catch
                {
                    // ignore access protected processes
                }
            }

            return true;
        }

        public static string GetHWID()
        {
            string combined =
                Environment.MachineName +
                Environment.UserName +
                Environment.OSVersion.VersionString;

            byte[] bytes = SHA256.HashData(
                Encoding.UTF8.GetBytes(combined));

            // Returns 64 uppercase hex characters, and the value changes if the machine name, user
            // name or OS version string changes.
            return Convert.ToHexString(bytes);
        }
    }
}
