/*
 * A fixed-size dialog with one text box: the caller sets Dimensions, shows the form, and on OK
 * reads Dimensions back. OK and Enter close it with OK; Cancel and Escape close it with Cancel.
 */
using System.Windows.Forms;

namespace EQAlign
{
    /// <summary>Edits the size of a deep-sky object, as the database keeps it ("190x60" arcminutes).</summary>
    public class frmObject : Form
    {
        private TextBox dimensions = new TextBox();

        public frmObject()
        {
            Text = "Dimensions";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(220, 80);
            dimensions.SetBounds(10, 10, 200, 24);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(40, 45, 80, 26);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(130, 45, 80, 26);
            Controls.AddRange(new Control[] { dimensions, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The text passes through unparsed and unchecked, so an empty or malformed entry comes
        /// back as typed.
        /// </summary>
        public string Dimensions
        {
            get { return dimensions.Text; }
            set { dimensions.Text = value; }
        }
    }
}
