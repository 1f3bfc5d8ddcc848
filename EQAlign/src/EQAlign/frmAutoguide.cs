using System.Windows.Forms;

namespace EQAlign
{
    /// <summary>
    /// The guiding monitor: what the guiding job is doing and its RMS, refreshed while the window
    /// is open and reset when a job starts or ends. Its button asks for the pulse calibration.
    /// </summary>
    public class frmAutoguide : Form
    {
        private readonly RENLALIOProcesses process;
        private Label state = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
        private Button cmdCalibrate = new Button { Name = "cmdCalibrate", Dock = DockStyle.Bottom, Height = 40, FlatStyle = FlatStyle.Flat };
        private Timer refresh = new Timer { Interval = 1000 };

        public event RENLALIOCommand Command;

        public frmAutoguide(RENLALIOProcesses process)
        {
            this.process = process;
            Text = "Autoguide";
            Name = "frmAutoguide";
            ClientSize = new System.Drawing.Size(260, 130);
            Controls.Add(state);
            Controls.Add(cmdCalibrate);
            cmdCalibrate.Click += (s, e) => { if (Command != null) Command(this, renlalioCommand.InitAutoguideCalibration, null); };
            refresh.Tick += (s, e) => ResetStatus();
            refresh.Start();
            FormClosed += (s, e) => refresh.Dispose();
            ResetStatus();
        }

        /// <summary>The window's image list; the calibrate button shows its pulse calibration icon.</summary>
        public ImageList Images
        {
            set
            {
                cmdCalibrate.ImageList = value;
                cmdCalibrate.ImageIndex = 7;
            }
        }

        public void ResetStatus()
        {
            string text = process.Status.ToString();
            if (process.Samples.Count > 1)
                text += string.Format("\r\nRMS R.A. {0:F2}\"  Dec {1:F2}\"", process.Samples.RMSX(), process.Samples.RMSY());
            state.Text = text;
        }
    }
}
