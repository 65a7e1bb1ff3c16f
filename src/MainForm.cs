using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GameLauncher
{
    // The launcher window: news, update progress, and the buttons that lead to the game.
    public sealed class MainForm : Form
    {
        private static readonly string SettingsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlayerSettings.json");
        private static readonly string CachePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProtectedFilesCache.json");
        private readonly PlayerSettings settings = JsonFile.Load<PlayerSettings>(SettingsPath);
        private readonly WebBrowser news;
        private readonly Label status, revision;
        private readonly OrangeProgressBar progress;
        private readonly Button site, register, start;
        private UpdaterSettings updater = new();
        private GameSettings game = new();

        public MainForm()
        {
            Text = "Game Launcher"; ClientSize = new Size(800, 540);
            FormBorderStyle = FormBorderStyle.FixedSingle; StartPosition = FormStartPosition.CenterScreen; MaximizeBox = false; Font = new Font("Segoe UI", 9);
            news = new WebBrowser { Bounds = new Rectangle(0, 0, 800, 400), ScriptErrorsSuppressed = true };
            status = new Label { Text = "Connecting to the update server...", Bounds = new Rectangle(24, 412, 560, 20) };
            revision = new Label { Text = "Revision: -", TextAlign = ContentAlignment.MiddleRight, Bounds = new Rectangle(600, 412, 176, 20) };
            progress = new OrangeProgressBar { Bounds = new Rectangle(24, 438, 752, 10) };
            // Site, Register and Start wait for the server document.
            site = new Button { Text = "Site", Enabled = false, Bounds = new Rectangle(24, 478, 110, 34) };
            register = new Button { Text = "Register", Enabled = false, Bounds = new Rectangle(144, 478, 110, 34) };
            var settingsButton = new Button { Text = "Settings", Bounds = new Rectangle(264, 478, 110, 34) };
            start = new Button { Text = "Start", Enabled = false, Font = new Font("Segoe UI", 11, FontStyle.Bold), Bounds = new Rectangle(626, 470, 150, 46) };
            site.Click += (_, _) => Process.Start(updater.SiteAddress);
            register.Click += (_, _) => Process.Start(updater.SiteRegisterLink);
            settingsButton.Click += (_, _) => ShowSettings();
            start.Click += async (_, _) => await StartGameAsync();
            Controls.AddRange(new Control[] { news, status, revision, progress, site, register, settingsButton, start });
            Load += async (_, _) => await ReadServerDocumentAsync();
        }

        private async Task ReadServerDocumentAsync()
        {
            string xml;
            try
            {
                using var client = new HttpClient();
                xml = await client.GetStringAsync(ConfigurationManager.AppSettings["UpdaterSettingsUrl"]);
            }
            catch (Exception ex)
            {
                status.Text = "The update server cannot be reached: " + ex.Message;
                return;
            }
            updater = UpdaterSettings.FromXml(xml);
            game = GameSettings.FromXml(xml);
            if (updater.UpdaterHash != "" && !updater.UpdaterHash.Equals(FileUpdater.Sha256Hex(File.ReadAllBytes(typeof(MainForm).Assembly.Location)), StringComparison.OrdinalIgnoreCase))
            {
                MessageBox.Show(this, "A new launcher is available. It opens for download now.", Text);
                Close();
                Process.Start(updater.UpdaterLink);
                return;
            }
            revision.Text = "Revision: " + updater.ClientRevision;
            status.Text = "Ready.";
            site.Enabled = register.Enabled = start.Enabled = true;
            news.Navigate(updater.FrameLink);
            if (updater.AutoLogin && settings.GamePath != "") await StartGameAsync();
        }

        private async Task StartGameAsync()
        {
            if (!Directory.Exists(settings.GamePath)) ShowSettings();
            if (!Directory.Exists(settings.GamePath)) return;
            if (!SecurityManager.ScanProcesses())
            {
                MessageBox.Show(this, "Close the cheat and debugging tools that are running, then press Start again.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            start.Enabled = false;
            try
            {
                var report = new Progress<DownloadProgress>(p => { progress.Value = (int)(p.Fraction * 100); status.Text = $"Updating: {p.BytesPerSecond / 1024} KB/s"; });
                await FileUpdater.UpdateAsync(settings.GamePath, updater.Files, CachePath, report);
            }
            catch (Exception ex)
            {
                start.Enabled = true;
                if (ex is UpdateFilesException failed)
                    MessageBox.Show(this, string.Join(Environment.NewLine, failed.Failures.Select(f => $"{f.Path}: {f.Reason}")), "Update failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Set after the message box, which lets the last progress report through first.
                status.Text = "Update failed: " + ex.Message;
                return;
            }
            var (client, arguments) = ClientCommand(settings, game);
            Process.Start(new ProcessStartInfo(client, arguments) { WorkingDirectory = Path.GetDirectoryName(client), UseShellExecute = false });
            Close();
        }

        // The client's path and its arguments; HOST:PORT splits at the last colon.
        internal static (string Client, string Arguments) ClientCommand(PlayerSettings settings, GameSettings game)
        {
            string address = game.LoginServerAddress;
            int colon = address.LastIndexOf(':');
            string client = Path.Combine(settings.GamePath, settings.Use64Bit ? "bin64" : "bin32", "aion.bin");
            return (client, $"-ip:{address.Substring(0, colon)} -port:{address.Substring(colon + 1)} {game.ClientAdditionalArgs} -hwid:{SecurityManager.GetHWID()}");
        }

        private void ShowSettings()
        {
            using var dialog = new SettingsForm(settings.GamePath, settings.Use64Bit);
            if (dialog.ShowDialog(this) != DialogResult.OK) return;
            settings.GamePath = dialog.GamePath; settings.Use64Bit = dialog.Use64Bit;
            JsonFile.Save(SettingsPath, settings);
        }
    }
}
