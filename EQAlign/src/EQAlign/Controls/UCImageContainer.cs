/*
 * Shows a bitmap at a chosen zoom in a picture box with custom scroll bars, and reports mouse
 * positions in image pixels to the host through events. Zoom, the two scroll values and a focus
 * point in image pixels are shared state: SetScroll turns zoom and focus point into scroll values,
 * the scroll handlers turn scroll values back into a focus point, and ShowImage renders only the
 * visible part into a reusable buffer bitmap. A right-button drag draws an XOR frame on screen
 * and, on release, becomes a subframe rectangle in image pixels. A shift-release recenters the
 * view on the clicked point.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using RENLALIO.Projection;
using EQAlign.Skin;

namespace EQAlign.controls
{
    public partial class UCImageContainer : UserControl
    {
        #region fields
        public string Id;
        /// <summary>
        /// Set while the image or view is being rebuilt, so the host can test it.
        /// </summary>
        public bool busy = false;

        Bitmap image;
        bool subframe = false;
        Rectangle subframeRegion;
        public bool keyControl, keyShift, keyAlt;
        public bool ShowReticle, ShowAxis, ShowNSEO;
        bool canSubframe;

        /// <summary>
        /// Render buffer given to pbImage, sized to the visible part of the zoomed image.
        /// </summary>
        Bitmap bImgShow = null;
        /// <summary>
        /// The scroll handlers act only while this is true; SetScroll clears it while it sets the
        /// bars.
        /// </summary>
        bool bsem = false;
        float zoom;
        /// <summary>
        /// View centre in image pixels, which SetScroll keeps in the middle of the view.
        /// </summary>
        Point focusPoint;
        /// <summary>
        /// cropInit and cropEnd are in zoomed content pixels (mouse position plus scroll), not
        /// image pixels.
        /// </summary>
        PointF cropInit;
        PointF cropEnd;
        PointF currentPoint;

        public bool cropOn = false;

        RENLALIO.Astronomy.CoordsTime prj;
        #endregion fields

        #region constructors
        public UCImageContainer()
        {
            InitializeComponent();

            zoom = 1;

            hScroll.Value = 0;
            vScroll.Value = 0;

            prj = new RENLALIO.Astronomy.CoordsTime();
            SetCameraAngle(0,1); //default

            Id = "img";

            cropInit = new PointF(0, 0);
            cropEnd = new PointF(0, 0);
            currentPoint = new PointF(0, 0);

            canSubframe = true;
        }

        /// <summary>
        /// Repaints the scroll bars at once so the new border colour shows.
        /// </summary>
        public void ApplySkin(RENLALIOSkin skin) {
            BackgroundColor = skin.HeatherBackground;
            vScroll.BorderColor = skin.HeatherBackground;
            hScroll.BorderColor = skin.HeatherBackground;
        
            vScroll.Invalidate();
            hScroll.Invalidate();
        }
        #endregion constructors 

        #region events
        public event UserImgClick UserImageClick;
        public event UserImgClick UserImageMove;
        public event EventHandler UserProps;
        public event SubFrameTacked UserSubFrameTacked;
        public event MouseEventHandler UserDoubleClick;
        #endregion events

        #region properties
        public Bitmap Image {
            get {
                return image;
            }
            // The previous bitmap is disposed here, so the control owns each assigned bitmap and
            // the caller must not use the old one afterwards.
            set {
                
                busy = true;
                if (image != null) image.Dispose();
                image = value;
                SetFocusPoint();
                if (image != null) ShowImage();
                SetFocusPoint();
                busy = false;
            }
        }

        public bool CanSubFrame {
            set { canSubframe = value; }
        }

        public Rectangle SubframeRegion { 
            get {
                return subframeRegion;
            }
            set {
                subframeRegion = value;
            }
        }

        public Color BackgroundColor
        {
            set
            {
                pbImage.BackColor = value;
            }
        }

        public bool SubFrame { 
            get {
                return subframe;
            }
            set {
                subframe = value;
            }
        }
        #endregion properties

        #region public methods
        public void ZoomIn()
        {
            // Steps of 0.1 up to 1x and 0.5 above, e.g. 1.0 becomes 1.1, 1.1 becomes 1.6; growth
            // stops once zoom passes 20.
            if (image == null || zoom > 20) return;
            if (zoom > 1f)
                zoom += 0.5f;
            else
                zoom += 0.1f;
            SetScroll();
        }

        public void ZoomOut()
        {
            if (image == null || zoom <= 0.1) return;
            if (zoom > 1f)
                zoom -= 0.5f;
            else
                zoom -= 0.1f;
            // Keeps the factor at least 0.1 after a step.
            if (zoom < 0.1) zoom = 0.1f;

            SetScroll();
        }

        public void ResetZoom() {
            zoom = 1f;
            hScroll.Value = 0;
            vScroll.Value = 0;
            SetFocusPoint();
            SetScroll();
        }

        public void SetFocusPoint(int x, int y)
        {
            focusPoint = new Point(x,y);
            SetScroll();
        }

        /// <summary>
        /// Brings the angle into 0 to 360 degrees, then stores it in radians.
        /// </summary>
        public void SetCameraAngle(double angle, double InvertDecAxis) {
            while (angle < 0) angle += 360;
            while (angle > 360) angle -= 360;
            prj.CameraAngle = angle * Math.PI / 180;
            prj.InvertDCAxis = InvertDecAxis;
        }
        #endregion public methods
        #region private methods

        void SetScroll()
        {
            busy = true;
            if (image == null) return;
            bsem = false;
            // Pixels of zoomed image that stick out past the view; zero or more means the bar is
            // needed.
            int dx = (int)(zoom * image.Width) - pbImage.Width;
            if (dx >= 0)
            {
                hScroll.Maximum = dx;
                hScroll.LargeChange = dx / 3;
                hScroll.SmallChange = 5;
                int vx = (int)(focusPoint.X * zoom);
                // Centres the focus point: image 1000 wide at zoom 2 in a 400 wide view gives dx =
                // 1600; focus x 500 gives vx 1000 and value 800, while focus x 950 gives 1700,
                // clamped to 2000 - 400 = 1600. If vx is below half the view, the value is left
                // unchanged.
                if (vx >= pbImage.Width / 2)
                {
                    hScroll.Value = vx - pbImage.Width / 2;
                    if (hScroll.Value + pbImage.Width > zoom * image.Width && zoom * image.Width > pbImage.Width)
                        hScroll.Value = (int)(zoom * image.Width - pbImage.Width);
                }
                hScroll.Enabled = true;
            }
            else
            {
                // The zoomed image fits, so scrolling is reset.
                hScroll.Value = 0;
                hScroll.Maximum = 1;
            }
            int dy = (int)(zoom * image.Height) - pbImage.Height;
            if (dy >= 0)
            {
                vScroll.Maximum = dy;
                vScroll.LargeChange = dy / 3;
                vScroll.SmallChange = 5;
                int vy = (int)(focusPoint.Y * zoom);
                if (vy > pbImage.Height / 2)
                {
                    vScroll.Value = vy - pbImage.Height / 2;
                    if (vScroll.Value + pbImage.Height > zoom * image.Height && zoom * image.Height > pbImage.Height)
                        vScroll.Value = (int)(zoom * image.Height - pbImage.Height);
                }
                vScroll.Enabled = true;
            }
            else
            {
                vScroll.Value = 0;
                vScroll.Maximum = 1;
            }
            ShowImage();
            bsem = true;
            busy = false;
        }

        void ShowImageUps()
        {
            bImgShow = image;
            pbImage.Image = bImgShow;
        }

        void ShowImage()
        {
            busy = true;
            // A collapsed view draws nothing.
            if (pbImage.Width == 0 || pbImage.Height == 0) return;
            if (bImgShow == null)
                bImgShow = new Bitmap(pbImage.Width, pbImage.Height);
            // Half of the visible width, doubled below, so the buffer size is always even and
            // never larger than the view.
            int iwidth = (int)Math.Min(pbImage.Width, zoom * image.Width - hScroll.Value) / 2;
            int iheight = (int)Math.Min(pbImage.Height, zoom * image.Height - vScroll.Value) / 2;
            if (bImgShow.Width != iwidth * 2 || bImgShow.Height != iheight * 2)
            {
                bImgShow.Dispose();
                bImgShow = new Bitmap(iwidth * 2, iheight * 2);
            }

            using (Graphics g = Graphics.FromImage(bImgShow))
            {
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.Clear(Color.FromKnownColor(KnownColor.Control));

                int width = (int)(zoom * image.Width);
                int height = (int)(zoom * image.Height);

                // The whole scaled image is drawn offset by the scroll values; only the part
                // inside the buffer lands on it.
                g.DrawImage(image, new Rectangle(-hScroll.Value, -vScroll.Value, width, height));

                // Dividing by zoom turns the crop corners from content pixels into image pixels
                // for the label.
                if (cropOn)
                {   
                    g.DrawString(
                        "Crop (" + (cropInit.X / zoom).ToString("F0") + "," + (cropInit.Y / zoom).ToString("F0") + 
                        "," + (cropEnd.X / zoom).ToString("F0") + "," + (cropEnd.Y / zoom).ToString("F0") + ")",
                        new Font("Arial", 10), 
                        new SolidBrush(Color.White), 
                        new PointF(10,10));
                }
            }
            pbImage.Image = bImgShow;
            busy = false;
        }

        void UCImageContainer_Resize(object sender, EventArgs e)
        {
            if (image == null || pbImage.Width == 0 || pbImage.Height == 0) return;
            if (bImgShow != null) bImgShow.Dispose();
            // A buffer at the new view size, then scroll ranges and focus are recomputed; any
            // exception from SetScroll is swallowed.
            bImgShow = new Bitmap(pbImage.Width, pbImage.Height);
            try {
                SetScroll();
            } catch {}
        }

        void vScroll_Scroll(object sender, ScrollEventArgs e)
        {
            if (bsem)
            {
                // The new scroll value decides the focus point before redrawing.
                SetFocusPoint();
                ShowImage();
            }
        }

        void hScroll_Scroll(object sender, ScrollEventArgs e)
        {
            if (bsem)
            {
                SetFocusPoint();
                ShowImage();
            }
        }

        /// <summary>
        /// Sets focusPoint to the centre of the visible area in image pixels: zoom 2, value 800,
        /// view 400, zoomed width 2000 gives dX = 200 and x = (800 + 200) / 2 = 500.
        /// </summary>
        void SetFocusPoint()
        {
            if (image == null) return;
            int dX = (int)Math.Min(pbImage.Width, zoom * image.Width - hScroll.Value) / 2;
            int dY = (int)Math.Min(pbImage.Height, zoom * image.Height - vScroll.Value) / 2;
            focusPoint = new Point(
                (int)Math.Round((hScroll.Value + dX) / zoom), 
                (int)Math.Round((vScroll.Value + dY) / zoom));
        }

        void pbImage_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the right button starts a crop, and only if subframing is allowed.
            if (e.Button == MouseButtons.Right && canSubframe) CropInit(e);
        }

        void pbImage_MouseMove(object sender, MouseEventArgs e)
        {   
            if (cropOn) CropMove(e);
            else { 
                 // Control position to image pixels: add the scroll value, divide by zoom.
                 currentPoint.X = (float)Math.Round((e.X + hScroll.Value) / (double)zoom, 0);
                 currentPoint.Y = (float)Math.Round((e.Y + vScroll.Value) / (double)zoom, 0);
                if (UserImageMove != null)
                    UserImageMove(this, (int)currentPoint.X, (int)currentPoint.Y);
            }
        }

        void pbImage_MouseUp(object sender, MouseEventArgs e)
        {
            if (cropOn) CropEnd(e);
            else
            {
                int x = (int)Math.Round((e.X + hScroll.Value) / (double)zoom, 0);
                int y = (int)Math.Round((e.Y + vScroll.Value) / (double)zoom, 0);
                // keyShift is a public field the host keeps in step with the Shift key.
                if (keyShift) {
                    focusPoint = new Point(x, y);
                    SetScroll();
                }
                else if (UserImageClick != null)
                    UserImageClick(this, x, y);
            }
        }

        /// <summary>
        /// Both corners start at the press point, so the first frame is 1 by 1.
        /// </summary>
        void CropInit(MouseEventArgs e)
        {   
            float X = (int)Math.Round((double)(e.X + hScroll.Value), 0);
            float Y = (int)Math.Round((double)(e.Y + vScroll.Value), 0);

            cropInit = new PointF(X,Y);
            cropEnd = new PointF(X, Y);
            
            cropOn = true;
        }

        void CropMove(MouseEventArgs e)
        {
            if(cropOn)
            {
                Point P1 = new Point(0, 0), P2 = new Point(0, 0);
                using (Graphics g = pbImage.CreateGraphics())
                {
                    // DrawReversibleFrame inverts the screen, so drawing the old frame again
                    // erases it before the new end is stored and drawn.
                    DrawFrame(g, ref P1, ref P2);
                    float X = (int)Math.Round((double)(e.X + hScroll.Value), 0);
                    float Y = (int)Math.Round((double)(e.Y + vScroll.Value), 0);
                    
                    cropEnd = new PointF(X, Y);
                    DrawFrame(g, ref P1, ref P2);
                }
            }
            
        }

        void CropEnd(MouseEventArgs e)
        {
            if (cropOn)
            {
                Point P1 = new Point(0, 0), P2 = new Point(0, 0);
                using (Graphics g = pbImage.CreateGraphics())
                {
                    // Erases the last frame and returns its top-left (P1) and size (P2) in content
                    // pixels.
                    DrawFrame(g, ref P1, ref P2);
                }

                if (image == null)
                {
                    cropOn = false;
                    return;
                }

                // To image pixels, with the origin clamped at zero and the size kept inside the
                // image: zoom 2, P1 (100, 60), P2 (41, 21) gives origin (50, 30) and size (20,
                // 10).
                P1.X = (int)Math.Max(P1.X / zoom, 0);
                P1.Y = (int)Math.Max(P1.Y / zoom, 0);
                P2.X = (int)Math.Min(P2.X / zoom, image.Width - P1.X);
                P2.Y = (int)Math.Min(P2.Y / zoom, image.Height - P1.Y);
                
                // The fields of P2 are the width and height here, not a second corner.
                subframeRegion = new Rectangle(P1.X, P1.Y, P2.X, P2.Y);
                Console.WriteLine(subframeRegion.ToString());
                subframe = true;
                cropOn = false;
                
                if(UserSubFrameTacked != null)
                    UserSubFrameTacked(this, subframeRegion); 
            }
        }

        void DrawFrame(Graphics g, ref Point sp, ref Point wa)
        { 
            // sp gets the top-left corner and wa the width and height, both inclusive of the end
            // pixels.
            sp = new Point((int)Math.Min(cropInit.X,cropEnd.X),(int)Math.Min(cropInit.Y,cropEnd.Y));
            wa = new Point((int)Math.Abs(cropEnd.X - cropInit.X) + 1, (int)Math.Abs(cropEnd.Y - cropInit.Y) + 1);
            
            Point PS = new Point(sp.X - hScroll.Value, sp.Y - vScroll.Value);
            // Reversible frames are drawn in screen coordinates, so the view-relative corner is
            // converted.
            Point PC = PointToScreen(PS);
            ControlPaint.DrawReversibleFrame(new Rectangle(PC.X, PC.Y, wa.X, wa.Y), Color.White, FrameStyle.Dashed);
        }

        void cmdProps_Click(object sender, EventArgs e)
        {
            if(UserProps !=null)
                UserProps(this, new EventArgs());
        }

        void pbImage_DoubleClick(object sender, EventArgs e)
        {
            if (UserDoubleClick != null) {
                // The position is the last one MouseMove recorded, in image pixels, and it is not
                // updated while cropping; the button is always reported as Right with two clicks.
                MouseEventArgs ev = new MouseEventArgs(MouseButtons.Right, 2, (int)currentPoint.X, (int)currentPoint.Y, 0);
                UserDoubleClick(this, ev);
            }
        }

        #endregion private methods
    }


}
