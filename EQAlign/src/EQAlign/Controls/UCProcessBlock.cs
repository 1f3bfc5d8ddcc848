/*
 * A row control that wraps a toggle switch, a description label and three flat buttons, exposes
 * their state through properties and turns their clicks into ProccessBlockEvent notifications
 * carrying the control and a boolean. The window switch button flips the private processVisible
 * flag, redraws its icon through RefreshIcons and then raises OnWindowStateSWitched. Mouse events
 * from the label and inner panels are re-raised as the control's own. OverColor is shared state:
 * RefreshIcons stores the colour it is given, and later redraws reuse it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JCS;
namespace EQAlign.Controls
{
    public partial class UCProcessBlock : UserControl
    {
        public Color TextForeColor {
            get {
                return lDescription.ForeColor;
                }
            set {
                lDescription.ForeColor = value;
                }
            }
        /// <summary>
        /// Optional window-switch icons, which must be Bitmap instances because RefreshIcons casts
        /// them. When the icon for the current state is null, RefreshIcons falls back to imglstDay1
        /// index 1 for on and 0 for off.
        /// </summary>
        public Image ProcessOnImage { get; set; }
        public Image ProcessOffImage { get; set; }
        public string Description {
            get {
                return lDescription.Text; }
            set {
                lDescription.Text = value;
                }
            }
        public bool SwitchState {
            get {
                return processActive.Checked;
                }
            set {
                processActive.Checked = value;
                }
            }
        public bool TonggleVisible {
            get {
                return processActive.Visible;
                }
            set {
                processActive.Visible = value;

                }
            }
        /// <summary>
        /// Whether the process window counts as open. Only ProcessVisible and the window switch
        /// click change it, and RefreshIcons reads it to pick the icon.
        /// </summary>
        bool processVisible = false;
        public bool ConnectButtonVisible {
            get { return cmdConnect.Visible; }
            set { cmdConnect.Visible = value; }
            }
        public bool SetupButtonVisible {
            get { return cmdConfig.Visible; }
            set { cmdConfig.Visible = value; }
            }
        public string ConnectToolTip {
            get {
                return toolTip1.GetToolTip(cmdConnect);
                }
            set {
                toolTip1.SetToolTip(cmdConnect, value);
                }
            }
        public string SetupToolTip {
            get {
                return toolTip1.GetToolTip(cmdConfig);
                }
            set {
                toolTip1.SetToolTip(cmdConfig, value);
                }
            }
        public bool ProcessVisible {
            get {
                return processVisible;
                }
            // Setting this redraws the icon with the last stored OverColor but, unlike the switch
            // click, raises no OnWindowStateSWitched event.
            set {
                processVisible = value;
                RefreshIcons(OverColor);
                }
            }
        /// <summary>
        /// Hover and checked background for the three buttons. It starts as WhiteSmoke and each
        /// RefreshIcons call replaces it.
        /// </summary>
        System.Drawing.Color OverColor = System.Drawing.Color.FromKnownColor(KnownColor.WhiteSmoke);
        public UCProcessBlock()
        {
            InitializeComponent();
            }
        private void windowsState_Click(object sender, EventArgs e){
            // The flag is flipped and the icon redrawn before the event fires, so handlers receive
            // the new state and already see the matching icon.
            processVisible = !processVisible;
            RefreshIcons(OverColor);
          
            if (OnWindowStateSWitched != null) OnWindowStateSWitched(this, processVisible);
            }
        private void processActive_CheckedChanged(object sender, EventArgs e){
            if (OnActiveProcessSWitched != null) OnActiveProcessSWitched(this, processActive.Checked);
            }
        /// <summary>
        /// Multiplies the font size by label width over measured text width. For example, a 12pt
        /// font measuring 200 px in a 100 px label becomes 6pt; height is not considered.
        /// </summary>
        private void scaleFont(Label lab){
            SizeF stringSize = TextRenderer.MeasureText(lab.Text, lab.Font);
            var wRatio = lab.Width / stringSize.Width;
            var newSize = lab.Font.Size * wRatio;
            lab.Font = new Font(lab.Font.FontFamily, newSize, lab.Font.Style);
            }
        /// <summary>
        /// Scales by the ratio of summed width and height: a required 100×20 against a measured
        /// 200×40 halves the size. The returned font is in pixel units, while f.Size is read in f's
        /// own unit.
        /// </summary>
        Font shrinkFontToFit(Font f, string text, SizeF requiredsize)
        {
            SizeF s = TextRenderer.MeasureText(text, f);
            var newSizeF = f.Size * (requiredsize.Width + requiredsize.Height) / (s.Width + s.Height);
            return new Font(f.FontFamily, newSizeF, f.Style, GraphicsUnit.Pixel);
            }
    
        private void lDescription_TextChanged(object sender, EventArgs e)
        {

        }

        private void lDescription_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Child mouse events are passed to the control's own OnMouse methods so subscribers to the
        /// block receive them over the label and panels. The coordinates in e stay relative to the
        /// child that raised them.
        /// </summary>
        private void mouseDown(object sender, MouseEventArgs e){
            OnMouseDown(e);
        }

        private void mouseMove(object sender, MouseEventArgs e){
            OnMouseMove(e);
        }

        private void mouseUp(object sender, MouseEventArgs e){
            OnMouseUp(e);
        }

        private void mouseLeave(object sender, EventArgs e){
            OnMouseLeave(e);
        }
        /// <summary>
        /// Each event passes this control and a flag: the toggle's Checked value, the new
        /// processVisible value, or true for the connect and setup buttons.
        /// </summary>
        public event ProccessBlockEvent OnActiveProcessSWitched;
        public event ProccessBlockEvent OnWindowStateSWitched;
        public event ProccessBlockEvent OnConnectClick;
        public event ProccessBlockEvent OnSetupClick;
        private void cmdConnect_Click(object sender, EventArgs e)
        {
            if (OnConnectClick!=null) OnConnectClick(this, true);
            }

        private void cmdConfig_Click(object sender, EventArgs e)
        {
            if (OnSetupClick != null) OnSetupClick(this, true);
            }
        /// <summary>
        /// The icon follows processVisible. The given colour is stored and applied to the flat
        /// hover and checked backgrounds of all three buttons, then the control is invalidated so
        /// it repaints.
        /// </summary>
        public void RefreshIcons(System.Drawing.Color overColor){
            Bitmap pImage = processVisible ? (Bitmap)ProcessOnImage : (Bitmap)ProcessOffImage;
            if (pImage != null) 
                cmdWindowSwitch.Image = pImage;
             else
                cmdWindowSwitch.ImageIndex = processVisible ? 1 : 0;
                
            OverColor = overColor;
            cmdConnect.FlatAppearance.CheckedBackColor = overColor;
            cmdConnect.FlatAppearance.MouseOverBackColor = overColor;
            cmdConfig.FlatAppearance.CheckedBackColor = overColor;
            cmdConfig.FlatAppearance.MouseOverBackColor = overColor;
            cmdWindowSwitch.FlatAppearance.CheckedBackColor = overColor;
            cmdWindowSwitch.FlatAppearance.MouseOverBackColor = overColor;
            this.Invalidate();
            }

        private void lDescription_MouseHover(object sender, EventArgs e)
        {

        }
    }
    }
