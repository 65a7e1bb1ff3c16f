using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GameLauncher
{
    // The launcher window: news, update progress, and the buttons that lead to the game.
    public sealed class MainForm : Form
    {
        private static readonly string SettingsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlayerSettings.json");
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
            news = new WebBrowser { Location = new Point(0, 0), Size = new Size(800, 400), ScriptErrorsSuppressed = true };
            status = new Label { Text = "Connecting to the update server...", Location = new Point(24, 412), Size = new Size(560, 20) };
            revision = new Label { Text = "Revision: -", TextAlign = ContentAlignment.MiddleRight, Location = new Point(600, 412), Size = new Size(176, 20) };
            progress = new OrangeProgressBar { Location = new Point(24, 438), Size = new Size(752, 10) };
            // Site, Register and Start wait for the server document.
            site = new Button { Text = "Site", Enabled = false, Location = new Point(24, 478), Size = new Size(110, 34) };
            register = new Button { Text = "Register", Enabled = false, Location = new Point(144, 478), Size = new Size(110, 34) };
            var settingsButton = new Button { Text = "Settings", Location = new Point(264, 478), Size = new Size(110, 34) };
            start = new Button { Text = "Start", Enabled = false, Font = new Font("Segoe UI", 11, FontStyle.Bold), Location = new Point(626, 470), Size = new Size(150, 46) };
            site.Click += (_, _) => Process.Start(updater.SiteAddress);
            register.Click += (_, _) => Process.Start(updater.SiteRegisterLink);
            settingsButton.Click += (_, _) => ShowSettings();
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
            string exeHash = Convert.ToHexString(SHA256.HashData(File.ReadAllBytes(typeof(MainForm).Assembly.Location)));
            if (updater.UpdaterHash != "" && !updater.UpdaterHash.Equals(exeHash, StringComparison.OrdinalIgnoreCase))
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
