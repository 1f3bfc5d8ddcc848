/*
 * Draws a sky chart to a bitmap and maps chart pixels back to sky coordinates. getGraph first
 * fixes the view (centre, scale, size) through View, recomputes the Sun, Moon and planets and any
 * comets and asteroids for the Julian day, then paints layers in order. Each layer is placed
 * through Screen. Every object painted is recorded with its pixel in drawn and drawnAt.
 * LocateObject, DrawTarget and Sky therefore work against the view of the last getGraph call. The
 * Observatory setter hands the location to both the coordinate and ephemeris helpers, so all
 * positions share one site.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using EQAlign;
using Newtonsoft.Json;
using RENLALIO.Astronomy;
using RENLALIO.Astronomy.Ephemerids;
using RENLALIO.Database;

namespace RENLALIO.Projection
{
    /// <summary>
    /// The sky chart: for the observatory and a Julian day it draws the stars and deep-sky
    /// objects of the database, the constellations, the Milky Way, the Sun, Moon, planets, comets
    /// and asteroids, seen as in the sky (zenith up, east left) in a stereographic projection
    /// about the centre of the chart type, or the whole celestial sphere in a planar map.
    /// </summary>
    public class Projection
    {
        /// <summary>
        /// Degrees times this give radians; dividing by it goes back.
        /// </summary>
        private const double rads = Math.PI / 180;
        /// <summary>
        /// Julian day of the J2000.0 epoch, the frame of the catalogue RA and DC values.
        /// </summary>
        private const double jd2000 = 2451545.0;
        /// <summary>
        /// Indexed by the planet number passed to eph.Planet. Entries 0 and 3 are empty because
        /// getTargetStars names the Sun and Moon itself and skips 3 in its loop.
        /// </summary>
        private static readonly string[] planetNames = { "", "Mercurio", "Venus", "", "Marte", "Júpiter", "Saturno", "Urano", "Neptuno" };

        private CoordsTime coord = new CoordsTime();
        private Ephemerids eph = new Ephemerids();
        private ObservatoryLocation observatory = new ObservatoryLocation();
        private eqDatabase database;
        private IList stars = new ArrayList();
        private IList figures = new ArrayList();
        private IList constellations = new ArrayList();
        private RootMW milkyWay;
        private Color background = Color.Black;
        private eProjectionType projectionType = eProjectionType.Planisphaerium;
        /// <summary>
        /// Parallel to drawnAt: drawn[i] was painted at drawnAt[i]. Both are cleared at the start
        /// of each getGraph.
        /// </summary>
        private List<PStar> drawn = new List<PStar>();
        private List<PointF> drawnAt = new List<PointF>();
        private ESODigitizedSkySurvey dss;
        private string textAltitude = "Alt", textAzimut = "Az";

        // The view of the last chart: the centre (azimuth, altitude), scale and size.
        private double centreAz, centreAlt, scale;
        private int width, height;
        /// <summary>
        /// True for CelestialPlanar, a rectangular RA/Dec map. Otherwise charts use a stereographic
        /// projection of altitude and azimuth.
        /// </summary>
        private bool planar;

        public event EventHandler ImageReadyEvent;
        public event ProcessMessage ProcessMessage;

        public Projection()
        {
            // Starts non-null so View and DrawTarget have an object to centre on before a caller
            // picks one.
            Target = new PStar();
            // Matched against object types by Shown; an object with a null or empty type counts as
            // "star".
            FilterList = new ArrayList { "star", "mark", "plt", "snr", "pn", "sfr", "rn", "dn", "bn", "gc", "oc", "e", "i", "ds", "s0", "gg", "g", "s" };
            DrawMilkyWay = DrawFigures = DrawConstellationsNames = DrawDenominations = DrawSolarSysObjects = true;
            planets = new List<PStar>();
            oSolarSys = new List<OrbitalElements>();
            astros = new List<TCometData>();
            // MilkyWay.json is read from the folder of the running assembly. If it is absent,
            // milkyWay stays null and DrawMilky draws nothing.
            string file = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "MilkyWay.json");
            if (File.Exists(file)) milkyWay = JsonConvert.DeserializeObject<RootMW>(File.ReadAllText(file));
        }

        public ObservatoryLocation Observatory
        {
            get { return observatory; }
            set
            {
                observatory = value;
                coord.Observatory = value;
                eph.Observatory = value;
            }
        }

        /// <summary>Reads the stars, objects and constellations to draw.</summary>
        public eqDatabase Database
        {
            set
            {
                // The lists are read once here, so later changes in the database reach the chart
                // only when it is set again. The drawing loops cast stars to PStar, figures to
                // double[4] and constellations to Constellation.
                database = value;
                stars = database.getStars();
                figures = database.getFigures();
                constellations = database.getConstellations();
            }
        }

        public Color BackgroundColor { set { background = value; } }
        public eProjectionType ProjectionType { set { projectionType = value; } }
        public bool DrawAxis { get; set; }
        public bool DrawConstellationsNames { get; set; }
        public bool DrawDenominations { get; set; }
        public bool DrawFigures { get; set; }
        public bool DrawMilkyWay { get; set; }
        public bool DrawSolarSysObjects { get; set; }
        /// <summary>The object types shown ("star", "plt" for the planets, the deep-sky types).</summary>
        public ArrayList FilterList { get; set; }
        /// <summary>The object chosen; the chart centres on it when zoomed.</summary>
        public PStar Target { get; set; }
        /// <summary>The Julian day of the last chart drawn.</summary>
        public double JDChart { get; private set; }
        /// <summary>The Sun, Moon and planets at the date of the chart.</summary>
        public List<PStar> planets { get; private set; }
        /// <summary>Elements of the comets and asteroids of the database, and their positions.</summary>
        public List<OrbitalElements> oSolarSys { get; private set; }
        /// <summary>
        /// Replaced wholesale by CalcSolarSys, never appended to.
        /// </summary>
        public List<TCometData> astros { get; private set; }
        /// <summary>The image of the sky survey last asked for by GetDSSImage.</summary>
        public RENLALIO.Imaging.FloatImage DSSImage { get { return dss == null ? null : dss.Image; } }

        public void SetUILanguage(MessageServer messages)
        {
            // These labels are used only by GetInfo; until this is called they stay "Alt" and
            // "Az".
            textAltitude = messages.getString("_Altitude");
            textAzimut = messages.getString("_Azimut");
        }

        private void Message(string text)
        {
            // With no subscriber, the message is dropped.
            if (ProcessMessage != null) ProcessMessage(text);
        }

        #region Ephemerides

        public TPlanetData GetCurrentSun()
        {
            TPlanetData sun = null;
            // Uses the present UTC moment, not the date of the chart.
            eph.Sun(coord.JulianDay(DateTime.UtcNow), ref sun);
            return sun;
        }

        /// <summary>The Sun, Moon and planets for a Julian day, as chart objects.</summary>
        public void getTargetStars(double jd)
        {
            // A new list is built and swapped in at the end, so readers of planets never see it
            // half filled.
            List<PStar> list = new List<PStar>();
            TPlanetData data = null;
            eph.Sun(jd, ref data);
            list.Add(Body("Sol", 0, data));
            // Each ephemeris call starts from null, so no body's data is reused for the next.
            data = null;
            eph.Moon(jd, ref data);
            list.Add(Body("Luna", 3, data));
            // Numbers 1 to 8 without 3 give seven planets; with the Sun and Moon the list holds
            // nine entries.
            for (int p = 1; p <= 8; p++)
            {
                if (p == 3) continue;
                data = null;
                eph.Planet(p, jd, ref data);
                list.Add(Body(planetNames[p], p, data));
            }
            planets = list;
        }

        private PStar Body(string name, int ipla, TPlanetData data)
        {
            PStar s = new PStar { Name = name, Id = name, ipla = ipla, Type = "plt", DateRA = data.alpha, DateDC = data.delta, Distance = data.distance, Altitude = data.altitude, Azimut = data.azimut, HourAngle = data.hourangle, Phase = data.phase };
            // Fixed magnitudes: -26 for the Sun, -12 for the Moon and 0 for every planet. They
            // only show in GetInfo, since DrawObject sizes and labels "plt" objects without them.
            s.Magnitud = ipla == 0 ? -26 : ipla == 3 ? -12 : 0;
            // Precesses the ephemeris position of date back to J2000 into RA and DC. It uses
            // JDChart, which getGraph sets before calling getTargetStars. Before any chart exists,
            // JDChart is 0 and the precession runs J2000 to J2000.
            coord.Precession(JDChart == 0 ? jd2000 : JDChart, jd2000, s.DateRA, s.DateDC, ref s.RA, ref s.DC);
            return s;
        }

        /// <summary>Reads the comets and asteroids of the database and places them at the chart's date.</summary>
        public void LoadSolarSys()
        {
            // Without a database there is nothing to load, and oSolarSys and astros keep their
            // contents.
            if (database == null) return;
            IList list = new ArrayList();
            database.GetSolarSysObject("", ref list);
            oSolarSys = new List<OrbitalElements>();
            foreach (object o in list)
                if (o is OrbitalElements) oSolarSys.Add((OrbitalElements)o);
            // Positions are for the last chart's date, or for now when no chart has been drawn.
            CalcSolarSys(JDChart == 0 ? coord.JulianDay(DateTime.UtcNow) : JDChart);
            Message(oSolarSys.Count + " comets and asteroids");
        }

        private void CalcSolarSys(double jd)
        {
            List<TCometData> list = new List<TCometData>();
            foreach (OrbitalElements o in oSolarSys)
            {
                TCometData data = new TCometData { Name = o.Name, ObjetType = o.ObjetType };
                // The type letter is compared case-insensitively. Elements of any type other than
                // "C" or "A" get no position and are left out of astros.
                if (o.ObjetType.ToUpper() == "C") eph.CalcComet(jd, o, ref data, true);
                else if (o.ObjetType.ToUpper() == "A") eph.CalcAsteroid(jd, o, ref data, true);
                else continue;
                list.Add(data);
            }
            astros = list;
        }

        #endregion

        #region Projection

        // Sets the view of a chart of the given size.
        private void View(double jd, int width, int height, float zoom)
        {
            this.width = width;
            this.height = height;
            planar = projectionType == eProjectionType.CelestialPlanar;
            // Radius of the largest circle that fits, less a 4 px margin; for 400 by 300 it is
            // 146.
            double radius = Math.Min(width, height) / 2.0 - 4;
            double ha = 0, dec = 0;
            // The Meridian, HA6 and HA18 charts centre on the equator at hour angle 0, 6 or 18.
            // Polar centres on the celestial pole of the observer's hemisphere.
            switch (projectionType)
            {
                case eProjectionType.Meridian: ha = 0; dec = 0; break;
                case eProjectionType.HA6: ha = 6; dec = 0; break;
                case eProjectionType.HA18: ha = 18; dec = 0; break;
                case eProjectionType.Polar: ha = 0; dec = observatory.ObsLatitude >= 0 ? 90 : -90; break;
            }
            if (projectionType == eProjectionType.Planisphaerium || projectionType == eProjectionType.TerrestrialPlannar)
            {
                // Centred on the zenith. In this projection the horizon, 90 degrees from the
                // centre, lies 2 units out, so a scale of radius / 2 puts it on the chart circle:
                // radius 146 gives scale 73.
                centreAz = 180; centreAlt = 90;
                scale = radius / 2;
                // A zoomed planisphere re-centres on the target only while the target is above the
                // horizon; otherwise it stays on the zenith.
                if (zoom > 1 && Target != null)
                {
                    double az = 0, alt = 0;
                    Horizontal(jd, Target.DateRA, Target.DateDC, ref az, ref alt);
                    if (alt > 0) { centreAz = az; centreAlt = alt; }
                }
            }
            else
            {
                // The RA at the wanted hour angle is sidereal time minus hour angle, wrapped into
                // 0 to 24 h. That point is then turned into the centre's azimuth and altitude.
                double ra = coord.Range24(coord.SideralTime(jd) - ha);
                Horizontal(jd, ra, dec, ref centreAz, ref centreAlt);
                // A point 60 degrees from the centre projects to 2 tan 30, so this scale puts it
                // on the circle: the chart spans 120 degrees across its smaller side before zoom.
                scale = radius / (2 * Math.Tan(30 * rads));
            }
            scale *= zoom;
        }

        private void Horizontal(double jd, double ra, double dec, ref double az, ref double alt)
        {
            // The hour angle comes in hours; times 15 gives degrees, then radians.
            double ha = coord.HourAngle(jd, ra) * 15 * rads, d = dec * rads, phi = observatory.ObsLatitude * rads;
            double sinAlt = Math.Sin(phi) * Math.Sin(d) + Math.Cos(phi) * Math.Cos(d) * Math.Cos(ha);
            // The clamp keeps rounding just beyond ±1 from making Asin return NaN.
            alt = Math.Asin(Math.Max(-1, Math.Min(1, sinAlt))) / rads;
            // Azimuth runs from north through east; for example, an object on the meridian south
            // of the zenith gives Atan2(0, negative) = 180. Adding 360 and taking the remainder
            // keeps it in 0 to 360.
            az = (Math.Atan2(-Math.Cos(d) * Math.Sin(ha), Math.Sin(d) * Math.Cos(phi) - Math.Cos(d) * Math.Sin(phi) * Math.Cos(ha)) / rads + 360) % 360;
        }

        /// <summary>Where coordinates of date fall on the chart; false when out of sight.</summary>
        private bool Screen(double jd, double ra, double dec, out PointF p)
        {
            p = PointF.Empty;
            if (planar)
            {
                // RA falls from left to right and Dec from top to bottom. On a 960 px wide map, RA
                // 6 h lands at (24 - 6) / 24 × 960 = 720.
                p = new PointF((float)((24 - ra) / 24 * width), (float)((90 - dec) / 180 * height));
                return true;
            }
            double az = 0, alt = 0;
            Horizontal(jd, ra, dec, ref az, ref alt);
            // Only the planisphere hides objects below the horizon; the other charts project them
            // too.
            if (alt < 0 && projectionType == eProjectionType.Planisphaerium) return false;
            double a = (az - centreAz) * rads, h = alt * rads, h0 = centreAlt * rads;
            // Stereographic projection about the centre (centreAz, centreAlt): den is 1 plus the
            // cosine of the angular distance from the centre.
            double den = 1 + Math.Sin(h0) * Math.Sin(h) + Math.Cos(h0) * Math.Cos(h) * Math.Cos(a);
            // A den near zero is the point opposite the centre, which projects to infinity.
            if (den < 1e-6) return false;
            double k = 2 / den;
            double x = k * Math.Cos(h) * Math.Sin(a), y = k * (Math.Cos(h0) * Math.Sin(h) - Math.Sin(h0) * Math.Cos(h) * Math.Cos(a));
            // A positive azimuth offset gives a positive x. With the centre at azimuth 180, the
            // east point (a = -90) goes left, matching the sky seen looking south.
            p = new PointF((float)(width / 2.0 + x * scale), (float)(height / 2.0 - y * scale));
            // A 50 px slack beyond the edges still counts as visible, so lines and shapes that
            // cross the border keep both ends.
            return p.X > -50 && p.Y > -50 && p.X < width + 50 && p.Y < height + 50;
        }

        /// <summary>The coordinates of date under a point of the chart.</summary>
        private void Sky(double jd, float px, float py, ref double ra, ref double dec)
        {
            // Inverse of the planar case of Screen.
            if (planar)
            {
                ra = coord.Range24(24 - px / (double)width * 24);
                dec = 90 - py / (double)height * 180;
                return;
            }
            // Undoes the centring and scale; y is flipped back so it grows upwards.
            double x = (px - width / 2.0) / scale, y = (height / 2.0 - py) / scale;
            // c is the angular distance from the centre, inverting rho = 2 tan(c / 2).
            double rho = Math.Sqrt(x * x + y * y), c = 2 * Math.Atan(rho / 2), h0 = centreAlt * rads;
            // At the exact centre rho is zero; taking the centre's altitude avoids dividing by it.
            double alt = rho == 0 ? h0 : Math.Asin(Math.Cos(c) * Math.Sin(h0) + y * Math.Sin(c) * Math.Cos(h0) / rho);
            double az = centreAz * rads + Math.Atan2(x * Math.Sin(c), rho * Math.Cos(h0) * Math.Cos(c) - y * Math.Sin(h0) * Math.Sin(c));
            // The result is in coordinates of date, like the positions Screen takes.
            coord.Horizontal2Equatorial(jd, az / rads, alt / rads, ref ra, ref dec);
        }

        #endregion

        #region Drawing

        private bool Shown(string type)
        {
            return FilterList.Contains(string.IsNullOrEmpty(type) ? "star" : type);
        }

        /// <summary>The chart of the sky for a Julian day, width by height pixels, magnified by zoom.</summary>
        public Bitmap getGraph(double jd, int width, int height, float zoom)
        {
            // Set first so Body precesses the planets from this chart's date.
            JDChart = jd;
            // Sizes below 1 and zoom below 1 are raised to 1, so the bitmap can be made and the
            // chart is never shrunk.
            View(jd, Math.Max(1, width), Math.Max(1, height), Math.Max(1, zoom));
            Bitmap bmp = new Bitmap(this.width, this.height);
            // The hit lists restart here, so LocateObject only sees this chart.
            drawn.Clear();
            drawnAt.Clear();
            getTargetStars(jd);
            // Comet and asteroid positions follow the chart's date only when there are elements to
            // compute.
            if (DrawSolarSysObjects && oSolarSys.Count > 0) CalcSolarSys(jd);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font(FontFamily.GenericSansSerif, 7))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(background);
                if (projectionType == eProjectionType.Planisphaerium && zoom <= 1)
                {
                    // A disk of radius 2 × scale, the horizon found in View. N is at the top and E
                    // at the left, as Screen places them.
                    RectangleF sky = new RectangleF((float)(this.width / 2.0 - 2 * scale), (float)(this.height / 2.0 - 2 * scale), (float)(4 * scale), (float)(4 * scale));
                    using (Brush b = new SolidBrush(Color.FromArgb(10, 20, 50))) g.FillEllipse(b, sky);
                    g.DrawEllipse(Pens.Gray, sky);
                    g.DrawString("N", font, Brushes.Gray, sky.X + sky.Width / 2, sky.Y);
                    g.DrawString("S", font, Brushes.Gray, sky.X + sky.Width / 2, sky.Bottom - 12);
                    g.DrawString("E", font, Brushes.Gray, sky.X, sky.Y + sky.Height / 2);
                    g.DrawString("W", font, Brushes.Gray, sky.Right - 10, sky.Y + sky.Height / 2);
                }
                // Layers are painted in order, each over the ones before it, so stars and bodies
                // come last and lie on top.
                if (DrawMilkyWay) DrawMilky(g, jd);
                if (DrawAxis) DrawAxes(g, jd);
                if (DrawFigures)
                    foreach (double[] line in figures)
                    {
                        PointF a, b;
                        // A figure segment is drawn only when both ends are visible; one with a
                        // hidden end is dropped entirely.
                        if (Screen(jd, line[0], line[1], out a) && Screen(jd, line[2], line[3], out b))
                            g.DrawLine(Pens.SteelBlue, a, b);
                    }
                if (DrawConstellationsNames)
                    foreach (Constellation c in constellations)
                    {
                        double ra = 0, dec = 0;
                        // Constellation label positions are J2000 and are precessed to the chart's
                        // date before projection.
                        coord.Precession(jd2000, jd, c.RA, c.DC, ref ra, ref dec);
                        PointF p;
                        if (Screen(jd, ra, dec, out p)) g.DrawString(c.name, font, Brushes.SlateGray, p);
                    }
                foreach (PStar s in stars)
                {
                    PointF p;
                    // Database objects are placed by their DateRA and DateDC as stored; they are
                    // not precessed here.
                    if (!Shown(s.Type) || !Screen(jd, s.DateRA, s.DateDC, out p)) continue;
                    DrawObject(g, font, s, p, zoom);
                }
                if (DrawSolarSysObjects)
                {
                    foreach (TCometData c in astros)
                    {
                        PointF p;
                        // Wrapped as PStar so DrawObject and the hit lists treat comets and
                        // asteroids like any other object.
                        PStar s = new PStar(c);
                        if (Screen(jd, s.DateRA, s.DateDC, out p)) DrawObject(g, font, s, p, zoom);
                    }
                    // Comets and asteroids ignore FilterList; the Sun, Moon and planets need "plt"
                    // in it.
                    if (Shown("plt"))
                        foreach (PStar s in planets)
                        {
                            PointF p;
                            if (Screen(jd, s.DateRA, s.DateDC, out p)) DrawObject(g, font, s, p, zoom);
                        }
                }
            }
            return bmp;
        }

        private void DrawObject(Graphics g, Font font, PStar s, PointF p, float zoom)
        {
            float r;
            switch (s.Type ?? "star")
            {
                case "star":
                    // Radius grows as magnitude falls: magnitude 0 gives 3.85 px, and magnitude 5
                    // gives 0.35, which is raised to 0.6. A zoom of 4 doubles either.
                    r = (float)Math.Max(0.6, (5.5 - s.Magnitud) * 0.7) * (float)Math.Sqrt(zoom);
                    g.FillEllipse(Brushes.White, p.X - r, p.Y - r, 2 * r, 2 * r);
                    break;
                case "plt":
                    // The Sun (0) and Moon (3) are drawn twice the size of the planets.
                    r = s.ipla == 0 || s.ipla == 3 ? 6 : 3;
                    g.FillEllipse(s.ipla == 0 ? Brushes.Yellow : s.ipla == 3 ? Brushes.LightGray : Brushes.Orange, p.X - r, p.Y - r, 2 * r, 2 * r);
                    break;
                case "cmt":
                case "ast":
                    r = 3;
                    g.DrawEllipse(Pens.LightGreen, p.X - r, p.Y - r, 2 * r, 2 * r);
                    break;
                default:
                    r = 4 * (float)Math.Sqrt(zoom);
                    // Clusters are gold, and planetary nebulae, remnants and types ending in "n"
                    // are sea green; all other types are red.
                    using (Pen pen = new Pen(s.Type == "gc" || s.Type == "oc" ? Color.Gold : s.Type == "pn" || s.Type == "snr" || s.Type.EndsWith("n") ? Color.LightSeaGreen : Color.IndianRed))
                        g.DrawEllipse(pen, p.X - r, p.Y - r / (s.Type == "s" || s.Type == "e" || s.Type == "g" ? 2 : 1), 2 * r, 2 * r / (s.Type == "s" || s.Type == "e" || s.Type == "g" ? 2 : 1));
                    break;
            }
            // Labels go on every non-star object that has a name, but only on stars brighter than
            // magnitude 2.5.
            if (DrawDenominations && !string.IsNullOrEmpty(s.Name) && ((s.Type ?? "star") != "star" || s.Magnitud < 2.5))
                g.DrawString(s.Name, font, Brushes.LightGray, p.X + r + 1, p.Y - 5);
            // Every object drawn is recorded, labelled or not, so LocateObject can find it.
            drawn.Add(s);
            drawnAt.Add(p);
        }

        private void DrawMilky(Graphics g, double jd)
        {
            if (milkyWay == null || milkyWay.Items == null) return;
            using (Brush brush = new SolidBrush(Color.FromArgb(28, 170, 190, 255)))
                foreach (JSMWRegions region in milkyWay.Items)
                    foreach (double[][][] polygon in region.geometry.coordinates)
                        foreach (double[][] ring in polygon)
                        {
                            List<PointF> points = new List<PointF>();
                            foreach (double[] v in ring)
                            {
                                double ra = 0, dec = 0;
                                // The region vertices are degrees of longitude, possibly negative.
                                // They are wrapped into 0 to 360, turned into hours, and precessed
                                // from J2000 to the chart's date.
                                coord.Precession(jd2000, jd, (v[0] + 360) % 360 / 15, v[1], ref ra, ref dec);
                                PointF p;
                                // Vertices off the chart are dropped, so a clipped region is
                                // filled from the points that remain.
                                if (Screen(jd, ra, dec, out p)) points.Add(p);
                            }
                            if (points.Count > 2) g.FillPolygon(brush, points.ToArray());
                        }
        }

        // The celestial equator and the local meridian.
        private void DrawAxes(Graphics g, double jd)
        {
            double lst = coord.SideralTime(jd);
            // 96 steps: the equator at every quarter hour of RA, and the meridian (RA equal to
            // sidereal time) every 1.875 degrees from -90 to +90 Dec.
            for (int i = 0; i < 96; i++)
            {
                PointF a, b;
                if (Screen(jd, i / 4.0, 0, out a) && Screen(jd, (i + 1) / 4.0, 0, out b)) g.DrawLine(Pens.DarkRed, a, b);
                if (Screen(jd, lst, -90 + i * 1.875, out a) && Screen(jd, lst, -90 + (i + 1) * 1.875, out b)) g.DrawLine(Pens.DarkGreen, a, b);
            }
        }

        /// <summary>
        /// A cross on the target; with dso set, a circle of the size of a deep-sky field too, over
        /// the sky survey image in the circle's square when one is at hand.
        /// </summary>
        public void DrawTarget(double jd, ref Bitmap bmp, bool dso)
        {
            PointF p;
            // Uses the view of the last getGraph. Nothing is drawn when the target is outside it,
            // or with no target or bitmap.
            if (Target == null || bmp == null || !Screen(jd, Target.DateRA, Target.DateDC, out p)) return;
            using (Graphics g = Graphics.FromImage(bmp))
            using (Pen pen = new Pen(Color.Red, 1.5f))
            {
                if (dso && DSSImage != null)
                {
                    // The survey image is stretched on a copy, so DSSImage itself stays unchanged.
                    RENLALIO.Imaging.FloatImage survey = (RENLALIO.Imaging.FloatImage)DSSImage.Clone();
                    survey.StdDevHist(1, 5);
                    survey.ReRange();
                    // Drawn into the 40 px square around the target, the same square as the field
                    // circle, whatever the zoom.
                    using (Bitmap image = survey.ToBitmap()) g.DrawImage(image, p.X - 20, p.Y - 20, 40, 40);
                }
                // Four arms leave an 8 px gap at the centre, so the target itself stays visible.
                g.DrawLine(pen, p.X - 12, p.Y, p.X - 4, p.Y);
                g.DrawLine(pen, p.X + 4, p.Y, p.X + 12, p.Y);
                g.DrawLine(pen, p.X, p.Y - 12, p.X, p.Y - 4);
                g.DrawLine(pen, p.X, p.Y + 4, p.X, p.Y + 12);
                if (dso) g.DrawEllipse(pen, p.X - 20, p.Y - 20, 40, 40);
            }
        }

        /// <summary>
        /// The object drawn nearest a point of the last chart (within 8 pixels), or null;
        /// cursorPos gets the coordinates under the point (of date, and J2000).
        /// </summary>
        public PStar LocateObject(double jd, int x, int y, ref PStar cursorPos)
        {
            // A null cursorPos is replaced by a new one, which the caller receives through the
            // ref.
            if (cursorPos == null) cursorPos = new PStar();
            double ra = 0, dec = 0;
            Sky(jd, x, y, ref ra, ref dec);
            cursorPos.DateRA = ra;
            cursorPos.DateDC = dec;
            // The J2000 fields follow from precessing the position of date.
            coord.Precession(jd, jd2000, ra, dec, ref cursorPos.RA, ref cursorPos.DC);
            PStar best = null;
            // 64 is 8 pixels squared. With a strict less-than, the earlier drawn object wins a
            // tie; one 5 px across and 5 px down (50) is taken.
            double bestD = 64;
            for (int i = 0; i < drawn.Count; i++)
            {
                double d = (drawnAt[i].X - x) * (drawnAt[i].X - x) + (drawnAt[i].Y - y) * (drawnAt[i].Y - y);
                if (d < bestD) { bestD = d; best = drawn[i]; }
            }
            return best;
        }

        /// <summary>The name, kind, magnitude and position of an object, a line each.</summary>
        public string GetInfo(double jd, PStar star)
        {
            double az = 0, alt = 0;
            // Altitude and azimuth are for the jd given, which need not be the chart's date.
            Horizontal(jd, star.DateRA, star.DateDC, ref az, ref alt);
            string text = star.Name;
            if (!string.IsNullOrEmpty(star.Designation)) text += " (" + star.Designation + ")";
            text += "\r\n" + (star.Type ?? "star") + "  mag " + star.Magnitud.ToString("F1");
            text += "\r\nRA " + Hours.ToString(star.DateRA) + "  Dec " + Grades.ToString(star.DateDC);
            text += "\r\n" + textAltitude + " " + alt.ToString("F1") + "º  " + textAzimut + " " + az.ToString("F1") + "º";
            return text;
        }

        /// <summary>
        /// The Moon picture with its dark part shaded: phase is the Moon's elongation from the
        /// Sun, 0 to 360 degrees (0 new, 180 full), lit from the west while it waxes.
        /// </summary>
        public Bitmap GetMoonFase(RectangleF rect, int phase, Bitmap moon)
        {
            Bitmap bmp = new Bitmap(Math.Max(1, (int)rect.Width), Math.Max(1, (int)rect.Height));
            using (Graphics g = Graphics.FromImage(bmp))
            using (Brush shadow = new SolidBrush(Color.FromArgb(200, 0, 0, 0)))
            {
                g.DrawImage(moon, 0, 0, bmp.Width, bmp.Height);
                // c is 1 at phase 0, 0 at 90 and -1 at 180.
                double c = Math.Cos(phase * rads);
                float rx = bmp.Width / 2f, ry = bmp.Height / 2f;
                // Phases 0 to 179 count as waxing; 180, full, falls to the waning branch.
                bool waxing = (phase % 360) < 180;
                for (int y = 0; y < bmp.Height; y++)
                {
                    // Each row's centre is normalised to -1 to 1; rows outside the disk are
                    // skipped.
                    double dy = (y + 0.5 - ry) / ry;
                    if (Math.Abs(dy) >= 1) continue;
                    // Half-width of the disk on this row, in pixels.
                    double half = Math.Sqrt(1 - dy * dy) * rx;
                    // The terminator runs at c times the half-width: c = 1 new (all dark), -1 full.
                    float terminator = (float)(c * half);
                    // Waxing shades from the left limb to the terminator. At phase 90 (c = 0) the
                    // left half is dark; at 0 the whole row is dark.
                    if (waxing) g.FillRectangle(shadow, rx - (float)half, y, terminator + (float)half, 1);
                    else g.FillRectangle(shadow, rx - terminator, y, terminator + (float)half, 1);
                }
            }
            return bmp;
        }

        #endregion

        /// <summary>
        /// Asks the Digitized Sky Survey (a web service) for the field around the target, 30
        /// arcminutes across; ImageReadyEvent tells when DSSImage holds it.
        /// </summary>
        public void GetDSSImage()
        {
            // Each call makes a new request object, and DSSImage then reflects this request, not
            // the last one.
            dss = new ESODigitizedSkySurvey();
            // The survey's event is passed on with this Projection as the sender.
            dss.ImageReadyEvent += (s, e) => { if (ImageReadyEvent != null) ImageReadyEvent(this, e); };
            // Requests the target's J2000 RA and DC; Target must not be null.
            dss.GetImage(Target.RA, Target.DC, 30, 30, true);
        }
    }
}
