/*
 * Shows a fixed-size dialog where the player picks the game folder and a 32- or 64-bit client, and
 * the caller reads GamePath and Use64Bit after it closes. The path box is read-only, so the folder
 * changes only through the browse dialog, and GamePath takes the box's text only when Save is
 * clicked.
 */
using System.IO;
using System.Windows.Forms;

namespace GameLauncher
{
    // Launcher preferences dialog.
    public sealed class SettingsForm : Form
    {
        private readonly TextBox pathBox;
        private readonly RadioButton bit32, bit64;
        /// <summary>
        /// Starts as the constructor argument and changes only on Save, so closing the dialog any
        /// other way keeps the original path.
        /// </summary>
        public string GamePath { get; private set; }
        /// <summary>
        /// Read live from the radio button rather than captured on Save.
        /// </summary>
        public bool Use64Bit => bit64.Checked;

        public SettingsForm(string gamePath, bool use64Bit)
        {
            GamePath = gamePath;
            Text = "Launcher Settings"; ClientSize = new System.Drawing.Size(500, 255);
            FormBorderStyle = FormBorderStyle.FixedDialog; StartPosition = FormStartPosition.CenterParent; MaximizeBox = false; MinimizeBox = false; Font = new System.Drawing.Font("Segoe UI", 9);
            var title = new Label { Text = "Settings", Font = new System.Drawing.Font("Segoe UI", 13, System.Drawing.FontStyle.Bold), AutoSize = true, Location = new System.Drawing.Point(205, 17) };
            var pathLabel = new Label { Text = "Game path", AutoSize = true, Location = new System.Drawing.Point(24, 61) };
            pathBox = new TextBox { Text = gamePath, ReadOnly = true, Location = new System.Drawing.Point(24, 83), Width = 390 };
            var browse = new Button { Text = "Set Path", Location = new System.Drawing.Point(24, 115), Size = new System.Drawing.Size(118, 30) };
            var languageLabel = new Label { Text = "Language", AutoSize = true, Location = new System.Drawing.Point(280, 61) };
            // The language choice is fixed and disabled; it is shown but never read.
            var english = new RadioButton { Text = "English", Checked = true, Enabled = false, AutoSize = true, Location = new System.Drawing.Point(280, 83) };
            var gameType = new Label { Text = "Game type", AutoSize = true, Location = new System.Drawing.Point(24, 162) };
            bit32 = new RadioButton { Text = "32-bit", AutoSize = true, Location = new System.Drawing.Point(24, 184) };
            bit64 = new RadioButton { Text = "64-bit", AutoSize = true, Location = new System.Drawing.Point(126, 184) };
            // Exactly one of the two buttons starts checked, and as siblings in one container they
            // stay mutually exclusive.
            bit64.Checked = use64Bit; bit32.Checked = !use64Bit;
            // Clicking it sets the form's DialogResult to OK, which ends a modal ShowDialog.
            var save = new Button { Text = "Save", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(190, 214), Size = new System.Drawing.Size(120, 30) };
            browse.Click += (_, _) => SelectGamePath();
            save.Click += (_, _) => GamePath = pathBox.Text;
            Controls.AddRange(new Control[] { title, pathLabel, pathBox, browse, languageLabel, english, gameType, bit32, bit64, save });
            // Pressing Enter also clicks Save, so the path is copied then too.
            AcceptButton = save;
        }

        private void SelectGamePath()
        {
            // Starts from the current path only if that folder still exists.
            using var dialog = new FolderBrowserDialog { Description = "Choose your Aion client folder", SelectedPath = Directory.Exists(pathBox.Text) ? pathBox.Text : "" };
            if (dialog.ShowDialog(this) == DialogResult.OK) pathBox.Text = dialog.SelectedPath;
        }
    }
}
