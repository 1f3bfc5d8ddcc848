/*
 * Computes right ascension, declination, distance, horizontal coordinates and hour angle of the
 * Sun, the Moon, the planets, comets and asteroids for a Julian day. The Sun and the Moon start
 * from ecliptic longitude and latitude and go through Ecliptic2Equatorial and Local. Planets and
 * minor bodies start from heliocentric J2000 ecliptic vectors, are made geocentric with a
 * light-time loop, and go through Position, which rotates, precesses, optionally corrects to
 * apparent place, and ends in Local. Every path shares the one CoordsTime instance and reads the
 * apparentPos and paralax flags. Those flags and the observatory must be set before the calls
 * whose results depend on them.
 */
using System;

namespace RENLALIO.Astronomy.Ephemerids
{
    /// <summary>
    /// Positions of the Sun, the Moon, the planets, comets and asteroids for a Julian day, good to
    /// the sky chart's arcminutes: the Sun and the Moon from truncated published series, the
    /// planets from mean orbital elements of J2000, comets and asteroids from their elements.
    /// With ApparentPos, nutation and aberration are applied; with Paralax, the position is the
    /// one seen from the observatory rather than from the centre of the Earth.
    /// </summary>
    public class Ephemerids
    {
        private const double rads = Math.PI / 180;
        private const double jd2000 = 2451545.0;
        private const double gauss = 0.01720209895;         // Gaussian gravitational constant
        /// <summary>
        /// Days light takes per AU; times a distance in AU it gives the light-time, e.g. 5 AU gives
        /// about 0.029 days.
        /// </summary>
        private const double lightDaysPerAU = 0.0057755183;
        private const double eps2000 = 23.4392911;           // obliquity of J2000

        /// <summary>
        /// Shared by every computation for precession, nutation, parallax, sidereal time and
        /// horizontal conversion, so it must hold the observatory before local coordinates mean
        /// anything.
        /// </summary>
        private CoordsTime coord = new CoordsTime();
        /// <summary>
        /// Read by Sun, Moon and Position; it stays false until ApparentPos is set.
        /// </summary>
        private bool apparentPos;
        /// <summary>
        /// Read only by Local, so it affects every body alike.
        /// </summary>
        private bool paralax;

        public ObservatoryLocation Observatory { set { coord.Observatory = value; } }
        public bool ApparentPos { set { apparentPos = value; } }
        public bool Paralax { set { paralax = value; } }

        // Mean elements of the planets (J2000 ecliptic and equinox) and their rates a century:
        // a (AU), e, i, mean longitude L, longitude of perihelion, longitude of node (degrees).
        // Rows: Mercury, Venus, Earth-Moon barycentre, Mars, Jupiter, Saturn, Uranus, Neptune.
        private static readonly double[,] planets =
        {
            { 0.38709927, 0.20563593, 7.00497902, 252.25032350, 77.45779628, 48.33076593,
              0.00000037, 0.00001906, -0.00594749, 149472.67411175, 0.16047689, -0.12534081 },
            { 0.72333566, 0.00677672, 3.39467605, 181.97909950, 131.60246718, 76.67984255,
              0.00000390, -0.00004107, -0.00078890, 58517.81538729, 0.00268329, -0.27769418 },
            { 1.00000261, 0.01671123, -0.00001531, 100.46457166, 102.93768193, 0.0,
              0.00000562, -0.00004392, -0.01294668, 35999.37244981, 0.32327364, 0.0 },
            { 1.52371034, 0.09339410, 1.84969142, -4.55343205, -23.94362959, 49.55953891,
              0.00001847, 0.00007882, -0.00813131, 19140.30268499, 0.44441088, -0.29257343 },
            { 5.20288700, 0.04838624, 1.30439695, 34.39644051, 14.72847983, 100.47390909,
              -0.00011607, -0.00013253, -0.00183714, 3034.74612775, 0.21252668, 0.20469106 },
            { 9.53667594, 0.05386179, 2.48599187, 49.95424423, 92.59887831, 113.66242448,
              -0.00125060, -0.00050991, 0.00193609, 1222.49362201, -0.41897216, -0.28867794 },
            { 19.18916464, 0.04725744, 0.77263783, 313.23810451, 170.95427630, 74.01692503,
              -0.00196176, -0.00004397, -0.00242939, 428.48202785, 0.40805281, 0.04240589 },
            { 30.06992276, 0.00859048, 1.77004347, -55.12002969, 44.96476227, 131.78422574,
              0.00026291, 0.00005105, 0.00035372, 218.45945325, -0.32241464, -0.00508664 }
        };

        // Periodic terms of the Moon (multiples of D, M, M', F; longitude and distance
        // coefficients in 1e-6 degree and 1e-3 km), the largest of the published lunar series.
        private static readonly int[,] moonLR =
        {
            { 0, 0, 1, 0, 6288774, -20905355 }, { 2, 0, -1, 0, 1274027, -3699111 },
            { 2, 0, 0, 0, 658314, -2955968 }, { 0, 0, 2, 0, 213618, -569925 },
            { 0, 1, 0, 0, -185116, 48888 }, { 0, 0, 0, 2, -114332, -3149 },
            { 2, 0, -2, 0, 58793, 246158 }, { 2, -1, -1, 0, 57066, -152138 },
            { 2, 0, 1, 0, 53322, -170733 }, { 2, -1, 0, 0, 45758, -204586 },
            { 0, 1, -1, 0, -40923, -129620 }, { 1, 0, 0, 0, -34720, 108743 },
            { 0, 1, 1, 0, -30383, 104755 }, { 2, 0, 0, -2, 15327, 10321 },
            { 0, 0, 1, 2, -12528, 0 }, { 0, 0, 1, -2, 10980, 79661 },
            { 4, 0, -1, 0, 10675, -34782 }, { 0, 0, 3, 0, 10034, -23210 },
            { 4, 0, -2, 0, 8548, -21636 }, { 2, 1, -1, 0, -7888, 24208 },
            { 2, 1, 0, 0, -6766, 30824 }, { 1, 0, -1, 0, -5163, -8379 },
            { 1, 1, 0, 0, 4987, -16675 }, { 2, -1, 1, 0, 4036, -12831 },
            { 2, 0, 2, 0, 3994, -10445 }, { 4, 0, 0, 0, 3861, -11650 },
            { 2, 0, -3, 0, 3665, 14403 }, { 0, 1, -2, 0, -2689, -7003 },
            { 2, 0, -1, 2, -2602, 0 }, { 2, -1, -2, 0, 2390, 10056 },
            { 1, 0, 1, 0, -2348, 6322 }, { 2, -2, 0, 0, 2236, -9884 },
            { 0, 1, 2, 0, -2120, 5751 }, { 0, 2, 0, 0, -2069, 0 }
        };

        // Latitude terms of the Moon (multiples of D, M, M', F; coefficient in 1e-6 degree).
        private static readonly int[,] moonB =
        {
            { 0, 0, 0, 1, 5128122 }, { 0, 0, 1, 1, 280602 }, { 0, 0, 1, -1, 277693 },
            { 2, 0, 0, -1, 173237 }, { 2, 0, -1, 1, 55413 }, { 2, 0, -1, -1, 46271 },
            { 2, 0, 0, 1, 32573 }, { 0, 0, 2, 1, 17198 }, { 2, 0, 1, -1, 9266 },
            { 0, 0, 2, -1, 8822 }, { 2, -1, 0, -1, 8216 }, { 2, 0, -2, -1, 4324 },
            { 2, 0, 1, 1, 4200 }, { 2, 1, 0, -1, -3359 }, { 2, -1, -1, 1, 2463 },
            { 2, -1, 0, 1, 2211 }, { 2, -1, -1, -1, 2065 }, { 0, 1, -1, -1, -1870 },
            { 4, 0, -1, -1, 1828 }, { 0, 1, 0, 1, -1794 }, { 0, 0, 0, 3, -1749 },
            { 0, 1, -1, 1, -1565 }, { 1, 0, 0, 1, -1491 }, { 0, 1, 1, 1, -1475 },
            { 0, 1, 1, -1, -1410 }, { 0, 1, 0, -1, -1344 }, { 1, 0, 0, -1, -1335 },
            { 0, 0, 3, 1, 1107 }
        };

        /// <summary>
        /// The Sun, from its mean longitude and equation of the centre.
        /// </summary>
        public void Sun(double jd, ref TPlanetData data)
        {
            // A null data is replaced by a new object, which the ref parameter hands back to the
            // caller.
            if (data == null) data = new TPlanetData();
            // Julian centuries from J2000, the time argument of every series below; jd 2451545
            // gives T = 0.
            double T = (jd - jd2000) / 36525;
            double e = 0, nu = 0;
            double lon = SunLongitude(T, ref e, ref nu);
            // Longitude of the Moon's ascending node in radians, used only by the apparent-place
            // corrections.
            double omega = (125.04 - 1934.136 * T) * rads;
            double eps = Obliquity(T);
            if (apparentPos)
            {
                // Aberration and nutation in longitude together, in degrees; with sin(omega) = 1
                // the longitude drops by 0.01047 degrees.
                lon -= 0.00569 + 0.00478 * Math.Sin(omega);
                eps += 0.00256 * Math.Cos(omega);
            }
            // Radius of the Earth's orbit in AU from e and the true anomaly; with e = 0.0167 and
            // nu = 0 this gives about 0.9833 AU.
            data.distance = 1.000001018 * (1 - e * e) / (1 + e * Math.Cos(nu * rads));
            // The Sun's ecliptic latitude is taken as zero.
            Ecliptic2Equatorial(lon, 0, eps, ref data.alpha, ref data.delta);
            // Local can overwrite alpha and delta with topocentric values when paralax is set, so
            // the returned equatorial position then depends on the observatory.
            Local(jd, ref data.alpha, ref data.delta, data.distance, ref data.altitude, ref data.azimut, ref data.hourangle);
        }

        // Geometric longitude of the Sun (mean equinox of date) for T centuries since J2000,
        // with the eccentricity of the Earth's orbit and the Sun's true anomaly.
        private static double SunLongitude(double T, ref double e, ref double nu)
        {
            // Mean longitude L0 in degrees and mean anomaly M in radians; the equation of the
            // centre C added to L0 gives the true longitude.
            double L0 = 280.46646 + 36000.76983 * T + 0.0003032 * T * T;
            double M = (357.52911 + 35999.05029 * T - 0.0001537 * T * T) * rads;
            e = 0.016708634 - 0.000042037 * T;
            double C = (1.914602 - 0.004817 * T - 0.000014 * T * T) * Math.Sin(M)
                + (0.019993 - 0.000101 * T) * Math.Sin(2 * M) + 0.000289 * Math.Sin(3 * M);
            // True anomaly in degrees, returned through nu for the distance formula in Sun.
            nu = M / rads + C;
            // Range brings the result into 0 to 360 whatever T is.
            return Range(L0 + C);
        }

        /// <summary>
        /// The Moon, from the main terms of the published lunar series. data is created when null.
        /// </summary>
        public void Moon(double jd, ref TPlanetData data)
        {
            // Like Sun, a null data is created and handed back through ref.
            if (data == null) data = new TPlanetData();
            double T = (jd - jd2000) / 36525;
            double Lp = 218.3164477 + 481267.88123421 * T;
            double D = 297.8501921 + 445267.1114034 * T;
            double M = 357.5291092 + 35999.0502909 * T;
            double Mp = 134.9633964 + 477198.8675055 * T;
            double F = 93.2720950 + 483202.0175233 * T;
            // Factor for the shrinking eccentricity of the Earth's orbit; at T = 1 it is
            // 0.9974766.
            double E = 1 - 0.002516 * T - 0.0000074 * T * T;
            // Extra arguments A1, A2 and A3 feed the additive terms summed after the table loops.
            double A1 = 119.75 + 131.849 * T, A2 = 53.09 + 479264.290 * T, A3 = 313.45 + 481266.484 * T;

            double sl = 0, sr = 0, sb = 0;
            for (int k = 0; k < moonLR.GetLength(0); k++)
            {
                double arg = (moonLR[k, 0] * D + moonLR[k, 1] * M + moonLR[k, 2] * Mp + moonLR[k, 3] * F) * rads;
                // Terms whose M multiple is plus or minus 1 are scaled by E, those with plus or
                // minus 2 by E squared, e.g. row {2,-2,0,0} gets E squared.
                double f = Math.Pow(E, Math.Abs(moonLR[k, 1]));
                sl += f * moonLR[k, 4] * Math.Sin(arg);
                // Distance terms go with cosine, unlike the sine terms of longitude and latitude.
                sr += f * moonLR[k, 5] * Math.Cos(arg);
            }
            for (int k = 0; k < moonB.GetLength(0); k++)
            {
                double arg = (moonB[k, 0] * D + moonB[k, 1] * M + moonB[k, 2] * Mp + moonB[k, 3] * F) * rads;
                sb += Math.Pow(E, Math.Abs(moonB[k, 1])) * moonB[k, 4] * Math.Sin(arg);
            }
            // Additive longitude and latitude terms use the same 1e-6 degree units as the tables,
            // so they are summed before the division below.
            sl += 3958 * Math.Sin(A1 * rads) + 1962 * Math.Sin((Lp - F) * rads) + 318 * Math.Sin(A2 * rads);
            sb += -2235 * Math.Sin(Lp * rads) + 382 * Math.Sin(A3 * rads) + 175 * Math.Sin((A1 - F) * rads)
                + 175 * Math.Sin((A1 + F) * rads) + 127 * Math.Sin((Lp - Mp) * rads) - 115 * Math.Sin((Lp + Mp) * rads);

            // sl is in 1e-6 degree, so 6288774 adds 6.288774 degrees to the mean longitude.
            double lon = Range(Lp + sl / 1e6);
            double lat = sb / 1e6;
            double eps = Obliquity(T);
            if (apparentPos)
            {
                double nutl = 0, nuto = 0;
                // The code divides the returned nutation values by rads, treating them as radians
                // before adding them in degrees.
                coord.Nutation(jd, ref nutl, ref nuto);
                lon += nutl / rads;
                eps += nuto / rads;
            }
            // Distance in km converted to AU: the term sr of -20905355 gives 364095 km, about
            // 0.002434 AU.
            data.distance = (385000.56 + sr / 1000) / 149597870.7;
            double e = 0, nu = 0;
            // Difference of ecliptic longitudes of the Moon and the Sun, 0 to 360; e and nu are
            // filled but not used here.
            data.phase = Range(lon - SunLongitude(T, ref e, ref nu));
            Ecliptic2Equatorial(lon, lat, eps, ref data.alpha, ref data.delta);
            Local(jd, ref data.alpha, ref data.delta, data.distance, ref data.altitude, ref data.azimut, ref data.hourangle);
        }

        /// <summary>
        /// A planet, numbered from the Sun: 1 Mercury, 2 Venus, 4 Mars to 8 Neptune.
        /// </summary>
        public void Planet(int planet, double jd, ref TPlanetData data)
        {
            // Row 2 of the table is the Earth-Moon barycentre, so 3 is refused and other numbers
            // map to row planet - 1.
            if (planet < 1 || planet > 8 || planet == 3) throw new ArgumentOutOfRangeException("planet");
            if (data == null) data = new TPlanetData();
            // The Earth is taken at jd itself; only the planet is moved back by the light-time.
            double[] earth = PlanetPosition(2, jd);
            double[] geo = new double[3];
            double delta = 0;
            // Three light-time passes: the first with delta 0 gives the geometric distance, later
            // ones retard the planet by the previous distance.
            for (int i = 0; i < 3; i++)
            {
                double[] p = PlanetPosition(planet - 1, jd - delta * lightDaysPerAU);
                delta = Geocentric(p, earth, geo);
            }
            data.distance = delta;
            // Planets get no phase value; only Moon and Minor compute one.
            data.phase = 0;
            Position(jd, geo, delta, ref data.alpha, ref data.delta, ref data.altitude, ref data.azimut, ref data.hourangle);
        }

        /// <summary>
        /// A comet from its elements: elliptic, parabolic or hyperbolic by the eccentricity. With
        /// local set, altitude, azimuth and hour angle are filled too.
        /// </summary>
        public void CalcComet(double jd, OrbitalElements orbit, ref TCometData data, bool local)
        {
            // Minor fills distances, angles and coordinates; the lambda picks the comet orbit
            // solver.
            Minor(jd, orbit, ref data, local, t => Comet(orbit, t));
            double r = data.distance, d = data.Delta;
            // Magnitude from MH and MG with Earth distance d and Sun distance r; d or r of zero
            // gives negative infinity from Log10.
            data.magnitude = orbit.MH + 5 * Math.Log10(d) + 2.5 * orbit.MG * Math.Log10(r);
        }

        /// <summary>
        /// An asteroid from its elements, with its magnitude in the H, G system.
        /// </summary>
        public void CalcAsteroid(double jd, OrbitalElements orbit, ref TCometData data, bool local)
        {
            Minor(jd, orbit, ref data, local, t => Asteroid(orbit, t));
            // Half the phase angle; at phase 0 tb is 0, so phi1 and phi2 are both 1.
            double tb = Math.Tan(data.phase * rads / 2);
            double phi1 = Math.Exp(-3.33 * Math.Pow(tb, 0.63)), phi2 = Math.Exp(-1.87 * Math.Pow(tb, 1.22));
            // At phase 0 with r = 2 and Delta = 1 the magnitude is MH + 1.505.
            data.magnitude = orbit.MH + 5 * Math.Log10(data.distance * data.Delta) - 2.5 * Math.Log10((1 - orbit.MG) * phi1 + orbit.MG * phi2);
        }

        /// <summary>
        /// Shared by comets and asteroids; heliocentric returns a J2000 ecliptic vector in AU for a
        /// Julian day.
        /// </summary>
        private void Minor(double jd, OrbitalElements orbit, ref TCometData data, bool local, Func<double, double[]> heliocentric)
        {
            if (data == null) data = new TCometData();
            double[] earth = PlanetPosition(2, jd);
            double[] geo = new double[3];
            double[] p = heliocentric(jd);
            double delta = 0;
            // Same three-pass light-time loop as Planet, with the Earth kept at jd.
            for (int i = 0; i < 3; i++)
            {
                p = heliocentric(jd - delta * lightDaysPerAU);
                delta = Geocentric(p, earth, geo);
            }
            double r = Math.Sqrt(p[0] * p[0] + p[1] * p[1] + p[2] * p[2]);
            // R is the Sun-Earth distance, r the Sun-object distance and delta the Earth-object
            // distance, the three sides used by the angles below.
            double R = Math.Sqrt(earth[0] * earth[0] + earth[1] * earth[1] + earth[2] * earth[2]);
            data.distance = r;
            data.Delta = delta;
            // Elongation is the angle at the Earth; with r = 1.5, R = 1, delta = 0.5 the cosine is
            // -1, giving 180 degrees.
            data.elongation = Math.Acos(Clamp((R * R + delta * delta - r * r) / (2 * R * delta))) / rads;
            // Phase angle at the object; the same example gives cosine 1 and 0 degrees. Clamp
            // keeps rounding from sending Acos to NaN.
            data.phase = Math.Acos(Clamp((r * r + delta * delta - R * R) / (2 * r * delta))) / rads;
            // The J2000 coordinates are kept before Position precesses and corrects them into
            // alpha and delta.
            Equatorial2000(geo, delta, ref data.alphaJ2000, ref data.deltaJ2000);
            double alt = 0, az = 0, ha = 0;
            Position(jd, geo, delta, ref data.alpha, ref data.delta, ref alt, ref az, ref ha);
            // Horizontal values are always computed but written only when local is true; otherwise
            // data keeps its old altitude, azimut and hourangle.
            if (local)
            {
                data.altitude = alt;
                data.azimut = az;
                data.hourangle = ha;
            }
        }

        // Heliocentric ecliptic position (J2000, AU) of a planet row for a Julian day.
        private static double[] PlanetPosition(int row, double jd)
        {
            // Each element grows linearly in T from the table's base value and rate per century.
            double T = (jd - jd2000) / 36525;
            double[] el = new double[6];
            for (int k = 0; k < 6; k++)
                el[k] = planets[row, k] + planets[row, k + 6] * T;
            double a = el[0], e = el[1], i = el[2], L = el[3], w = el[4], node = el[5];
            // Mean anomaly is mean longitude minus longitude of perihelion; Mars at T = 0 gives
            // 19.3902 degrees.
            double M = Range(L - w) * rads;
            double E = SolveKepler(M, e);
            // Half-angle form with Atan2 gives the true anomaly in the right quadrant; it needs e
            // below 1, which holds for every row.
            double nu = 2 * Math.Atan2(Math.Sqrt(1 + e) * Math.Sin(E / 2), Math.Sqrt(1 - e) * Math.Cos(E / 2));
            // Ecliptic expects the argument of perihelion, so the node is subtracted from the
            // longitude of perihelion.
            return Ecliptic(a * (1 - e * Math.Cos(E)), nu, w - node, node, i);
        }

        // Heliocentric ecliptic position of a comet: q at perihelion time JD.
        private static double[] Comet(OrbitalElements o, double jd)
        {
            double t = jd - o.JD, q = o.q, e = o.e, r, nu;
            // Eccentricities within 1e-9 of 1 are treated as parabolic, because the ellipse and
            // hyperbola formulas divide by 1 - e or e - 1.
            if (Math.Abs(e - 1) < 1e-9)
            {
                // Parabola: Barker's equation.
                double W = 3 * gauss / Math.Sqrt(2 * q * q * q) * t;
                // Closed-form cube-root solution; at t = 0, W = 0, Y = 1 and s = 0, so nu = 0 and
                // r = q.
                double Y = Math.Pow(W / 2 + Math.Sqrt(W * W / 4 + 1), 1.0 / 3);
                double s = Y - 1 / Y;
                nu = 2 * Math.Atan(s);
                r = q * (1 + s * s);
            }
            else if (e < 1)
            {
                // Semi-major axis from perihelion distance; M is 0 at perihelion time, so E = 0
                // and r = q there.
                double a = q / (1 - e);
                double M = gauss / Math.Pow(a, 1.5) * t;
                double E = SolveKepler(M, e);
                nu = 2 * Math.Atan2(Math.Sqrt(1 + e) * Math.Sin(E / 2), Math.Sqrt(1 - e) * Math.Cos(E / 2));
                r = a * (1 - e * Math.Cos(E));
            }
            else
            {
                double a = q / (e - 1);
                double M = gauss / Math.Pow(a, 1.5) * t;
                // Starting guess for the hyperbolic anomaly; M = 0 gives H = 0, which the
                // iteration keeps, so r = a(e - 1) = q.
                double H = Math.Log(2 * Math.Abs(M) / e + 1.8) * Math.Sign(M);
                // Newton steps on e sinh H - H = M, always 50 with no early stop.
                for (int k = 0; k < 50; k++)
                    H -= (e * Math.Sinh(H) - H - M) / (e * Math.Cosh(H) - 1);
                // tanh half-angle form gives the true anomaly for e above 1.
                nu = 2 * Math.Atan(Math.Sqrt((e + 1) / (e - 1)) * Math.Tanh(H / 2));
                r = a * (e * Math.Cosh(H) - 1);
            }
            return Ecliptic(r, nu, o.peri, o.node, o.i);
        }

        // Heliocentric ecliptic position of an asteroid: mean anomaly M at the epoch JD.
        private static double[] Asteroid(OrbitalElements o, double jd)
        {
            // Mean motion in radians per day; a = 2.5 gives 0.004352, about 0.249 degrees a day.
            double n = gauss / Math.Pow(o.a, 1.5);
            // The element M is in degrees at the epoch JD; the advance since then is added in
            // radians.
            double M = o.M * rads + n * (jd - o.JD);
            double E = SolveKepler(M, o.e);
            double nu = 2 * Math.Atan2(Math.Sqrt(1 + o.e) * Math.Sin(E / 2), Math.Sqrt(1 - o.e) * Math.Cos(E / 2));
            return Ecliptic(o.a * (1 - o.e * Math.Cos(E)), nu, o.peri, o.node, o.i);
        }

        private static double SolveKepler(double M, double e)
        {
            // Reduces M to the range -pi to pi so the start value and Newton steps stay near the
            // root.
            M = Math.IEEERemainder(M, 2 * Math.PI);
            // High eccentricities start at plus or minus pi, where the Newton step does not
            // overshoot as it can from M.
            double E = e < 0.8 ? M : Math.PI * Math.Sign(M);
            for (int k = 0; k < 50; k++)
            {
                // Newton step on E - e sin E = M; M = 1, e = 0.5 gives a first step from 1 to
                // 1.576, converging near 1.499.
                double dE = (E - e * Math.Sin(E) - M) / (1 - e * Math.Cos(E));
                E -= dE;
                // Stops once a step is below 1e-12 radians, or after 50 steps otherwise.
                if (Math.Abs(dE) < 1e-12) break;
            }
            return E;
        }

        // Position in the ecliptic from the orbit: radius, true anomaly, argument of perihelion,
        // node and inclination (degrees).
        private static double[] Ecliptic(double r, double nu, double peri, double node, double incl)
        {
            // u is the argument of latitude in radians: true anomaly plus argument of perihelion.
            double u = nu + peri * rads, o = node * rads, i = incl * rads;
            return new double[]
            {
                r * (Math.Cos(o) * Math.Cos(u) - Math.Sin(o) * Math.Sin(u) * Math.Cos(i)),
                r * (Math.Sin(o) * Math.Cos(u) + Math.Cos(o) * Math.Sin(u) * Math.Cos(i)),
                r * Math.Sin(u) * Math.Sin(i)
            };
        }

        /// <summary>
        /// geo must hold three elements; it receives the Earth-to-body vector and its length is
        /// returned.
        /// </summary>
        private static double Geocentric(double[] p, double[] earth, double[] geo)
        {
            for (int k = 0; k < 3; k++) geo[k] = p[k] - earth[k];
            return Math.Sqrt(geo[0] * geo[0] + geo[1] * geo[1] + geo[2] * geo[2]);
        }

        private static void Equatorial2000(double[] geo, double delta, ref double ra, ref double dec)
        {
            double eps = eps2000 * rads;
            // Rotation about the x axis by the J2000 obliquity turns ecliptic axes into equatorial
            // ones.
            double x = geo[0], y = geo[1] * Math.Cos(eps) - geo[2] * Math.Sin(eps), z = geo[1] * Math.Sin(eps) + geo[2] * Math.Cos(eps);
            ra = Range(Math.Atan2(y, x) / rads) / 15;
            // delta must equal the length of geo so that z / delta is the sine of the declination;
            // right ascension is in hours.
            dec = Math.Asin(z / delta) / rads;
        }

        // Position of date from a geocentric J2000 ecliptic vector.
        private void Position(double jd, double[] geo, double delta, ref double ra, ref double dec, ref double alt, ref double az, ref double ha)
        {
            Equatorial2000(geo, delta, ref ra, ref dec);
            // J2000 coordinates are passed to coord.Precession with jd2000 and jd, and the result
            // replaces ra and dec.
            coord.Precession(jd2000, jd, ra, dec, ref ra, ref dec);
            if (apparentPos)
            {
                double e = 0, nu = 0;
                // The Sun's geometric longitude of date is passed along with the position.
                coord.ApparentEquatorial(jd, SunLongitude((jd - jd2000) / 36525, ref e, ref nu), ref ra, ref dec);
            }
            Local(jd, ref ra, ref dec, delta, ref alt, ref az, ref ha);
        }

        // Parallax when asked, then horizontal coordinates and hour angle for the observatory.
        private void Local(double jd, ref double ra, ref double dec, double distance, ref double alt, ref double az, ref double ha)
        {
            if (paralax)
            {
                double q = 0;
                // ra and dec are updated in place, so the horizontal conversion and hour angle
                // below use the corrected values.
                coord.Paralaxe(jd, jd, coord.SideralTime(jd), distance, ra, dec, ref ra, ref dec, ref q);
            }
            coord.Equatorial2Horizontal(jd, ra, dec, ref az, ref alt);
            ha = coord.HourAngle(jd, ra);
        }

        private static void Ecliptic2Equatorial(double lon, double lat, double eps, ref double ra, ref double dec)
        {
            double l = lon * rads, b = lat * rads, e = eps * rads;
            // Right ascension in hours, 0 to 24, from ecliptic longitude, latitude and obliquity
            // in degrees.
            ra = Range(Math.Atan2(Math.Sin(l) * Math.Cos(e) - Math.Tan(b) * Math.Sin(e), Math.Cos(l)) / rads) / 15;
            dec = Math.Asin(Math.Sin(b) * Math.Cos(e) + Math.Cos(b) * Math.Sin(e) * Math.Sin(l)) / rads;
        }

        private static double Obliquity(double T)
        {
            // Obliquity falls linearly with time; T = 1 gives 23.4262869 degrees.
            return eps2000 - 0.0130042 * T;
        }

        private static double Range(double degrees)
        {
            // C# % keeps the sign of the dividend, so -30 becomes -30 and is then raised to 330;
            // 725 becomes 5.
            degrees %= 360;
            return degrees < 0 ? degrees + 360 : degrees;
        }

        private static double Clamp(double c)
        {
            // Keeps a cosine within -1 to 1 before Acos.
            return Math.Max(-1, Math.Min(1, c));
        }
    }
}
