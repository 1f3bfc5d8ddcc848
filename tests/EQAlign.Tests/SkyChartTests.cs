/*
 * Checks a planisphere drawn by Projection. Vega, precessed to the chart's Julian day and turned
 * into altitude and azimuth, must show as a bright pixel where the zenith-centred projection
 * places it. LocateObject at that pixel must return Vega. DrawTarget must then paint an injected
 * survey image around it, brighter on its east side.
 */
using System;
using System.Drawing;
using RENLALIO.Astronomy;
using RENLALIO.Astronomy.Ephemerids;
using RENLALIO.Projection;
using Xunit;

namespace EQAlign.Tests
{
    public class SkyChartTests
    {
        static readonly ObservatoryLocation Teide = new ObservatoryLocation { ObsLatitude = 28.3003, ObsLongitude = 16.5097 };

        [Fact]
        public void ChartPlacesAndFindsVega()
        {
            var chart = new Projection { Observatory = Teide, Database = DataTests.Database() };
            chart.ProjectionType = eProjectionType.Planisphaerium;
            var ct = new CoordsTime { Observatory = Teide };
            // The same jd feeds drawing, precession and lookup, so all three agree on the sky.
            double jd = ct.JulianDay(1, 8, 2024, 22);   // Vega near the zenith
            Bitmap bmp = chart.getGraph(jd, 600, 600, 1);

            PStar vega = null;
            RENLALIO.Database.eqDatabase db = DataTests.Database();
            db.getObject("Vega", ref vega);
            double ra = 0, dec = 0, az = 0, alt = 0;
            // 2451545.0 is the J2000 epoch, the epoch the test assumes for the stored catalogue
            // coordinates.
            ct.Precession(2451545.0, jd, vega.RA, vega.DC, ref ra, ref dec);
            ct.Equatorial2Horizontal(jd, ra, dec, ref az, ref alt);
            Assert.True(alt > 60);
            // Zenith at the centre, north up, east left; the horizon 296 pixels away.
            double r = 296 * Math.Tan((90 - alt) / 2 * Math.PI / 180);
            // r = 296·tan((90−alt)/2): alt 90 gives 0, the centre, and alt 0 gives 296·tan 45° =
            // 296. Subtracting r·sin az puts east (az 90) to the left, and subtracting r·cos az
            // puts north (az 0) up.
            int x = (int)Math.Round(300 - r * Math.Sin(az * Math.PI / 180));
            int y = (int)Math.Round(300 - r * Math.Cos(az * Math.PI / 180));
            Assert.True(bmp.GetPixel(x, y).GetBrightness() > 0.8, "no star at " + x + "," + y);

            PStar cursor = null;
            PStar found = chart.LocateObject(jd, x, y, ref cursor);
            Assert.Equal("Vega", found.Name);
            // The cursor must carry the same date-precessed RA, to one decimal.
            Assert.Equal(ra, cursor.DateRA, 1);

            // The survey image, a gradient from west to east, fills the target circle at any scale.
            var survey = new RENLALIO.Imaging.FloatImage(120, 120, 1);
            // Each pixel equals its column, 0 to 119, so brightness rises from west to east.
            for (int i = 0; i < survey.Count; i++) survey.Data[i] = i % 120;
            // The private dss field is set by reflection, so no survey download is needed.
            typeof(Projection).GetField("dss", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(chart, new ESODigitizedSkySurvey { Image = survey });
            chart.Target = found;
            chart.DrawTarget(jd, ref bmp, true);
            Color west = bmp.GetPixel(x - 16, y), east = bmp.GetPixel(x + 16, y);
            // Equal red and blue show the survey is drawn in grey.
            Assert.True(east.R == east.B && east.GetBrightness() > west.GetBrightness() + 0.3, west + " " + east);
        }

    }
}
