/*
 * A fixed-size dialog listing the serial port names found on the machine, with the first one
 * preselected. Its OK button closes the form with DialogResult.OK, after which the caller reads
 * Port.
 */
using System.IO.Ports;
using System.Windows.Forms;

namespace RENLALIO.Telescope.Drivers
{
    /// <summary>Asks the serial port of an LX200 mount.</summary>
    public class LX200Config : Form
    {
        private ComboBox ports = new ComboBox();

        public LX200Config()
        {
            Text = "LX200";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new System.Drawing.Size(220, 80);
            StartPosition = FormStartPosition.CenterParent;
            ports.SetBounds(10, 10, 200, 24);
            ports.Items.AddRange(SerialPort.GetPortNames());
            // With no ports nothing is selected, so the combo text stays empty.
            if (ports.Items.Count > 0) ports.SelectedIndex = 0;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(130, 45, 80, 26);
            Controls.Add(ports);
            Controls.Add(ok);
            // Pressing Enter acts as the OK button.
            AcceptButton = ok;
        }

        /// <summary>The port chosen; empty when there is none.</summary>
        public string Port { get { return ports.Text; } }
    }
}
