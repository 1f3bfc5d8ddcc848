/*
 * Checks the astrometry pipeline on synthetic images. A star field drawn from a generated
 * catalogue goes through StarDetector and then TriStarMatch, which must recover the plate centre
 * and the focal length. StarDetector is also checked on a flat sky and on a brightening sky, and
 * ImgComparer on following one star from frame to frame. Each test builds its own images, so the
 * tests share no state.
 */
using System;
using System.Linq;
using RENLALIO.Astronomy;
using RENLALIO.Astronomy.Astrometry;
using RENLALIO.Imaging;
using Xunit;

namespace EQAlign.Tests
{
    public class AstrometryTests
    {
        // 5 µm pixels at 500 mm: 2.0627 arcseconds a pixel.
        const double Scale = 2.0627;

        [Fact]
        public void PlateSolveFindsTheCentreAndScale()
        {
            var sky = new SyntheticSky(5.0, 20.0, 90, 0.5);
            string catalogue = sky.WriteUcac2();
            FloatImage img = sky.Image(800, 600, 5.0, 20.0, Scale, 30);

            var detector = new StarDetector(img) { MaxStarRadious = 10 };
            detector.operate();
            var found = detector.StarList;
            Assert.True(found.Count > 20, "stars found: " + found.Count);

            // The starting centre is 0.1/15 hours, i.e. 0.1 degrees of right ascension, and 0.05
            // degrees of declination away from the true 5h, +20°, so the solver must correct its
            // guess.
            var match = new TriStarMatch
            {
                Lst2Fit = found,
                CatalogServer = CatServer.LocalUCAC2,
                CatalogPath = catalogue,
                Centre = new EquatorialCoords(5.0 + 0.1 / 15, 20.05),
                JulianDay = 2451545.0,
                MaxMagnitude = 14
            };
            string msg = "";
            // The guess starts 50 mm short of the 500 mm implied by Scale and comes back by ref.
            // The assertion below accepts anything within 5 mm.
            double focal = 450;
            Assert.True(match.Solve(ref msg, 800, 600, 0.2, 5, 5, ref focal, 1.0), msg);
            Assert.Equal(500, focal, 5.0);
            var truth = new EquatorialCoords(5.0, 20.0);
            // The separation is in degrees, so times 3600 gives arcseconds. The 5 arcsecond limit
            // is about 2.4 pixels at 2.0627 arcseconds a pixel.
            Assert.True(truth.AngularSeparation(match.Centre) * 3600 < 5, "off by " + truth.AngularSeparation(match.Centre) * 3600 + " arcsec");
            Assert.True(match.trans.nm >= 10, "matched " + match.trans.nm);
        }

        [Fact]
        public void DetectorFindsTheBrightStars()
        {
            // Fractional positions make the 0.3-pixel check below test sub-pixel centroids, not
            // just the pixel that holds the peak.
            double[][] stars = { new[] { 50.3, 40.7 }, new[] { 200.5, 150.2 }, new[] { 120.0, 90.0 } };
            FloatImage Sky(Func<int, float> level, double peak)
            {
                var img = new FloatImage(300, 200, 1);
                // i / 300 is the row, because the image is 300 wide: pixel 605 is row 2, column 5.
                // The second term adds a repeatable ripple between 0 and 100/10100, about 0.0099,
                // so the sky is not perfectly flat.
                for (int i = 0; i < img.Count; i++) img.Data[i] = level(i / 300) + (i * 7919 % 101) / 10100f;
                foreach (var s in stars) SyntheticSky.DrawStar(img, s[0], s[1], peak);
                return img;
            }
            var detector = new StarDetector(Sky(y => 0.1f, 0.7)) { MaxStarRadious = 10 };
            detector.operate();
            Assert.Equal(3, detector.StarList.Count);
            foreach (var s in stars)
                Assert.Contains(detector.StarList, f => Math.Abs(f.x - s[0]) < 0.3 && Math.Abs(f.y - s[1]) < 0.3);

            // A sky brightening toward the bottom edge, with the default radius limit.
            var glow = new StarDetector(Sky(y => 0.1f + 0.2f * y / 200, 0.4));
            glow.operate();
            Assert.Equal(3, glow.StarList.Count);
        }

        [Fact]
        public void ComparerFollowsAShiftedStar()
        {
            FloatImage Frame(double x, double y, float sky = 0.1f, double peak = 0.8)
            {
                var img = new FloatImage(256, 256, 1);
                for (int i = 0; i < img.Count; i++) img.Data[i] = sky;
                SyntheticSky.DrawStar(img, x, y, peak, 2);
                return img;
            }
            // On a bright sky the rising peaks before the star average close to it.
            var bright = new ImgComparer { UseCorrelation = true };
            bright.SetNewFrame(Frame(100, 120, 0.4f, 0.35));
            bright.FindStar(100, 120);
            Assert.Single(bright.Targets);

            var comparer = new ImgComparer { UseCorrelation = true };
            comparer.SetNewFrame(Frame(100, 120));
            comparer.FindStar(100, 120);
            Assert.Single(comparer.Targets);
            // The start is read before the second frame arrives. SetNewFrame alone must move the
            // tracked target, with no new FindStar call, by the drawn shift of (55, 20) to within
            // 0.3 pixels.
            var start = comparer.Targets[0].Current;
            comparer.SetNewFrame(Frame(155, 140));
            var at = comparer.Targets[0].Current;
            Assert.Equal(55, at.X - start.X, 0.3);
            Assert.Equal(20, at.Y - start.Y, 0.3);
        }
    }
}
