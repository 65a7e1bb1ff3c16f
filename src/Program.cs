/*
 * Starts the launcher as a single instance: a named mutex detects an existing copy, and a second
 * start calls NativeMethods.RestoreLauncher and returns without opening a window.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace GameLauncher
{
    static class Program
    {
        private static Mutex? mutex;

        [STAThread]
        static void Main()
        {
            mutex = new Mutex(true, "GameLauncher_SingleInstance", out bool created);
            if (!created) { NativeMethods.RestoreLauncher(); return; }
            ApplicationConfiguration.Initialize();
            Application.Run(new MainForm());
            mutex.ReleaseMutex();
        }
    }
}
