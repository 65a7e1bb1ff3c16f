using System.Windows.Forms;

namespace GameLauncher
{
    // The start-up part that newer Windows Forms generates and net48 lacks.
    static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
