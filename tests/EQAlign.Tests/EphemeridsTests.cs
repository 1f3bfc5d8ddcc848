/*
 * Checks the ephemeris code against worked examples and the MPC readers against sample comet and
 * asteroid files in the test Data folder. Near scales the RA difference by cos(dec), so it
 * measures angle on the sky, and its one-arcminute limit means the same at any declination.
 */
using System;
using System.IO;
using RENLALIO.Astronomy.Astrometry;
using RENLALIO.Astronomy.Ephemerids;
using Xunit;

namespace EQAlign.Tests
{
    // Worked examples of Meeus, Astronomical Algorithms (2nd ed.): 25.a, 47.a, 33.a and 33.b.
    public class EphemeridsTests
    {
        static string Data(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);

        // Within one arcminute.
        static void Near(double raDegrees, double decDegrees, double raHours, double dec)
        {
            // Example: an RA error of 0.001 h is 0.015°; at dec 60° it becomes 0.0075° on the sky,
            // 0.45 arcminutes, inside the limit.
            double dra = (raHours * 15 - raDegrees) * Math.Cos(dec * Math.PI / 180);
            Assert.True(Math.Abs(dra) < 1 / 60.0, "RA off by " + dra * 60 + "'");
            Assert.True(Math.Abs(dec - decDegrees) < 1 / 60.0, "Dec off by " + (dec - decDegrees) * 60 + "'");
        }

        [Fact]
        public void SunMoonAndVenusMatchWorkedExamples()
        {
            // Julian dates ending in .5 fall at 0h UT; each body is compared with its example's
            // position.
            var eph = new Ephemerids { ApparentPos = true };
            TPlanetData sun = null, moon = null, venus = null;
            eph.Sun(2448908.5, ref sun);
            Near(198.38083, -7.78507, sun.alpha, sun.delta);
            eph.Moon(2448724.5, ref moon);
            Near(134.688470, 13.768368, moon.alpha, moon.delta);
            // The example's distance in km is turned into astronomical units by dividing by
            // 149597870.7 km.
            Assert.Equal(368409.7 / 149597870.7, moon.distance, 5);
            eph.Planet(2, 2448976.5, ref venus);
            Near(316.17273, -18.88801, venus.alpha, venus.delta);
        }

        [Fact]
        public void CometAndAsteroidFromMpcLines()
        {
            var mpc = new MPC { PathComets = Data("comets.txt"), PathAsteroids = Data("mpcorb.txt") };
            // One search text finds both the comet and an entry in the asteroid file.
            OrbitalElements comet = mpc.FindComet("encke"), asteroid = mpc.FindAsteroid("encke");
            Assert.Equal("2P/Encke", comet.Name);
            Assert.Equal("K90T01A", asteroid.ProvisionatlDesignation);
            Assert.Equal(2.2091404, asteroid.a, 7);

            var eph = new Ephemerids();
            TCometData c = null, a = null;
            eph.CalcComet(2448170.5, comet, ref c, true);
            eph.CalcAsteroid(2448170.5, asteroid, ref a, true);
            // Computed as a comet and as an asteroid, the two sets of elements must give the same
            // J2000 place and the same distance from Earth.
            foreach (var d in new[] { c, a })
            {
                Near(158.558965, 19.158496, d.alphaJ2000, d.deltaJ2000);
                Assert.Equal(0.8243, d.Delta, 3);
            }
        }

        [Fact]
        public void CometFileFillsTheList()
        {
            var data = new MPCData();
            data.ProcessCometData(false, Data("comets.txt"));
            // The comet file fills the dictionary keyed by full designation, and entries read from
            // it are typed "C".
            Assert.True(data.astros.ContainsKey("2P/Encke"));
            Assert.Equal("C", data.astros["2P/Encke"].ObjetType);
        }
    }
}
