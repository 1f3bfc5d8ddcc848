/*
 * Keeps a catalogue of comet and asteroid orbital elements keyed by name, and computes ephemerides
 * from it. Each load method first sets the source flag and path on the shared MPC loader, then
 * passes the catalogue to it by ref. Each CalcEphemerids overload that takes a DateTime converts
 * it to a Julian day through CoordsTime. Each object is then sent to the comet or asteroid routine
 * of the Ephemerids calculator according to its ObjetType. The catalogue must be loaded before the
 * batch calculation can produce anything.
 */
using System.Collections.Generic;

namespace RENLALIO.Astronomy.Ephemerids
{
    public class MPCData
    {
        /// <summary>
        /// Candidate comet sources; CometServer is used whenever a comet load is flagged as a URI,
        /// and it starts as the first entry.
        /// </summary>
        public List<string> CometServers;
        public string CometServer;
        public List<string> AsteroidServers;
        public string AsteroidServer;

        public int fromItem;
        /// <summary>
        /// Passed to loadAsteroidMPC as its second argument; defaults to 1000.
        /// </summary>
        public int toItem;

        /// <summary>
        /// Output of the batch CalcEphemerids, rebuilt on each call in the key order of astros.
        /// </summary>
        public List<TCometData> ephemerids;
        public SortedList<string, OrbitalElements> astros;

        public Astrometry.MPC mpc;

        CoordsTime coord;
        public Ephemerids ephm;
        ObservatoryLocation observatory;

        /// <summary>
        /// Write-only; it forwards the location to ephm, which the constructor creates, so the
        /// assignment cannot reach a null calculator.
        /// </summary>
        public ObservatoryLocation Observatory
        {
            set
            {
                observatory = value;
                ephm.Observatory = observatory;
            }
        }
        public MPCData()
        {
            CometServers = new List<string>();
            CometServers.Add("http://www.minorplanetcenter.org/iau/Ephemerides/Comets/Soft00Cmt.txt");
            CometServers.Add("http://www.astro.cz/mpcorb/COMET.DAT");
            CometServers.Add("http://mpcorb.klet.org/COMET.DAT");
            CometServers.Add("http://cfa-www.harvard.edu/iau/Ephemerides/Comets/Soft00Cmt.txt");
            CometServer = CometServers[0];

            AsteroidServers = new List<string>();
            AsteroidServers.Add("http://www.minorplanetcenter.org/iau/MPCORB/MPCORB.DAT");
            AsteroidServers.Add("http://www.astro.cz/mpcorb/MPCORB.DAT");
            AsteroidServers.Add("http://mpcorb.klet.org/MPCORB.DAT");
            AsteroidServer = AsteroidServers[0];

            fromItem = 0;
            toItem = 1000;

            astros = new SortedList<string, OrbitalElements>();
            mpc = new Astrometry.MPC();
            coord = new CoordsTime();
            ephm = new Ephemerids();
            // Both options start off; callers can change them through the public ephm field.
            ephm.ApparentPos = false;
            ephm.Paralax = false;

            ephemerids = new List<TCometData>();
        }
        /// <summary>
        /// Only the catalogue is cleared; ephemerids keeps its last results until the next batch
        /// calculation.
        /// </summary>
        public void Reset()
        {
            astros.Clear();
        }
        /// <summary>
        /// When uri is true the configured CometServer is used and source is ignored; otherwise
        /// source is the path.
        /// </summary>
        public void ProcessCometData(bool uri, string source)
        {
            mpc.uriComets = uri;
            mpc.PathComets = uri ? CometServer : source;
            mpc.loadCometMPC(ref astros);
        }
        public void ProcessAsteroidData(bool uri, string source)
        {
            mpc.uriAsteroids = uri;
            mpc.PathAsteroids = uri ? AsteroidServer : source;
            mpc.loadAsteroidMPC(ref astros, toItem);
        }
        /// <summary>
        /// Clears the catalogue, then loads comets before asteroids from the selected servers,
        /// replacing any local paths set earlier.
        /// </summary>
        public void UpdateFromWeb()
        {
            astros.Clear();
            mpc.uriAsteroids = true;
            mpc.uriComets = true;
            mpc.PathAsteroids = AsteroidServer;
            mpc.PathComets = CometServer;
            mpc.loadCometMPC(ref astros);
            mpc.loadAsteroidMPC(ref astros,toItem);
        }
        public void CalcEphemerids(System.DateTime date)
        {
            double JD = coord.JulianDay(date);
            CalcEphemerids(JD);
        }
        /// <summary>
        /// Each catalogue entry yields one TCometData; entries whose type is neither "C" nor "A"
        /// are still added, carrying only their name and type.
        /// </summary>
        public void CalcEphemerids(double JD)
        {
            ephemerids.Clear();

            // Calculate Sun
            TPlanetData sunPos = new TPlanetData();
            this.ephm.Sun(JD, ref sunPos);

            for (int i = 0; i < astros.Count; i++)
            {
                OrbitalElements obj = astros[astros.Keys[i]];
                TCometData tme = new TCometData();
                tme.Name = obj.Name;
                tme.ObjetType = obj.ObjetType;
                if (obj.ObjetType == "C")
                    this.ephm.CalcComet(JD, obj, ref tme,true);
                else if (obj.ObjetType == "A")
                    this.ephm.CalcAsteroid(JD, obj, ref tme,true);

                ephemerids.Add(tme);
            }
        }
        public TCometData CalcEphemerids(System.DateTime date, string name)
        {
            double JD = coord.JulianDay(date);
            return CalcEphemerids(JD, name);
        }
        /// <summary>
        /// Returns null when the name is not a key of astros, so callers must check the result.
        /// </summary>
        public TCometData CalcEphemerids(double JD, string name)
        {
            if (astros.ContainsKey(name))
            {
                OrbitalElements obj = astros[name];
                return CalcEphemerids(JD, obj);
            }
            else return null;
        }
        public TCometData CalcEphemerids(System.DateTime date, OrbitalElements orbit)
        {
            double JD = coord.JulianDay(date);
            return CalcEphemerids(JD,orbit);
        }
        public TCometData CalcEphemerids(double JD, OrbitalElements orbit)
        {
           // Calculate Sun
            TPlanetData sunPos = new TPlanetData();
            this.ephm.Sun(JD, ref sunPos);
            TCometData tme = new TCometData();
                tme.Name = orbit.Name;
                tme.ObjetType = orbit.ObjetType;
                if (orbit.ObjetType == "C")
                    this.ephm.CalcComet(JD, orbit, ref tme,true);
                else if (orbit.ObjetType == "A")
                    this.ephm.CalcAsteroid(JD, orbit, ref tme,true);
                return tme;
        }
        /// <summary>
        /// Sets the asteroid source and returns the opened reader without filling astros; the
        /// caller holds the reader.
        /// </summary>
        public System.IO.StreamReader OpenAsteroids(string filename, bool uri)
        {
            mpc.uriAsteroids = uri;
            mpc.PathAsteroids = filename;
            return mpc.OpenAsteroidsMPC();
        }
        public System.IO.StreamReader OpenComets(string filename, bool uri)
        {
            mpc.uriComets = uri;
            mpc.PathComets = filename;
            return mpc.OpenCometMPC();
        }
    }
}
