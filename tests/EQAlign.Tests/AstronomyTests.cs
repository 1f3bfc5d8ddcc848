/*
 * Checks the astronomy helpers against known values. CoordsTime's Julian day, sidereal time and
 * equatorial-to-horizontal conversion are compared with worked examples. The degree and hour text
 * of Grades and Hours is checked, as are TelescopePointingModel's fit of a constant offset, its
 * automatic rejection and its Average. Each test builds its own objects, so nothing is shared.
 */
using System;
using RENLALIO.Astronomy;
using Xunit;

namespace EQAlign.Tests
{
    public class AstronomyTests
    {
        // Meeus, Astronomical Algorithms, examples 7.a, 12.a and 13.b (Washington, longitude west-positive).
        [Fact]
        public void CoordsTimeJulianDaySiderealTimeAndHorizontal()
        {
            var ct = new CoordsTime();
            // Arguments run day, month, year, hours: 4.81 October 1957 gives JD 2436116.31.
            // SideralTime takes 10 April 1987 and must give 13h10m46.3668s, to 0.0005 hours, about
            // 1.8 seconds.
            ct.Observatory = new ObservatoryLocation { ObsLatitude = 38.921389, ObsLongitude = 0 };
            Assert.Equal(2436116.31, ct.JulianDay(4, 10, 1957, 0.81 * 24), 2);
            Assert.Equal(13 + 10 / 60.0 + 46.3668 / 3600, ct.SideralTime(10, 4, 1987), 3);

            ct.Observatory = new ObservatoryLocation { ObsLatitude = 38.921389, ObsLongitude = 77.065556 };
            // 19h21m UT on 10 April 1987. The star is at RA 23h09m16.641s and Dec −6°43'11.61".
            double jd = ct.JulianDay(10, 4, 1987, 19 + 21 / 60.0);
            double az = 0, alt = 0;
            ct.Equatorial2Horizontal(jd, 23 + 9 / 60.0 + 16.641 / 3600, -(6 + 43 / 60.0 + 11.61 / 3600), ref az, ref alt);
            // The worked azimuth of 68.0337 is counted from south, so adding 180 means the code
            // counts from north. The altitude window below, 0.02 to 0.1 degrees, is 1.2 to 6
            // arcminutes.
            Assert.Equal(68.0337 + 180, az, 1);
            // Refraction lifts the geometric 15.1249 degrees by a few arcminutes.
            Assert.InRange(alt - 15.1249, 0.02, 0.1);
        }

        [Fact]
        public void AnglesAndTimesCarryRoundedSeconds()
        {
            // 1.7 degrees is exactly 1°42'. Below, 9.7/3600 hours is 9.7 seconds, which must show
            // as 10.
            Assert.Equal("+01º42'00''", Grades.ToString(1.7));
            Assert.Equal("00h00m10s", Hours.ToString(9.7 / 3600));
        }

        /// <summary>
        /// Right ascension in hours, declination in degrees.
        /// </summary>
        static EquatorialCoords Eq(double ra, double dec) => new EquatorialCoords(ra, dec);

        [Fact]
        public void PointingModelRemovesAConstantOffset()
        {
            var model = new TelescopePointingModel();
            var t = new DateTime(2024, 3, 1, 22, 0, 0, DateTimeKind.Utc);
            double dRa = 0.01, dDec = 0.2; // hours, degrees
            double[,] sky = { { 2, 10 }, { 5, 40 }, { 8, 60 }, { 11, 20 }, { 4, -10 }, { 7, 30 } };
            // Each sync passes the telescope's reading, offset by dRa and dDec, then the true sky
            // position. All six must be accepted.
            for (int i = 0; i < sky.GetLength(0); i++)
                Assert.True(model.Sync(Eq(sky[i, 0] - dRa, sky[i, 1] - dDec), Eq(sky[i, 0], sky[i, 1]), t));

            var p = Eq(6, 25);
            // The point is corrected in place, from the sky position to what the telescope would
            // read: 6h, +25° becomes 5.99h, +24.8°. The checks allow 0.00005 hours and 0.0005
            // degrees.
            model.CorrectCoordinates(p, t);
            Assert.Equal(6 - dRa, p.RightAscension, 4);
            Assert.Equal(25 - dDec, p.Declination, 3);
            Assert.True(model.Average < 1, "residuals in arcseconds");

            // Automatic rejection refuses a point 72'' off in Dec, whose error is negative, and
            // SetReject replays the points at the model's own site.
            var rejecting = new TelescopePointingModel { Observatory = new ObservatoryLocation { ObsLatitude = 40, ObsLongitude = 60 } };
            for (int i = 0; i < sky.GetLength(0); i++)
                rejecting.Sync(Eq(sky[i, 0] - dRa, sky[i, 1] - dDec), Eq(sky[i, 0], sky[i, 1]), t);
            // Rejection is switched on only after the six good points, so all of them stay. The
            // next sync is 0.001 degrees, or 3.6 arcseconds, off in Dec and must be accepted.
            rejecting.autoReject = true;
            Assert.True(rejecting.Sync(Eq(6 - dRa, 25 - dDec + 0.001), Eq(6, 25), t));
            Assert.False(rejecting.Sync(Eq(6 - dRa, 25 - dDec + 0.02), Eq(6, 25), t));
            // The first point's hour angle at t is taken before SetReject and must be the same
            // after it, to nine decimals.
            double ha = rejecting.points[0].telescopeCoord.GetHourAngle(t);
            rejecting.SetReject(true, 30, 20);
            Assert.Equal(ha, rejecting.points[0].telescopeCoord.GetHourAngle(t), 9);
        }

        [Fact]
        public void PointingModelAverageIsTheMeanResidual()
        {
            var model = new TelescopePointingModel();
            var t = new DateTime(2024, 3, 1, 22, 0, 0, DateTimeKind.Utc);
            // Five syncs with offsets of different sizes and signs, so the residuals differ from
            // point to point.
            model.Sync(Eq(2, 10), Eq(2.01, 10.1), t);
            model.Sync(Eq(5, 40), Eq(5.02, 40.3), t);
            model.Sync(Eq(8, 60), Eq(8.0, 59.8), t);
            model.Sync(Eq(11, 20), Eq(11.03, 20.2), t);
            model.Sync(Eq(4, -10), Eq(3.99, -10.1), t);
            // Recomputes each point's residual as the root of the sum of the squared RA and Dec
            // errors. The sum must exceed 1, so the residuals are not all near zero, and Average
            // must be their mean over the five points.
            double sum = 0;
            foreach (var point in model.points)
                sum += Math.Sqrt(point.errorRA * point.errorRA + point.errorDC * point.errorDC);
            Assert.True(sum > 1);
            Assert.Equal(sum / 5, model.Average, 6);
        }
    }
}
