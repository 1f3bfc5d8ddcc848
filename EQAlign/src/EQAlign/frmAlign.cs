/*
 * A small tool window for setting up and running a star alignment. The user picks whether the star
 * is east, west or on the meridian, and that choice is written straight into the shared process
 * object. The buttons then raise SelectStar, StartAlign or Guide2StartPoint for the host to act
 * on. Options2UI works the other way, copying process state back into the controls. Both process
 * and skin must be assigned before the form is used: the handlers read process, and the play and
 * pause icons come from the skin.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using renlalio = RENLALIO.Projection;

using EQAlign.Skin;

namespace EQAlign {

    public class frmAlign : Form {

	/// <summary>
	/// Both icons stay null until the skin setter runs.
	/// </summary>
	private Image iconPause, iconPlay;
	/// <summary>
	/// Mirrors whether a measurement is running. cmdStart_Click toggles it and Options2UI
	/// recomputes it from process.Status.
	/// </summary>
	private bool align_active;

        public frmAlign() {
	    InitializeComponent();
	    }

	/// <summary>
	/// All three events are raised with null EventArgs, so handlers must not read e.
	/// </summary>
	public event System.EventHandler SelectStar;
	public event System.EventHandler StartAlign;
	public event System.EventHandler Guide2StartPoint;

	private void cmdFindStar_Click(object sender, System.EventArgs e) {
	    // Re-reads the radio buttons so process.Starlocation is current before SelectStar handlers
	    // run.
	    if (this.optEastStar.Checked)
		process.Starlocation = renlalio.eStarRegion.East;
	    else if (optWestStar.Checked)
		process.Starlocation = renlalio.eStarRegion.West;
	    else
		process.Starlocation = renlalio.eStarRegion.Meridian;

	    if (SelectStar != null)
		SelectStar(this,null);
	    }

	private void cmdStart_Click(object sender, System.EventArgs e) {
	    if (StartAlign != null)
		StartAlign(this,null);
	    // The local flag flips after StartAlign is raised, whatever the handlers did. Options2UI
	    // resets it from process.Status.
	    align_active = !align_active;
	    cmdStart.Image = (align_active) ? iconPause : iconPlay;
	    // Guiding back is blocked while a measurement runs. Options2UI enables it only once a
	    // misalignment has been measured.
	    cmdGuide2StartPoint.Enabled = !align_active;
	    }

	/// <summary>
	/// One handler serves all three radio buttons, so it runs for the button being cleared as well
	/// as the one being checked.
	/// </summary>
	private void opt_CheckedChanged(object sender, System.EventArgs e) {
	    if (this.optEastStar.Checked)
		process.Starlocation = renlalio.eStarRegion.East;
	    else if (optWestStar.Checked)
		process.Starlocation = renlalio.eStarRegion.West;
	    else
		process.Starlocation = renlalio.eStarRegion.Meridian;
	    // The "not exact" option applies only to an east or west star and is hidden for the
	    // meridian.
	    chkNotExact.Visible = optEastStar.Checked || optWestStar.Checked;
	    }

	/// <summary>
	/// Write-only: styles the form and takes the play and pause icons that cmdStart swaps between.
	/// </summary>
	public RENLALIOSkin skin {
	    set {
		value.ApplySkin(this);
		iconPlay	= value.iconPadRight;
		iconPause	= value.iconPause;
		}
	    }

	/// <summary>
	/// Replaces the Spanish designer defaults with strings looked up by key in messages.
	/// </summary>
	public void SetUILanguage(MessageServer messages) {
	    this.lElevation.Text	= messages.getString("_algn_Elevation");
	    this.lAzimut.Text		= messages.getString("_algn_Azimut");
	    this.chkNotExact.Text	= messages.getString("_algn_NotExact");

	    this.optWestStar.Text	= messages.getString("_West");
	    this.optEastStar.Text	= messages.getString("_East");
	    this.optMeridianStar.Text	= messages.getString("_Meridian");

	    this.toolTip1.SetToolTip(this.cmdGuide2StartPoint, messages.getString("_btntltp_Align2StartPoint"));
	    this.toolTip1.SetToolTip(this.cmdFindStar,         messages.getString("_btntltp_AlignFindStar"));
	    this.toolTip1.SetToolTip(this.cmdStart,            messages.getString("_InitAutoguide"));
	    }

	public void Options2UI() {
	    // Read into a local first, because each Checked assignment below fires opt_CheckedChanged,
	    // which rewrites process.Starlocation. For example, moving from East to West, clearing
	    // East leaves no button checked and writes Meridian before West is set.
	    renlalio.eStarRegion location = process.Starlocation;
	    this.optEastStar.Checked	= (location == renlalio.eStarRegion.East);
	    this.optWestStar.Checked	= (location == renlalio.eStarRegion.West);
	    this.optMeridianStar.Checked= (location == renlalio.eStarRegion.Meridian);

	    // Only the three measuring states count as running, which shows the pause icon.
	    align_active = (process.Status == StatusEnum.MeasuringAltMissAlign ||
	                    process.Status == StatusEnum.MeasuringAzmtMissAlign ||
	                    process.Status == StatusEnum.MeasuringKing);
            cmdStart.Image = (align_active) ? iconPause : iconPlay;

	    this.cmdGuide2StartPoint.Enabled = (process.Status == StatusEnum.AltMissAlignMeasured ||
	                                        process.Status == StatusEnum.AzmtMissAlignMeasured);
	    }

        /// <summary>
        /// Must be set before the user touches any radio button or button, since the handlers
        /// dereference it.
        /// </summary>
        public RENLALIOProcesses process { get; set; }

	private void cmdGuide2StartPoint_Click(object sender, System.EventArgs e) {
	    // Rechecks the status so the event fires only after a misalignment has been measured, not
	    // just because the button is enabled.
	    if ((process.Status == StatusEnum.AltMissAlignMeasured || process.Status == StatusEnum.AzmtMissAlignMeasured) &&
	        Guide2StartPoint != null)
		Guide2StartPoint(this ,null);
	    }

	protected override void Dispose(bool disposing) {
	    if (disposing && (components != null)) {
		components.Dispose();
		}
	    base.Dispose(disposing);
	    }

	private System.ComponentModel.IContainer components = null;

	/// <summary>
	/// East starts checked and the guide button starts disabled until Options2UI or cmdStart_Click
	/// enables it.
	/// </summary>
	private void InitializeComponent() {
	    this.components = new System.ComponentModel.Container();
	    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAlign));
	    this.optWestStar = new System.Windows.Forms.RadioButton();
	    this.lElevation = new System.Windows.Forms.Label();
	    this.optEastStar = new System.Windows.Forms.RadioButton();
	    this.lAzimut = new System.Windows.Forms.Label();
	    this.chkNotExact = new System.Windows.Forms.CheckBox();
	    this.optMeridianStar = new System.Windows.Forms.RadioButton();
	    this.panel1 = new System.Windows.Forms.Panel();
	    this.panel2 = new System.Windows.Forms.Panel();
	    this.cmdGuide2StartPoint = new System.Windows.Forms.Button();
	    this.imageList1 = new System.Windows.Forms.ImageList(this.components);
	    this.cmdFindStar = new System.Windows.Forms.Button();
	    this.cmdStart = new System.Windows.Forms.Button();
	    this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
	    this.panel1.SuspendLayout();
	    this.panel2.SuspendLayout();
	    this.SuspendLayout();
	    // 
	    // optWestStar
	    // 
	    this.optWestStar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
	    this.optWestStar.Location = new System.Drawing.Point(187, 10);
	    this.optWestStar.Name = "optWestStar";
	    this.optWestStar.Size = new System.Drawing.Size(53, 16);
	    this.optWestStar.TabIndex = 101;
	    this.optWestStar.Text = "Oeste";
	    this.optWestStar.CheckedChanged += new System.EventHandler(this.opt_CheckedChanged);
	    // 
	    // lElevation
	    // 
	    this.lElevation.AutoSize = true;
	    this.lElevation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
	    this.lElevation.Location = new System.Drawing.Point(10, 10);
	    this.lElevation.Name = "lElevation";
	    this.lElevation.Size = new System.Drawing.Size(102, 13);
	    this.lElevation.TabIndex = 99;
	    this.lElevation.Text = "Altura, estrella en el:";
	    // 
	    // optEastStar
	    // 
	    this.optEastStar.Checked = true;
	    this.optEastStar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
	    this.optEastStar.Location = new System.Drawing.Point(141, 10);
	    this.optEastStar.Name = "optEastStar";
	    this.optEastStar.Size = new System.Drawing.Size(50, 16);
	    this.optEastStar.TabIndex = 100;
	    this.optEastStar.TabStop = true;
	    this.optEastStar.Text = "Este";
	    this.optEastStar.CheckedChanged += new System.EventHandler(this.opt_CheckedChanged);
	    // 
	    // lAzimut
	    // 
	    this.lAzimut.AutoSize = true;
	    this.lAzimut.ImeMode = System.Windows.Forms.ImeMode.NoControl;
	    this.lAzimut.Location = new System.Drawing.Point(10, 31);
	    this.lAzimut.Name = "lAzimut";
	    this.lAzimut.Size = new System.Drawing.Size(106, 13);
	    this.lAzimut.TabIndex = 104;
	    this.lAzimut.Text = "Azimut, estrella en el:";
	    // 
	    // chkNotExact
	    // 
	    this.chkNotExact.Dock = System.Windows.Forms.DockStyle.Bottom;
	    this.chkNotExact.Location = new System.Drawing.Point(10, 49);
	    this.chkNotExact.Name = "chkNotExact";
	    this.chkNotExact.Size = new System.Drawing.Size(236, 38);
	    this.chkNotExact.TabIndex = 103;
	    this.chkNotExact.Text = "La estrella no está exactamente en el ángulo, pero el otro eje está corregido";
	    this.chkNotExact.UseVisualStyleBackColor = true;
	    // 
	    // optMeridianStar
	    // 
	    this.optMeridianStar.AutoSize = true;
	    this.optMeridianStar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
	    this.optMeridianStar.Location = new System.Drawing.Point(141, 29);
	    this.optMeridianStar.Name = "optMeridianStar";
	    this.optMeridianStar.Size = new System.Drawing.Size(70, 17);
	    this.optMeridianStar.TabIndex = 102;
	    this.optMeridianStar.Text = "meridiano";
	    this.optMeridianStar.CheckedChanged += new System.EventHandler(this.opt_CheckedChanged);
	    // 
	    // panel1
	    // 
	    this.panel1.Controls.Add(this.lElevation);
	    this.panel1.Controls.Add(this.optWestStar);
	    this.panel1.Controls.Add(this.optMeridianStar);
	    this.panel1.Controls.Add(this.chkNotExact);
	    this.panel1.Controls.Add(this.optEastStar);
	    this.panel1.Controls.Add(this.lAzimut);
	    this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
	    this.panel1.Location = new System.Drawing.Point(0, 0);
	    this.panel1.Name = "panel1";
	    this.panel1.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
	    this.panel1.Size = new System.Drawing.Size(256, 87);
	    this.panel1.TabIndex = 105;
	    // 
	    // panel2
	    // 
	    this.panel2.Controls.Add(this.cmdGuide2StartPoint);
	    this.panel2.Controls.Add(this.cmdFindStar);
	    this.panel2.Controls.Add(this.cmdStart);
	    this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
	    this.panel2.Location = new System.Drawing.Point(0, 87);
	    this.panel2.Name = "panel2";
	    this.panel2.Size = new System.Drawing.Size(256, 39);
	    this.panel2.TabIndex = 106;
	    // 
	    // cmdGuide2StartPoint
	    // 
	    this.cmdGuide2StartPoint.Dock = System.Windows.Forms.DockStyle.Left;
	    this.cmdGuide2StartPoint.Enabled = false;
	    this.cmdGuide2StartPoint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	    this.cmdGuide2StartPoint.ForeColor = System.Drawing.Color.Transparent;
	    this.cmdGuide2StartPoint.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
	    this.cmdGuide2StartPoint.ImageIndex = 3;
	    this.cmdGuide2StartPoint.ImageList = this.imageList1;
	    this.cmdGuide2StartPoint.Location = new System.Drawing.Point(0, 0);
	    this.cmdGuide2StartPoint.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
	    this.cmdGuide2StartPoint.Name = "cmdGuide2StartPoint";
	    this.cmdGuide2StartPoint.Size = new System.Drawing.Size(39, 39);
	    this.cmdGuide2StartPoint.TabIndex = 18;
	    this.cmdGuide2StartPoint.Tag = "iconGuide2Start";
	    this.cmdGuide2StartPoint.UseVisualStyleBackColor = true;
	    this.cmdGuide2StartPoint.Click += new System.EventHandler(this.cmdGuide2StartPoint_Click);
	    // 
	    // imageList1
	    // 
	    this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
	    this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
	    this.imageList1.Images.SetKeyName(0, "ic_find_star_black.png");
	    this.imageList1.Images.SetKeyName(1, "ic_arrow_right_black_36dp.png");
	    this.imageList1.Images.SetKeyName(2, "ic_pause_black.png");
	    this.imageList1.Images.SetKeyName(3, "ic_satart_black.png");
	    // 
	    // cmdFindStar
	    // 
	    this.cmdFindStar.Dock = System.Windows.Forms.DockStyle.Right;
	    this.cmdFindStar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	    this.cmdFindStar.ForeColor = System.Drawing.Color.Transparent;
	    this.cmdFindStar.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
	    this.cmdFindStar.ImageIndex = 0;
	    this.cmdFindStar.ImageList = this.imageList1;
	    this.cmdFindStar.Location = new System.Drawing.Point(178, 0);
	    this.cmdFindStar.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
	    this.cmdFindStar.Name = "cmdFindStar";
	    this.cmdFindStar.Size = new System.Drawing.Size(39, 39);
	    this.cmdFindStar.TabIndex = 16;
	    this.cmdFindStar.Tag = "iconSearchStar";
	    this.cmdFindStar.UseVisualStyleBackColor = true;
	    this.cmdFindStar.Click += new System.EventHandler(this.cmdFindStar_Click);
	    // 
	    // cmdStart
	    // 
	    this.cmdStart.Dock = System.Windows.Forms.DockStyle.Right;
	    this.cmdStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	    this.cmdStart.ForeColor = System.Drawing.Color.Transparent;
	    this.cmdStart.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
	    this.cmdStart.ImageIndex = 1;
	    this.cmdStart.ImageList = this.imageList1;
	    this.cmdStart.Location = new System.Drawing.Point(217, 0);
	    this.cmdStart.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
	    this.cmdStart.Name = "cmdStart";
	    this.cmdStart.Size = new System.Drawing.Size(39, 39);
	    this.cmdStart.TabIndex = 17;
	    this.cmdStart.Tag = "iconPlay";
	    this.cmdStart.UseVisualStyleBackColor = true;
	    this.cmdStart.Click += new System.EventHandler(this.cmdStart_Click);
	    // 
	    // frmAlign
	    // 
	    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	    this.ClientSize = new System.Drawing.Size(256, 126);
	    this.Controls.Add(this.panel1);
	    this.Controls.Add(this.panel2);
	    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
	    this.Name = "frmAlign";
	    this.panel1.ResumeLayout(false);
	    this.panel1.PerformLayout();
	    this.panel2.ResumeLayout(false);
	    this.ResumeLayout(false);

	    }

	/// <summary>
	/// The three buttons are public so the host can reach them directly.
	/// </summary>
	public Button cmdFindStar;
	public Button cmdStart;
	private Label lElevation;
	private Label lAzimut;
	private RadioButton optEastStar;
	private RadioButton optMeridianStar;
	private RadioButton optWestStar;
	private CheckBox chkNotExact;
	private Panel panel1;
	private Panel panel2;
	private ImageList imageList1;
	public Button	cmdGuide2StartPoint;
	private ToolTip toolTip1;
	}
}
