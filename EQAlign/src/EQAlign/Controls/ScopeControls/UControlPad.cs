using System;
using System.Drawing;
using System.Windows.Forms;
using RENLALIO.Telescope.Interfaces;

namespace EQAlign.Controls.ScopeControls
{
    /// <summary>
    /// The hand pad of the mount: a direction moves the mount while its button is held (KeyPressed
    /// gives the direction, then Stop on release), the centre button halts, and the rate list
    /// sets the speed of the moves.
    /// </summary>
    public class UControlPad : UserControl
    {
        public event ControlPadKeyPressed KeyPressed;
        public event RENLALIOCommand Command;

        public Image iconPadUp { get; set; }
        public Image iconPadDwn { get; set; }
        public Image iconPadLeft { get; set; }
        public Image iconPadRight { get; set; }
        public Image iconPadHalt { get; set; }

        private Button up, down, left, right, halt;
        private ComboBox rate;

        public UControlPad()
        {
            up = PadButton("N", 34, 0, ePulseDir.North);
            down = PadButton("S", 34, 58, ePulseDir.South);
            left = PadButton("E", 0, 29, ePulseDir.East);
            right = PadButton("W", 68, 29, ePulseDir.West);
            halt = new Button { Text = "■", FlatStyle = FlatStyle.Flat };
            halt.SetBounds(34, 29, 30, 28);
            halt.Click += (s, e) => { if (Command != null) Command(this, renlalioCommand.Halt, null); };
            rate = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            rate.Items.AddRange(new object[] { "x0.5", "x1", "Max", "Center" });
            rate.SelectedIndex = 0;
            rate.SetBounds(110, 30, 100, 24);
            rate.SelectedIndexChanged += (s, e) => SetRate();
            Controls.AddRange(new Control[] { up, down, left, right, halt, rate });
        }

        private Button PadButton(string text, int x, int y, ePulseDir direction)
        {
            Button b = new Button { Text = text, FlatStyle = FlatStyle.Flat };
            b.SetBounds(x, y, 30, 28);
            b.MouseDown += (s, e) => { if (KeyPressed != null) KeyPressed(direction); };
            b.MouseUp += (s, e) => { if (KeyPressed != null) KeyPressed(ePulseDir.Stop); };
            return b;
        }

        /// <summary>Sends the rate chosen: 0 half the sidereal rate, 1 sidereal, 2 the fastest, 3 centring.</summary>
        public void SetRate()
        {
            if (Command != null) Command(this, renlalioCommand.SetGuideRate, new object[] { rate.SelectedIndex });
        }

        /// <summary>Setting the icon properties does not update the buttons: call this afterwards.</summary>
        public void RefreshIcons()
        {
            SetIcon(up, iconPadUp);
            SetIcon(down, iconPadDwn);
            SetIcon(left, iconPadLeft);
            SetIcon(right, iconPadRight);
            SetIcon(halt, iconPadHalt);
        }

        private static void SetIcon(Button b, Image icon)
        {
            b.Image = icon;
            if (icon != null) b.Text = "";
        }
    }
}
