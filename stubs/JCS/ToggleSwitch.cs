// Working replacement of the JCS ToggleSwitch control (not in the repo): an on/off switch drawn
// as a rounded track with a knob, toggled by a click.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace JCS
{
    /// <summary>
    /// Draws an on/off switch with one fixed look. Style is stored but never read, whereas the JCS
    /// control paints with a renderer chosen by Style.
    /// </summary>
    public class ToggleSwitch : Control
    {
        public enum ToggleSwitchStyle { IOS5 }
        public delegate void CheckedChangedDelegate(object sender, EventArgs e);

        private bool isChecked;

        public event CheckedChangedDelegate CheckedChanged;

        public ToggleSwitch()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            Size = new Size(50, 19);
        }

        public ToggleSwitchStyle Style { get; set; }
        public Font OnFont { get; set; }
        public Font OffFont { get; set; }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                Invalidate();
                if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Checked = !Checked;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            int d = r.Height;
            using (GraphicsPath track = new GraphicsPath())
            {
                track.AddArc(r.X, r.Y, d, d, 90, 180);
                track.AddArc(r.Right - d, r.Y, d, d, 270, 180);
                track.CloseFigure();
                using (Brush b = new SolidBrush(isChecked ? Color.FromArgb(76, 217, 100) : Color.FromArgb(200, 200, 200)))
                    g.FillPath(b, track);
                g.DrawPath(Pens.Gray, track);
            }
            Font font = (isChecked ? OnFont : OffFont) ?? Font;
            string text = isChecked ? "ON" : "OFF";
            SizeF size = g.MeasureString(text, font);
            float tx = isChecked ? 4 : r.Right - size.Width - 2;
            g.DrawString(text, font, isChecked ? Brushes.White : Brushes.DimGray, tx, (Height - size.Height) / 2);
            int kx = isChecked ? r.Right - d : r.X;
            g.FillEllipse(Brushes.White, kx + 1, r.Y + 1, d - 2, d - 2);
            g.DrawEllipse(Pens.Gray, kx + 1, r.Y + 1, d - 2, d - 2);
        }
    }
}
