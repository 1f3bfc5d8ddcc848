/*
 * Builds a tabbed dialog from whichever of CamProcAmp, CamControl and lxOptions the caller set, so
 * those properties must be set before BuidPropos runs. Each slider carries a closure that stores
 * the new value in its property object and calls Set on the owning control with that property's
 * id. The camera therefore changes while the slider moves, and Cancel takes nothing back. The LX
 * page edits lxOptions in a PropertyGrid, and only an OK click calls SaveOptions on it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DShSampler
{
    /// <summary>
    /// The settings of a DirectShow camera: a page of video adjustments, one of camera controls
    /// and, for a camera the long-exposure mod can drive, one of its options. The adjustments go
    /// to the camera at once; OK keeps the mod's options in the camera's file.
    /// </summary>
    internal class dlgDXCam : Form
    {
        private TabControl pages = new TabControl { Dock = DockStyle.Fill };

        public VideoProcAmpControl CamProcAmp { get; set; }
        public VideoCameraControl CamControl { get; set; }
        public LXOptions lxOptions { get; set; }
        public bool SCPageEnabled { get; set; }

        public dlgDXCam()
        {
            ClientSize = new Size(360, 420);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            // Both buttons dock right and the one added last docks first, so Cancel sits at the
            // far right with OK to its left.
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            // The Fill page control is added before the bottom panel because docking lays out the
            // last-added control first, so the panel takes its 30 pixels and the pages fill what
            // is left.
            Controls.Add(pages);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            // lxOptions is read when OK is clicked, not now, and Enter also reaches this handler
            // because AcceptButton performs a click.
            ok.Click += (s, e) => { if (lxOptions != null) lxOptions.SaveOptions(); };
        }

        /// <summary>Builds the pages from the controls and options given.</summary>
        public void BuidPropos()
        {
            pages.TabPages.Clear();
            if (CamProcAmp != null)
            {
                var rows = new List<Tuple<string, int, int, int, Action<int>>>();
                // Only available properties with Min below Max get a row, since a slider needs a
                // range; a page with no such rows is still added, empty.
                foreach (VideoProcAmpProperties p in CamProcAmp.VideoprocAmp)
                    if (p.Available && p.Min < p.Max)
                    {
                        VideoProcAmpProperties prop = p;
                        rows.Add(Tuple.Create<string, int, int, int, Action<int>>(p.name, p.Min, p.Max, p.Value, v => { prop.Value = v; CamProcAmp.Set(prop.idprop, v); }));
                    }
                AddPage("Video", rows);
            }
            if (CamControl != null)
            {
                var rows = new List<Tuple<string, int, int, int, Action<int>>>();
                foreach (VideoCameraControlProperties p in CamControl.VideoCamControl)
                    if (p.Available && p.Min < p.Max)
                    {
                        VideoCameraControlProperties prop = p;
                        rows.Add(Tuple.Create<string, int, int, int, Action<int>>(p.name, p.Min, p.Max, p.Value, v => { prop.Value = v; CamControl.Set(prop.idprop, v); }));
                    }
                AddPage("Camera", rows);
            }
            if (SCPageEnabled && lxOptions != null)
            {
                TabPage lx = new TabPage("LX");
                lx.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = lxOptions, ToolbarVisible = false });
                pages.TabPages.Add(lx);
            }
        }

        // A label and a slider for each setting: name, minimum, maximum, value and what a change does.
        private void AddPage(string title, List<Tuple<string, int, int, int, Action<int>>> rows)
        {
            TabPage page = new TabPage(title) { AutoScroll = true };
            int y = 8;
            foreach (var row in rows)
            {
                page.Controls.Add(new Label { Text = row.Item1, Location = new Point(8, y + 4), AutoSize = true });
                // Value is clamped into the range because a TrackBar rejects a value outside it:
                // with 0 to 255 and a value of 300, the slider starts at 255.
                TrackBar bar = new TrackBar { Minimum = row.Item2, Maximum = row.Item3, Value = Math.Max(row.Item2, Math.Min(row.Item3, row.Item4)), Location = new Point(130, y), Width = 200, TickStyle = TickStyle.None };
                Action<int> set = row.Item5;
                // This is attached after Value is set, so building the page sends nothing to the
                // camera.
                bar.ValueChanged += (s, e) => set(bar.Value);
                page.Controls.Add(bar);
                y += 36;
            }
            pages.TabPages.Add(page);
        }
    }
}
