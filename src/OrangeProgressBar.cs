/*
 * Draws a custom progress strip: setting Value clamps it to a 0–100 percentage and repaints, and
 * OnPaint fills that share of the width in orange over a light gray background with a gray border.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GameLauncher
{
    // A thin, square progress strip — the launcher's progress indicator.
    public sealed class OrangeProgressBar : Control
    {
        private int value;

        public OrangeProgressBar()
        {
            DoubleBuffered = true;
            MinimumSize = new Size(1, 8);
            BackColor = Color.FromArgb(232, 232, 232);
        }

        [System.ComponentModel.DefaultValue(0)]
        public int Value
        {
            get => value;
            set
            {
                this.value = Math.Clamp(value, 0, 100);
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            // Fill width is the percent share of the client width, rounded; for example, Value 37
            // on a 200-pixel strip gives 74 pixels.
            int fill = (int)Math.Round(ClientSize.Width * (value / 100.0));
            if (fill > 0)
            {
                using var brush = new SolidBrush(Color.FromArgb(250, 161, 15));
                e.Graphics.FillRectangle(brush, 0, 0, fill, ClientSize.Height);
            }
            using var pen = new Pen(Color.FromArgb(180, 180, 180));
            // Subtracting one from the width and height keeps the border inside the client area,
            // and Max guards a zero-size control.
            e.Graphics.DrawRectangle(pen, 0, 0, Math.Max(0, ClientSize.Width - 1), Math.Max(0, ClientSize.Height - 1));
        }
    }
}
