/*
 * Sets the colours and icons of the base skin for daylight use: grey backgrounds, white and light
 * grey text, blue for R.A. and orange for Dec. Each icon field gets a flat grey square of its
 * size.
 */
using System.Drawing;

namespace EQAlign.Skin
{
    /// <summary>
    /// The skin for daylight: dark grey bars with light text. The icons are flat grey placeholders
    /// of their sizes (16, 32 and 42 pixels), as the art is not in the repo.
    /// </summary>
    public class RENLALIODaySkin : RENLALIOSkin
    {
        /// <summary>
        /// The night skin derives from this class, so this constructor runs first there too, and
        /// whatever the night skin leaves unset, such as the icons, keeps the values set here.
        /// </summary>
        public RENLALIODaySkin()
        {
            HeatherForeColor = Color.White;
            TextForeColor = Color.Gainsboro;
            RAForeColor = Color.DeepSkyBlue;
            DECForeColor = Color.Orange;
            HeatherBackground = Color.FromArgb(45, 45, 48);
            BarBackground = Color.FromArgb(62, 62, 66);
            GeneralBackground = Color.FromArgb(37, 37, 38);
            ButtonCheckedBackground = Color.FromArgb(0, 122, 204);
            ProjectionBackground = Color.FromArgb(15, 20, 40);
            colorRemark = Color.Gold;
            colorProccess = Color.LightGreen;
            colorCntrlTxt = Color.White;
            colorCntrlBk = Color.FromArgb(51, 51, 55);
            ScrollThumbColor = Color.FromArgb(104, 104, 104);
            ScrollArrowColor = Color.Gainsboro;
            ScrollArrowBorderColor = Color.FromArgb(62, 62, 66);
            ScrollTrackColor = Color.FromArgb(37, 37, 38);
            ScrollBackgroundColor = Color.FromArgb(45, 45, 48);

            iconBack42 = Blank(42);
            // A chained assignment gives every field in the chain one shared Bitmap, so here five
            // fields hold the same 32-pixel image, and disposing it through one field disposes it
            // for all.
            iconRefresh32 = iconSettings32 = iconExit32 = iconUIOff32 = iconUIOn32 = Blank(32);
            iconDevices16 = iconDevSettings16 = Blank(16);
            iconPadUp = iconPadDwn = iconPadRight = iconPadLeft = iconPadHalt = Blank(24);
            synkIcon = getCoordIcon = gotoIcon = haltIcon = Blank(16);
            iconOneShoot = iconContinueShoot = iconZoomIn = iconZoomOut = iconRestoreZoom = iconRestoreCrop = Blank(24);
            iconReticle = iconCalibAngle = iconCalibPulses = iconAutoguide = iconFilterWheel = iconSave = Blank(24);
            iconAlign = iconSolve = iconCancelSolve = iconDSO = iconLoadImage = iconDarkFrame = iconSelectFolder = Blank(24);
            iconOk = iconPause = iconGuide2Start = iconSearchStar = Blank(24);
            iconSelectFolderMin = iconSaveMin = iconAddMin = iconDeleteMin = Blank(16);
        }

        /// <summary>
        /// Returns a new size-by-size bitmap filled with DimGray; the caller owns it, and derived
        /// skins can reuse it.
        /// </summary>
        protected static Image Blank(int size)
        {
            Bitmap bmp = new Bitmap(size, size);
            // The Graphics is disposed straight after the fill, while the bitmap itself is
            // returned.
            using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.DimGray);
            return bmp;
        }
    }
}
