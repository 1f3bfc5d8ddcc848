/*
 * A fixed-size dialog for picking one device name from a list. The caller fills it with SetList,
 * shows it, and on OK reads SelectedDevice as an index into the list it passed. OK, Enter or a
 * double-click on an entry close it with OK; Cancel or Escape close it with Cancel.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace EQAlign
{
    /// <summary>Picks a device from a list; SelectedDevice is its index, -1 when none.</summary>
    public class frmConnect : Form
    {
        private ListBox list = new ListBox();

        public frmConnect()
        {
            Text = "Connect";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(260, 220);
            list.SetBounds(10, 10, 240, 160);
            // A double-click on empty space selects nothing and is ignored, so a double-click
            // alone never closes the dialog with OK and no selection.
            list.DoubleClick += (s, e) => { if (list.SelectedIndex >= 0) DialogResult = DialogResult.OK; };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(80, 182, 80, 26);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(170, 182, 80, 26);
            Controls.AddRange(new Control[] { list, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public void SetList(List<string> names)
        {
            list.Items.Clear();
            foreach (string name in names) list.Items.Add(name);
            // Preselecting the first entry means OK on a non-empty list yields 0 rather than -1;
            // an empty list keeps -1.
            if (list.Items.Count > 0) list.SelectedIndex = 0;
        }

        public int SelectedDevice { get { return list.SelectedIndex; } }
    }
}
