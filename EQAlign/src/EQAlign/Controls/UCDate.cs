/*
 * Shows four readouts for either the present moment or, when Diferido is set, the stored
 * ChartDate: local date and time, universal time, Julian day, and the sidereal time derived from
 * that Julian day. SetUILanguage replaces the four captions with strings from the message server.
 * UpdateData recomputes every value on each call, using one CoordsTime instance kept for the
 * control's lifetime.
 */
using RENLALIO.Astronomy;
using System;
using System.Windows.Forms;
namespace EQAlign.Controls
{
    public partial class UCDate : UserControl
    {
        CoordsTime              tm;
        public bool             Diferido { get; set; }
        public DateTime         ChartDate { get; set; }
        public UCDate()
        {
            InitializeComponent();
            Diferido = false;
            tm = new CoordsTime();
        }
        public void SetUILanguage(MessageServer messages)
        {
            labelJD.Text = messages.getString("_sky_julday") + ":";
            labelHL.Text = messages.getString("_sky_lhour") + ":";
            labelUT.Text = messages.getString("_sky_lutime") + ":";
            labelHS.Text = messages.getString("_sky_lst") + ":";
        }
        public void UpdateData()
        {
            DateTime ahora = DateTime.Now.ToLocalTime();
            // ChartDate goes through ToLocalTime, so a UTC value is shifted to local time before
            // display.
            if (Diferido) ahora = ChartDate.ToLocalTime();
            DateTime utahora = ahora.ToUniversalTime();
            lHL.Text = ahora.ToString("d/MM/yyyy") + " " + Hours.ToString(ahora.Hour + (double)ahora.Minute / 60.0 + (double)ahora.Second / 3600.0, true, true, false);
            // Fractional hours: 22:22:30 gives 22 + 22/60 + 30/3600 = 22.375. The same value feeds
            // both the UT label and JulianDay.
            double uttime = utahora.Hour + (double)utahora.Minute / 60.0 + (double)utahora.Second / 3600.0;
            lUT.Text = utahora.ToString("d/MM/yyyy") + " " + Hours.ToString(uttime, true, true, false);
            double jd = tm.JulianDay(utahora.Day, utahora.Month, utahora.Year, uttime);
            lJD.Text = $"{jd:0.00000}";
            lHS.Text = Hours.ToString(tm.SideralTime(jd), true, true, false);
        }
    }
}
