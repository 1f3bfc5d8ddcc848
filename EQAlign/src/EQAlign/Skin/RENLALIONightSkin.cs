/*
 * Overrides the day skin's colours with dim reds on black, keeping its icons, which the base
 * constructor has already made before these assignments run.
 */
using System.Drawing;

namespace EQAlign.Skin
{
    /// <summary>
    /// The skin for the night: dim red on black, which keeps the eyes adapted to the dark.
    /// </summary>
    public class RENLALIONightSkin : RENLALIODaySkin
    {
        public RENLALIONightSkin()
        {
            // Each colour here keeps green and blue at 60 or below, so the screen shows nothing
            // white or blue.
            HeatherForeColor = Color.FromArgb(220, 40, 40);
            TextForeColor = Color.FromArgb(180, 30, 30);
            RAForeColor = Color.FromArgb(200, 60, 60);
            DECForeColor = Color.FromArgb(160, 20, 20);
            HeatherBackground = Color.Black;
            BarBackground = Color.FromArgb(20, 0, 0);
            GeneralBackground = Color.Black;
            ButtonCheckedBackground = Color.FromArgb(90, 0, 0);
            ProjectionBackground = Color.Black;
            colorRemark = Color.FromArgb(255, 60, 60);
            colorProccess = Color.FromArgb(200, 0, 0);
            colorCntrlTxt = Color.FromArgb(200, 30, 30);
            colorCntrlBk = Color.FromArgb(15, 0, 0);
            ScrollThumbColor = Color.FromArgb(90, 0, 0);
            ScrollArrowColor = Color.FromArgb(160, 20, 20);
            ScrollArrowBorderColor = Color.FromArgb(40, 0, 0);
            ScrollTrackColor = Color.Black;
            ScrollBackgroundColor = Color.Black;
        }
    }
}
