/*
 * Keeps a sky chart control and the application options in step with a small tool window. Each
 * time the window is activated, every control is reloaded from the chart and the options while the
 * busy flag mutes the handlers. After that, user changes flow back out: type checkboxes rebuild
 * the chart's filter, overlay checkboxes set single chart flags and redraw, and a site choice is
 * saved and handed to the chart. A name search looks in the database and then in the chart, sets
 * the chart target and raises UserTargetChanged. Comet or asteroid import parses orbital elements
 * through MPCData, stores each set in the database, shows a computed ephemeris for it, and then
 * reloads and redraws the chart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
//
using EQAlign.Skin;
using EQAlign.Controls;
using RENLALIO.Projection;
using RENLALIO.Astronomy;
using RENLALIO.Astronomy.Ephemerids;
using System.ComponentModel;

namespace EQAlign
{
    /// <summary>
    /// Settings panel for the sky chart: target search, observing site, drawn object types and
    /// overlays, and comet and asteroid orbit import. The busy flag separates filling the controls
    /// from code from changes made by the user.
    /// </summary>
    public class frmSkyChart : System.Windows.Forms.Form
    {
        private GroupBox grSearch;
        private ComboBox cbSearch;
        private Label lName;
        /// <summary>
        /// Holds 22 checkboxes and nothing else. Activated and SetFilter loop over its children and
        /// read each Tag, so a new child must be a CheckBox with either a type code or "-" as its
        /// Tag.
        /// </summary>
        private GroupBox grFilter;
        private CheckBox chkE;
        private CheckBox chkI;
        private CheckBox chkDS;
        private CheckBox chkS0;
        private CheckBox chkGG;
        private CheckBox chkG;
        private CheckBox chkS;
        /// <summary>
        /// Although it sits in the type group, its Tag is "-", so it sets DrawSolarSysObjects and
        /// never adds to the filter list.
        /// </summary>
        private CheckBox chkComet;
        private CheckBox chkP;
        private CheckBox chkSNR;
        private CheckBox chkPN;
        private CheckBox chkSFR;
        private CheckBox chkRN;
        private CheckBox chkDN;
        private CheckBox chkBN;
        private CheckBox chkGC;
        private CheckBox chkOC;
        /// <summary>
        /// These five boxes and chkComet are the six overlay boxes tagged "-". Each one has its own
        /// handler that sets one chart flag.
        /// </summary>
        private CheckBox chkNames;
        private CheckBox chkFigures;
        private CheckBox chkMWay;
        private CheckBox chkConstellations;
        private CheckBox chkAxis;
        private GroupBox grObs;
        private ComboBox cObservatories;
        private Label lSelect;
        private ToolTip toolTip1;

        /// <summary>
        /// process and ucProjection are used without null checks in Load and Activated, so both
        /// must be assigned before the form is shown.
        /// </summary>
        public RENLALIOProcesses process { get; set; }
        public UCProjection ucProjection { get; set; }

        /// <summary>
        /// A default instance exists so that Activated can read the server lists even if MPC is
        /// never assigned. The combos are filled only while they are empty, so assigning MPC after
        /// the first activation doesn't refill them.
        /// </summary>
        private MPCData mpc = new MPCData();

        /// <summary>
        /// Bound as the DataSource of cObservatories once the database has filled it.
        /// </summary>
        private IList listSites;
        /// <summary>
        /// Either "C" or "A". The two Process methods set it before their loops; Calc and ShowData
        /// branch on it.
        /// </summary>
        private string objtype;
        private OrbitalElements orbit;
        /// <summary>
        /// Used by ShowData for the horizontal coordinates, the hour angle and the rise,
        /// culmination and set times.
        /// </summary>
        private CoordsTime tm;
        /// <summary>
        /// Replaced with a new instance by each Calc call that computes. It keeps its old value
        /// when Calc returns early.
        /// </summary>
        private TCometData eph;
        /// <summary>
        /// Computes the Sun and the comet or asteroid positions in Calc.
        /// </summary>
        private Ephemerids ephm;

        private TabControl tabControl1;
        private TabPage tabGeneral;
        private TabPage tabComets;
        private ImageList imageList1;
        private GroupBox gAsteroids;
        private Button cmdDownloadAsteroids;
        private ComboBox cAsteroidsServer;
        private TextBox TAsteroidFileName;
        private RadioButton optAsteroidWWW;
        private RadioButton optAsteroidFromDisk;
        private Button cmdAsteridOpen;
        private GroupBox gComets;
        private Button cmdDownloadComets;
        private ComboBox cCometServer;
        private TextBox TCometFileName;
        private RadioButton optCometWWW;
        private RadioButton optCometFromDisk;
        private Button cmdCometOpen;
        private TextBox TResPos;
        /// <summary>
        /// The designer gives it a range of 0 to 500000, a step of 100 and a starting value of
        /// 1000. Activated then overwrites the value with the saved option.
        /// </summary>
        internal NumericUpDown TAsteroidTo;
        private Label lInfo;
        /// <summary>
        /// True while code sets control values, so the CheckedChanged and SelectedIndexChanged
        /// handlers don't send those values back to the chart, the options or the database.
        /// </summary>
        private bool busy = false;

        /// <summary>
        /// Write-only. There is no null check, and a null value would make Activated throw when it
        /// reads the server lists.
        /// </summary>
        public MPCData MPC
        {
            set
            {
                mpc = value;
            }
        }
        /// <summary>
        /// The skin is applied as soon as it is assigned. There is no getter.
        /// </summary>
        public Skin.RENLALIOSkin skin
        {
            // ApplySkin runs against controls that already exist, because the constructor has run
            // InitializeComponent by then.
            set { value.ApplySkin(this); }
        }

        /// <summary>
        /// Raised only by Search(string), with the coordinate pair chosen by ScopeJDate.
        /// </summary>
        public event
        TargetChanged UserTargetChanged;

        /// <summary>
        /// Owns toolTip1 and imageList1 and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmSkyChart()
        {
            //
            // Necesario para admitir el Diseñador de Windows Forms
            //
            InitializeComponent();
            // Created here so that the Clear in Activated has a list to work on during the first
            // activation.
            listSites = new ArrayList();
        }

        /// <summary>
        /// ephm and tm take the observatory location once, when the form loads.
        /// </summary>
        private void frmSkyChart_Load(object sender, EventArgs e)
        {
            ephm = new Ephemerids();
            ephm.Observatory = process.RENLALIOOptions.observatoryLocation;

            tm = new CoordsTime();
            tm.Observatory = process.RENLALIOOptions.observatoryLocation;
            // Starts as an empty instance and is replaced by Calc on each computation.
            eph = new TCometData();
        }

        private void frmSkyChart_Activated(object sender, EventArgs e)
        {
            // Activated runs each time the window regains focus, so every control is reloaded from
            // the chart and options with the handlers muted.
            busy = true;
            // The type codes the chart currently shows. A box is checked only when its Tag is in
            // this list.
            ArrayList filterchecked = ucProjection.GetFilter();
            foreach (CheckBox ctl in grFilter.Controls)
            {
                // A Tag of "-" marks overlay boxes that have their own handlers and chart flags.
                // The rest carry the object-type code kept in the chart filter. Every child of
                // grFilter must be a CheckBox or this cast throws.
                if ((string)ctl.Tag != "-")
                    ctl.Checked = filterchecked.Contains((string)ctl.Tag);
            }

            // The overlay boxes mirror the chart's own flags. Because busy is set, these
            // assignments don't write back or redraw.
            chkMWay.Checked = ucProjection.SkyChart.DrawMilkyWay;
            chkFigures.Checked = ucProjection.SkyChart.DrawFigures;
            chkConstellations.Checked = ucProjection.SkyChart.DrawConstellationsNames;
            chkNames.Checked = ucProjection.SkyChart.DrawDenominations;
            chkAxis.Checked = ucProjection.SkyChart.DrawAxis;
            chkComet.Checked = ucProjection.SkyChart.DrawSolarSysObjects;

            // The site list is read from the database only while the combo is empty, so it loads
            // once per form instance.
            if (cObservatories.Items.Count == 0)
            {
                listSites.Clear();
                // Clearing the binding empties the combo before it is bound again.
                cObservatories.DataSource = null;
                // Passed by ref, so the call may replace listSites, which is why it is checked for
                // null before binding.
                process.RENLALIODataBase.getSiteList(ref listSites);
                if (listSites != null)
                {
                    // Binding can change the selection. Because busy is set,
                    // cObservatories_SelectedIndexChanged ignores it and doesn't save options.
                    cObservatories.DataSource = listSites;
                }
            }
            // The saved site is selected only if it appears in the list. Otherwise the combo keeps
            // its current selection.
            if (cObservatories.Items.Contains(process.RENLALIOOptions.Observatory))
            {
                cObservatories.SelectedItem = process.RENLALIOOptions.Observatory;
            }

            // Runs on every activation, so the localized texts are set again each time the window
            // comes back into focus.
            SetUILanguage();



            // The radio buttons only reflect the saved choice. The open button always reads a file
            // and the download button always reads the selected server, whichever radio is set.
            optCometFromDisk.Checked = process.RENLALIOOptions.CometFromDisk;
            optCometWWW.Checked = !process.RENLALIOOptions.CometFromDisk;
            TCometFileName.Text = process.RENLALIOOptions.CometFilePath;
            // A saved server that isn't a built-in one goes in first, so SelectedIndex = 0 picks
            // it; a built-in one is selected where it sits. At least one item must exist, or
            // setting index 0 throws.
            if (cCometServer.Items.Count == 0)
            {
                if (!String.IsNullOrEmpty(process.RENLALIOOptions.CometServer) && !mpc.CometServers.Contains(process.RENLALIOOptions.CometServer))
                    cCometServer.Items.Add(process.RENLALIOOptions.CometServer);
                foreach (string s in mpc.CometServers)
                    cCometServer.Items.Add(s);
                cCometServer.SelectedIndex = 0;
                // With an empty saved name, the index-0 choice stays, which is the first built-in
                // server. Example: saved "X", built-ins [s1, s2]: the items become [X, s1, s2] and
                // X is selected.
                if (!String.IsNullOrEmpty(process.RENLALIOOptions.CometServer))
                    cCometServer.SelectedItem = process.RENLALIOOptions.CometServer;
            }

            optAsteroidFromDisk.Checked = process.RENLALIOOptions.AsteroidFromDisk;
            optAsteroidWWW.Checked = !process.RENLALIOOptions.AsteroidFromDisk;
            TAsteroidFileName.Text = process.RENLALIOOptions.AsteroidFilePath;
            if (cAsteroidsServer.Items.Count == 0)
            {
                if (!String.IsNullOrEmpty(process.RENLALIOOptions.AsteroidServer) && !mpc.AsteroidServers.Contains(process.RENLALIOOptions.AsteroidServer))
                    cAsteroidsServer.Items.Add(process.RENLALIOOptions.AsteroidServer);
                foreach (string s in mpc.AsteroidServers)
                    cAsteroidsServer.Items.Add(s);
                cAsteroidsServer.SelectedIndex = 0;
                if (!String.IsNullOrEmpty(process.RENLALIOOptions.AsteroidServer))
                    cAsteroidsServer.SelectedItem = process.RENLALIOOptions.AsteroidServer;
            }
            // NumericUpDown throws if the saved value is outside 0..500000.
            TAsteroidTo.Value = process.RENLALIOOptions.AsteroidTo;
            // Cleared last, so only user actions after this point reach the handlers.
            busy = false;
        }

        private void SetUILanguage()
        {
            // Replaces the designer's texts with localized ones. grFilter.Text is assigned again
            // further down with _goto_info_type, and that later value is the one shown.
            this.Text = process.Messages.getString("_mw_Projection");
            // The tab and the window title use the same key.
            tabGeneral.Text = process.Messages.getString("_mw_Projection");
            lSelect.Text = process.Messages.getString("_devMainCamChoose");
            grSearch.Text = process.Messages.getString("_goto_search_title");
            lName.Text = process.Messages.getString("_planificator_name");
            grObs.Text = process.Messages.getString("_SettingsObservatory");
            grFilter.Text = process.Messages.getString("_goto_objects");
            chkComet.Text = process.Messages.getString("_devmountcometast");

            tabComets.Text = process.Messages.getString("_devmountcometast");
            gComets.Text = process.Messages.getString("_prj_comets");
            gAsteroids.Text = process.Messages.getString("_prj_asteroids");
            // The comet and asteroid groups share the same file and server captions.
            optCometFromDisk.Text = process.Messages.getString("_dlgOE_File");
            optAsteroidFromDisk.Text = process.Messages.getString("_dlgOE_File");
            optCometWWW.Text = process.Messages.getString("_dlgOE_Http");
            optAsteroidWWW.Text = process.Messages.getString("_dlgOE_Http");
            lInfo.Text = process.Messages.getString("_dlgoe_info");

            chkG.Text = process.Messages.getString("show_g");
            chkS.Text = process.Messages.getString("show_s");
            chkE.Text = process.Messages.getString("show_e");
            chkI.Text = process.Messages.getString("show_i");
            chkS0.Text = process.Messages.getString("show_s0");
            chkDS.Text = process.Messages.getString("show_ds");
            chkGG.Text = process.Messages.getString("show_gg");
            chkOC.Text = process.Messages.getString("show_oc");
            chkGC.Text = process.Messages.getString("show_gc");
            chkDN.Text = process.Messages.getString("show_dn");
            chkPN.Text = process.Messages.getString("show_pn");
            chkSFR.Text = process.Messages.getString("show_sfr");
            chkBN.Text = process.Messages.getString("show_bn");
            chkSNR.Text = process.Messages.getString("show_snr");
            chkRN.Text = process.Messages.getString("show_rn");
            chkP.Text = process.Messages.getString("show_p");
            chkMWay.Text = process.Messages.getString("show_mw");
            chkFigures.Text = process.Messages.getString("show_figures");
            chkConstellations.Text = process.Messages.getString("show_cnames");
            chkNames.Text = process.Messages.getString("show_names");
            chkAxis.Text = process.Messages.getString("show_axis");


            // The tooltip is attached to the search combo here, using localized text.
            toolTip1.SetToolTip(cbSearch, process.Messages.getString("_goto_search_titleMsg"));
            grFilter.Text = process.Messages.getString("_goto_info_type");

        }

        /// <summary>
        /// Search() clears busy before it selects its first match, so that match becomes the target
        /// at once. Selections made while busy are ignored.
        /// </summary>
        private void cbSearch_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (busy)
                return;
            Search((string)cbSearch.SelectedItem);
        }

        /// <summary>
        /// Only Enter runs the partial search, so typing doesn't query the database on each key.
        /// </summary>
        private void cbSearch_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Search();
        }


        /// <summary>
        /// Partial-name search: database matches come first, then objects known to the chart. With
        /// no matches the list stays empty and the target is unchanged.
        /// </summary>
        private void Search()
        {
            // Set while the items are cleared and refilled, so those selection changes don't run a
            // full lookup.
            busy = true;
            string str = cbSearch.Text;
            IList ls = new ArrayList();
            // The database fills ls by ref with names that contain str.
            process.RENLALIODataBase.getObjectNameLikeList(str, ref ls);

            cbSearch.Items.Clear();
            foreach (String srch in ls)
            {
                cbSearch.Items.Add(srch);
            }
            // ls is replaced with the chart's own matches, which are appended after the database
            // ones.
            ls = ucProjection.SearchAstro(str);
            foreach (String srch in ls)
            {
                cbSearch.Items.Add(srch);
            }
            busy = false;
            // Example: Enter on "M3" lists the database matches and then the chart matches.
            // Selecting index 0 fires the selection handler, which calls Search with that first
            // name.
            if (cbSearch.Items.Count > 0)
                cbSearch.SelectedIndex = 0;
        }

        /// <summary>
        /// Looks in the database first and falls back to the chart's own objects. If neither
        /// returns an object with an Id, nothing changes and no event is raised.
        /// </summary>
        private void Search(string search)
        {
            // A fresh object, so a failed database lookup leaves no earlier values behind before
            // the chart fallback.
            PStar ps = new PStar();
            if (process.RENLALIODataBase.getObject(search, ref ps) != RENLALIO.Database.eStatusDB.Success)
            {
                // GetAstro may return null, which the next test covers.
                ps = ucProjection.GetAstro(search);
            }
            if (ps != null && ps.Id != "")
            {
                EquatorialCoords eq = new EquatorialCoords();
                // ScopeJDate picks the coordinates sent to listeners. The chart target always
                // receives both the date and the catalogue pair.
                if (process.RENLALIOOptions.ScopeJDate)
                {
                    eq.RightAscension = ps.DateRA;
                    eq.Declination = ps.DateDC;
                }
                else
                {
                    eq.RightAscension = ps.RA;
                    eq.Declination = ps.DC;
                }

                // The target gets both coordinate pairs whatever ScopeJDate says. Only the event
                // payload depends on that option.
                ucProjection.SkyChart.Target.DateRA = ps.DateRA;
                ucProjection.SkyChart.Target.DateDC = ps.DateDC;
                ucProjection.SkyChart.Target.RA = ps.RA;
                ucProjection.SkyChart.Target.DC = ps.DC;
                ucProjection.getImage(false);
                // Raised only after the chart has been redrawn with the new target.
                if (UserTargetChanged != null) UserTargetChanged(eq);
            }
        }
        /// <summary>
        /// Shared handler for the 16 type boxes, the ones whose Tag isn't "-".
        /// </summary>
        private void chk_CheckedChanged(object sender, EventArgs e)
        {
            if (busy)
                return;

            SetFilter();
        }
        /// <summary>
        /// The list is rebuilt from scratch on each change, and the chart receives the whole set.
        /// Example: with only chkG and chkOC checked, it holds star, mark, oc and g.
        /// </summary>
        private void SetFilter()
        {
            ArrayList filter = new ArrayList();
            // Stars and marks are always in the filter, so no checkbox can hide them.
            filter.Add("star");
            filter.Add("mark");
            foreach (CheckBox ctl in grFilter.Controls)
            {
                if ((string)ctl.Tag != "-")
                    if (ctl.Checked)
                        filter.Add((string)ctl.Tag);
            }
            ucProjection.SetFilter(filter);
        }
 
        /// <summary>
        /// Each overlay handler sets one chart flag and redraws. While busy, the flag is left as it
        /// is.
        /// </summary>
        private void chkMWay_CheckedChanged(object sender, EventArgs e)
        {
            if (busy)
                return;

            // Written directly to the chart, so the choice lasts only as long as the chart keeps
            // it. Activated reads it back from there.
            ucProjection.SkyChart.DrawMilkyWay = chkMWay.Checked;
            ucProjection.getImage(false);
        }

        private void chkFigures_CheckedChanged(object sender, EventArgs e)
        {
            if (busy)
                return;

            ucProjection.SkyChart.DrawFigures = chkFigures.Checked;
            ucProjection.getImage(false);
        }

        private void chkNames_CheckedChanged(object sender, EventArgs e)
        {
            if (busy)
                return;

            ucProjection.SkyChart.DrawDenominations = chkNames.Checked;
            ucProjection.getImage(false);
        }

        private void chkConstellations_CheckedChanged(object sender, EventArgs e)
        {
            if (busy)
                return;

            ucProjection.SkyChart.DrawConstellationsNames = chkConstellations.Checked;
            ucProjection.getImage(false);
        }

        private void chkAxis_CheckedChanged(object sender, EventArgs e)
        {
            if (busy)
                return;

            ucProjection.SkyChart.DrawAxis = chkAxis.Checked;
            ucProjection.getImage(false);
        }

        private void chkComet_CheckedChanged(object sender, EventArgs e)
        {
            if (busy)
                return;

            // Controls whether imported comets and asteroids are drawn at all.
            ucProjection.SkyChart.DrawSolarSysObjects = chkComet.Checked;
            ucProjection.getImage(false);
        }

        private void cObservatories_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (busy)
                return;

            // The choice is saved before GetSiteByName runs, and observatoryLocation is read only
            // after it.
            String sel = (string)cObservatories.SelectedItem;
            process.RENLALIOOptions.Observatory = sel;
            process.RENLALIOOptions.SaveOptions();
            // GetSiteByName updates observatoryLocation from the chosen name, and the chart then
            // takes that location.
            process.RENLALIOOptions.GetSiteByName(sel);
            ucProjection.SkyChart.Observatory = process.RENLALIOOptions.observatoryLocation;
            ucProjection.getImage(false);
        }

        /// <summary>
        /// Cancelling the dialog changes nothing. Only a confirmed file is shown in the text box
        /// and processed.
        /// </summary>
        private void cmdCometOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog Dialog = new OpenFileDialog();

            // Only files with the .dat extension are offered.
            Dialog.Filter = "Formato MPC|*.dat";
            Dialog.FilterIndex = 0;
            Dialog.RestoreDirectory = true;
            if (Dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                TCometFileName.Text = Dialog.FileName;
                ProcessCometData(false, Dialog.FileName);
            }
        }

        /// <summary>
        /// Sends the combo's SelectedItem as the server address.
        /// </summary>
        private void cmdDownloadComets_Click(object sender, EventArgs e)
        {
            ProcessCometData(true, (string)cCometServer.SelectedItem);
        }

        /// <summary>
        /// Works like cmdCometOpen_Click but passes the file to the asteroid import.
        /// </summary>
        private void cmdAsteridOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog Dialog = new OpenFileDialog();

            Dialog.Filter = "Formato MPC|*.dat";
            Dialog.FilterIndex = 0;
            Dialog.RestoreDirectory = true;
            if (Dialog.ShowDialog() == DialogResult.OK)
            {
                TAsteroidFileName.Text = Dialog.FileName;
                ProcessAsteroidData(false, Dialog.FileName);
            }
        }

        /// <summary>
        /// Sends the selected asteroid server to the import.
        /// </summary>
        private void cmdDownloadAsteroids_Click(object sender, EventArgs e)
        {
            ProcessAsteroidData(true, (string)cAsteroidsServer.SelectedItem);
        }

        /// <summary>
        /// uri true means source is a server address, false a file path. objtype must be set before
        /// the loop because Calc and ShowData read it along with the orbit field.
        /// </summary>
        private void ProcessCometData(bool uri, string source)
        {
            // The wait cursor is restored at the end of the method.
            this.Cursor = Cursors.WaitCursor;
            objtype = "C";
            // The server is set from the combo even when the source is a file.
            mpc.CometServer = (string)cCometServer.SelectedItem;

            // Parses the source and fills mpc.astros with element sets keyed by name.
            mpc.ProcessCometData(uri, source);

            SortedList<string, OrbitalElements> astros = mpc.astros;
            for (int i = 0; i < astros.Count; i++)
            {
                // orbit is a field, not a local, because Calc reads the current element set from
                // it.
                orbit = astros.Values[i];
                RENLALIO.Database.eStatusDB sdb = RENLALIO.Database.eStatusDB.Success;
                // Every stored set is stamped "C" before it is written to the database.
                orbit.ObjetType = "C";
                sdb = process.RENLALIODataBase.UpdateSolarSysObject(orbit);
                // Shows the ephemeris computed from orbit, which was just set above.
                ShowData();
                // The loop runs on the UI thread without pumping messages, so the box is repainted
                // by hand to show progress.
                TResPos.Refresh();
            }
            // Emptied after all items are stored and shown.
            astros.Clear();
            // The chart reloads its solar-system objects after the database writes, so that the
            // redraw includes the new orbits.
            ucProjection.SkyChart.LoadSolarSys();
            ucProjection.getImage(false);
            // Replaces the last object's position text once all items are stored.
            TResPos.Text = "OK";
            this.Cursor = Cursors.Default;
        }

        private void ProcessAsteroidData(bool uri, string source)
        {
            this.Cursor = Cursors.WaitCursor;
            objtype = "A";

            // Limits how many entries are read from the file or server, counting from item 0. The
            // default is 1000 out of a source with more than 150,000 entries.
            int to = (int)TAsteroidTo.Value;
            // Always starts at item 0. Only the upper bound comes from TAsteroidTo.
            mpc.fromItem = 0;
            mpc.toItem = (int)TAsteroidTo.Value;
            mpc.AsteroidServer = (string)cAsteroidsServer.SelectedItem;

            // Parses at most the configured range into mpc.astros.
            mpc.ProcessAsteroidData(uri, source);

            SortedList<string, OrbitalElements> astros = mpc.astros;
            for (int i = 0; i < astros.Count; i++)
            {
                orbit = astros.Values[i];
                // Every asteroid set is stamped "A" before it is stored, just as comets are
                // stamped "C".
                orbit.ObjetType = "A";
                RENLALIO.Database.eStatusDB sdb = RENLALIO.Database.eStatusDB.Success;
                sdb = process.RENLALIODataBase.UpdateSolarSysObject(orbit);
                ShowData();
                TResPos.Refresh();
            }
            astros.Clear();
            // Reloads and redraws only once, after the whole batch, not after each item.
            ucProjection.SkyChart.LoadSolarSys();
            ucProjection.getImage(false);
            // Replaces the last asteroid's ephemeris text once all items are done.
            TResPos.Text = "OK";
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Calc must run first, because it builds the eph this method reads and returns the Julian
        /// day used for the horizontal coordinates.
        /// </summary>
        private void ShowData()
        {
            double JD = Calc();
            string info;
            double azimuth = 0;
            double altitude = 0;

            // The type comes from eph, which Calc copies from objtype.
            info = eph.ObjetType == "C" ? "Cometa " : "Asteroide ";
            info += eph.Name.Trim();
            // Right ascension is formatted with Hours and declination with Grades, for both the
            // J2000 and the of-date pair.
            info += "\r\nJ2000 AR: " + Hours.ToString(eph.alphaJ2000);
            info += " DC: " + Grades.ToString(eph.deltaJ2000);
            info += "\r\nDate AR: " + Hours.ToString(eph.alpha);
            info += " DC: " + Grades.ToString(eph.delta);
            info += "\r\nDistancia al Sol: " + eph.distance.ToString();
            info += "\r\nDistancia a la Tierra: " + eph.Delta.ToString();
            info += "\r\nElongación: " + eph.elongation.ToString();
            // Phase is printed only for asteroids.
            if (objtype == "A")
                info += "\r\nFase: " + eph.phase.ToString("F");
            // Magnitude uses fixed-point format.
            info += "\r\nMagnitud prevista: " + eph.magnitude.ToString("F") + "\r\n";

            // Azimuth and altitude are filled by ref from the of-date coordinates at JD.
            tm.Equatorial2Horizontal(JD, eph.alpha, eph.delta, ref azimuth, ref altitude);
            info += "\r\nAzmt: " + Grades.ToString(azimuth);
            info += " Alt: " + Grades.ToString(altitude);
            info += "\r\n A.H.: " + Hours.ToString(tm.HourAngle(JD, eph.alpha));

            double rise = 0;
            double set = 0;
            double culmination = 0;
            // Rise, culmination and set are filled by ref. The zero test that follows relies on
            // their starting value of 0.
            tm.RiseCulminationSet(1, JD, eph.alpha, eph.delta, ref rise, ref culmination, ref set);
            // Rise and set both zero are taken as having no rise or set times, so only culmination
            // is printed.
            if (rise == 0 && set == 0)
            {
                info += "\r\nCulminacion: " + Hours.ToString(culmination);
            }
            else
            {
                info += "\r\nOrto: " + Hours.ToString(rise);
                info += "\r\nCulminacion: " + Hours.ToString(culmination);
                info += "\r\nOcaso: " + Hours.ToString(set);
            }
            // Each item overwrites the box, so during an import only the current object's data is
            // visible.
            TResPos.Text = info;
        }

        /// <summary>
        /// Uses local clock time, not UTC. Example: 21:30:36 gives an hour of 21 + 30/60 + 36/3600
        /// = 21.51.
        /// </summary>
        private double Calc()
        {
            // The time is taken at each call, so each item in a batch uses its own moment.
            System.DateTime known;
            known = System.DateTime.Now;
            // Returns 0 without computing when a comet has q = 0, or an asteroid has both a and M
            // at 0. In that case eph keeps its previous value.
            if ((objtype == "C" && orbit.q == 0) || (objtype == "A" && orbit.a == 0 && orbit.M == 0)) return 0;
            double JD;
            // A new instance per computation, so no field from the previous object carries over.
            eph = new TCometData();
            JD = tm.JulianDay(known.Day, known.Month, known.Year, known.Hour + known.Minute / 60.0 + known.Second / 3600.0);
            // Name and type are copied before the position calls, and ShowData prints them.
            eph.Name = orbit.Name;
            eph.ObjetType = objtype;
            TPlanetData data = new TPlanetData();
            // The Sun is computed for JD before the comet or asteroid call on the same ephm.
            ephm.Sun(JD, ref data);
            // Copied from the options on each call, so changes take effect on the next
            // computation.
            ephm.ApparentPos = process.RENLALIOOptions.ApparentPos;
            ephm.Paralax = process.RENLALIOOptions.Paralax;
            // Any objtype other than "C" goes to the asteroid path.
            if (objtype == "C")
                ephm.CalcComet(JD, orbit, ref eph, true);
            else
                ephm.CalcAsteroid(JD, orbit, ref eph, true);
            // ShowData passes this same JD to the horizontal and rise-set calls.
            return JD;
        }

        /// <summary>
        /// Disposes the container that holds toolTip1 and imageList1 before the base class releases
        /// the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the handlers, and sets the Tags that Activated and SetFilter
        /// depend on: 16 type codes on the type boxes and "-" on the six overlay boxes. The default
        /// check states set here are overwritten on each activation.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSkyChart));
            this.grSearch = new System.Windows.Forms.GroupBox();
            this.cbSearch = new System.Windows.Forms.ComboBox();
            this.lName = new System.Windows.Forms.Label();
            this.grFilter = new System.Windows.Forms.GroupBox();
            this.chkAxis = new System.Windows.Forms.CheckBox();
            this.chkConstellations = new System.Windows.Forms.CheckBox();
            this.chkNames = new System.Windows.Forms.CheckBox();
            this.chkFigures = new System.Windows.Forms.CheckBox();
            this.chkMWay = new System.Windows.Forms.CheckBox();
            this.chkComet = new System.Windows.Forms.CheckBox();
            this.chkP = new System.Windows.Forms.CheckBox();
            this.chkSNR = new System.Windows.Forms.CheckBox();
            this.chkPN = new System.Windows.Forms.CheckBox();
            this.chkSFR = new System.Windows.Forms.CheckBox();
            this.chkRN = new System.Windows.Forms.CheckBox();
            this.chkDN = new System.Windows.Forms.CheckBox();
            this.chkBN = new System.Windows.Forms.CheckBox();
            this.chkGC = new System.Windows.Forms.CheckBox();
            this.chkOC = new System.Windows.Forms.CheckBox();
            this.chkE = new System.Windows.Forms.CheckBox();
            this.chkI = new System.Windows.Forms.CheckBox();
            this.chkDS = new System.Windows.Forms.CheckBox();
            this.chkS0 = new System.Windows.Forms.CheckBox();
            this.chkGG = new System.Windows.Forms.CheckBox();
            this.chkG = new System.Windows.Forms.CheckBox();
            this.chkS = new System.Windows.Forms.CheckBox();
            this.grObs = new System.Windows.Forms.GroupBox();
            this.cObservatories = new System.Windows.Forms.ComboBox();
            this.lSelect = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.tabComets = new System.Windows.Forms.TabPage();
            this.TResPos = new System.Windows.Forms.TextBox();
            this.gAsteroids = new System.Windows.Forms.GroupBox();
            this.lInfo = new System.Windows.Forms.Label();
            this.TAsteroidTo = new System.Windows.Forms.NumericUpDown();
            this.cmdDownloadAsteroids = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.cAsteroidsServer = new System.Windows.Forms.ComboBox();
            this.TAsteroidFileName = new System.Windows.Forms.TextBox();
            this.optAsteroidWWW = new System.Windows.Forms.RadioButton();
            this.optAsteroidFromDisk = new System.Windows.Forms.RadioButton();
            this.cmdAsteridOpen = new System.Windows.Forms.Button();
            this.gComets = new System.Windows.Forms.GroupBox();
            this.cmdDownloadComets = new System.Windows.Forms.Button();
            this.cCometServer = new System.Windows.Forms.ComboBox();
            this.TCometFileName = new System.Windows.Forms.TextBox();
            this.optCometWWW = new System.Windows.Forms.RadioButton();
            this.optCometFromDisk = new System.Windows.Forms.RadioButton();
            this.cmdCometOpen = new System.Windows.Forms.Button();
            this.grSearch.SuspendLayout();
            this.grFilter.SuspendLayout();
            this.grObs.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.tabComets.SuspendLayout();
            this.gAsteroids.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TAsteroidTo)).BeginInit();
            this.gComets.SuspendLayout();
            this.SuspendLayout();
            // 
            // grSearch
            // 
            this.grSearch.Controls.Add(this.cbSearch);
            this.grSearch.Controls.Add(this.lName);
            this.grSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.grSearch.Location = new System.Drawing.Point(3, 3);
            this.grSearch.Name = "grSearch";
            this.grSearch.Size = new System.Drawing.Size(427, 52);
            this.grSearch.TabIndex = 0;
            this.grSearch.TabStop = false;
            this.grSearch.Text = "Búsquedas";
            // 
            // cbSearch
            // 
            this.cbSearch.FormattingEnabled = true;
            this.cbSearch.Location = new System.Drawing.Point(85, 17);
            this.cbSearch.Name = "cbSearch";
            this.cbSearch.Size = new System.Drawing.Size(328, 21);
            this.cbSearch.TabIndex = 1;
            this.cbSearch.Tag = "edit";
            this.cbSearch.SelectedIndexChanged += new System.EventHandler(this.cbSearch_SelectedIndexChanged);
            this.cbSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cbSearch_KeyUp);
            // 
            // lName
            // 
            this.lName.AutoSize = true;
            this.lName.Location = new System.Drawing.Point(13, 20);
            this.lName.Name = "lName";
            this.lName.Size = new System.Drawing.Size(47, 13);
            this.lName.TabIndex = 0;
            this.lName.Text = "Nombre:";
            // 
            // grFilter
            // 
            this.grFilter.Controls.Add(this.chkAxis);
            this.grFilter.Controls.Add(this.chkConstellations);
            this.grFilter.Controls.Add(this.chkNames);
            this.grFilter.Controls.Add(this.chkFigures);
            this.grFilter.Controls.Add(this.chkMWay);
            this.grFilter.Controls.Add(this.chkComet);
            this.grFilter.Controls.Add(this.chkP);
            this.grFilter.Controls.Add(this.chkSNR);
            this.grFilter.Controls.Add(this.chkPN);
            this.grFilter.Controls.Add(this.chkSFR);
            this.grFilter.Controls.Add(this.chkRN);
            this.grFilter.Controls.Add(this.chkDN);
            this.grFilter.Controls.Add(this.chkBN);
            this.grFilter.Controls.Add(this.chkGC);
            this.grFilter.Controls.Add(this.chkOC);
            this.grFilter.Controls.Add(this.chkE);
            this.grFilter.Controls.Add(this.chkI);
            this.grFilter.Controls.Add(this.chkDS);
            this.grFilter.Controls.Add(this.chkS0);
            this.grFilter.Controls.Add(this.chkGG);
            this.grFilter.Controls.Add(this.chkG);
            this.grFilter.Controls.Add(this.chkS);
            this.grFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grFilter.Location = new System.Drawing.Point(3, 107);
            this.grFilter.Name = "grFilter";
            this.grFilter.Size = new System.Drawing.Size(427, 280);
            this.grFilter.TabIndex = 1;
            this.grFilter.TabStop = false;
            this.grFilter.Text = "Mostrar";
            // 
            // chkAxis
            // 
            this.chkAxis.AutoSize = true;
            this.chkAxis.Checked = true;
            this.chkAxis.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAxis.Location = new System.Drawing.Point(127, 249);
            this.chkAxis.Name = "chkAxis";
            this.chkAxis.Size = new System.Drawing.Size(46, 17);
            this.chkAxis.TabIndex = 22;
            this.chkAxis.Tag = "-";
            this.chkAxis.Text = "Ejes";
            this.chkAxis.UseVisualStyleBackColor = true;
            this.chkAxis.CheckedChanged += new System.EventHandler(this.chkAxis_CheckedChanged);
            // 
            // chkConstellations
            // 
            this.chkConstellations.AutoSize = true;
            this.chkConstellations.Checked = true;
            this.chkConstellations.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkConstellations.Location = new System.Drawing.Point(282, 226);
            this.chkConstellations.Name = "chkConstellations";
            this.chkConstellations.Size = new System.Drawing.Size(142, 17);
            this.chkConstellations.TabIndex = 21;
            this.chkConstellations.Tag = "-";
            this.chkConstellations.Text = "Nombres constelaciones";
            this.chkConstellations.UseVisualStyleBackColor = true;
            this.chkConstellations.CheckedChanged += new System.EventHandler(this.chkConstellations_CheckedChanged);
            // 
            // chkNames
            // 
            this.chkNames.AutoSize = true;
            this.chkNames.Checked = true;
            this.chkNames.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkNames.Location = new System.Drawing.Point(12, 249);
            this.chkNames.Name = "chkNames";
            this.chkNames.Size = new System.Drawing.Size(105, 17);
            this.chkNames.TabIndex = 20;
            this.chkNames.Tag = "-";
            this.chkNames.Text = "Denominaciones";
            this.chkNames.UseVisualStyleBackColor = true;
            this.chkNames.CheckedChanged += new System.EventHandler(this.chkNames_CheckedChanged);
            // 
            // chkFigures
            // 
            this.chkFigures.AutoSize = true;
            this.chkFigures.Checked = true;
            this.chkFigures.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFigures.Location = new System.Drawing.Point(127, 226);
            this.chkFigures.Name = "chkFigures";
            this.chkFigures.Size = new System.Drawing.Size(134, 17);
            this.chkFigures.TabIndex = 19;
            this.chkFigures.Tag = "-";
            this.chkFigures.Text = "Figuras constelaciones";
            this.chkFigures.UseVisualStyleBackColor = true;
            this.chkFigures.CheckedChanged += new System.EventHandler(this.chkFigures_CheckedChanged);
            // 
            // chkMWay
            // 
            this.chkMWay.AutoSize = true;
            this.chkMWay.Checked = true;
            this.chkMWay.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMWay.Location = new System.Drawing.Point(12, 226);
            this.chkMWay.Name = "chkMWay";
            this.chkMWay.Size = new System.Drawing.Size(77, 17);
            this.chkMWay.TabIndex = 18;
            this.chkMWay.Tag = "-";
            this.chkMWay.Text = "Via Lactea";
            this.chkMWay.UseVisualStyleBackColor = true;
            this.chkMWay.CheckedChanged += new System.EventHandler(this.chkMWay_CheckedChanged);
            // 
            // chkComet
            // 
            this.chkComet.AutoSize = true;
            this.chkComet.Location = new System.Drawing.Point(127, 187);
            this.chkComet.Name = "chkComet";
            this.chkComet.Size = new System.Drawing.Size(127, 17);
            this.chkComet.TabIndex = 16;
            this.chkComet.Tag = "-";
            this.chkComet.Text = "Comentas/Asteroides";
            this.chkComet.UseVisualStyleBackColor = true;
            this.chkComet.CheckedChanged += new System.EventHandler(this.chkComet_CheckedChanged);
            // 
            // chkP
            // 
            this.chkP.AutoSize = true;
            this.chkP.Location = new System.Drawing.Point(12, 187);
            this.chkP.Name = "chkP";
            this.chkP.Size = new System.Drawing.Size(67, 17);
            this.chkP.TabIndex = 15;
            this.chkP.Tag = "plt";
            this.chkP.Text = "Planetas";
            this.chkP.UseVisualStyleBackColor = true;
            this.chkP.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkSNR
            // 
            this.chkSNR.AutoSize = true;
            this.chkSNR.Location = new System.Drawing.Point(127, 152);
            this.chkSNR.Name = "chkSNR";
            this.chkSNR.Size = new System.Drawing.Size(149, 17);
            this.chkSNR.TabIndex = 14;
            this.chkSNR.Tag = "snr";
            this.chkSNR.Text = "Remanente de supernova";
            this.chkSNR.UseVisualStyleBackColor = true;
            this.chkSNR.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkPN
            // 
            this.chkPN.AutoSize = true;
            this.chkPN.Location = new System.Drawing.Point(127, 129);
            this.chkPN.Name = "chkPN";
            this.chkPN.Size = new System.Drawing.Size(120, 17);
            this.chkPN.TabIndex = 13;
            this.chkPN.Tag = "pn";
            this.chkPN.Text = "Nebulosa planetaria";
            this.chkPN.UseVisualStyleBackColor = true;
            this.chkPN.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkSFR
            // 
            this.chkSFR.AutoSize = true;
            this.chkSFR.Location = new System.Drawing.Point(282, 129);
            this.chkSFR.Name = "chkSFR";
            this.chkSFR.Size = new System.Drawing.Size(131, 17);
            this.chkSFR.TabIndex = 12;
            this.chkSFR.Tag = "sfr";
            this.chkSFR.Text = "Formación de estrellas";
            this.chkSFR.UseVisualStyleBackColor = true;
            this.chkSFR.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkRN
            // 
            this.chkRN.AutoSize = true;
            this.chkRN.Location = new System.Drawing.Point(282, 152);
            this.chkRN.Name = "chkRN";
            this.chkRN.Size = new System.Drawing.Size(135, 17);
            this.chkRN.TabIndex = 11;
            this.chkRN.Tag = "rn";
            this.chkRN.Text = "Nebulosa de reflección";
            this.chkRN.UseVisualStyleBackColor = true;
            this.chkRN.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkDN
            // 
            this.chkDN.AutoSize = true;
            this.chkDN.Location = new System.Drawing.Point(12, 129);
            this.chkDN.Name = "chkDN";
            this.chkDN.Size = new System.Drawing.Size(106, 17);
            this.chkDN.TabIndex = 10;
            this.chkDN.Tag = "dn";
            this.chkDN.Text = "Nebulosa oscura";
            this.chkDN.UseVisualStyleBackColor = true;
            this.chkDN.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkBN
            // 
            this.chkBN.AutoSize = true;
            this.chkBN.Location = new System.Drawing.Point(12, 152);
            this.chkBN.Name = "chkBN";
            this.chkBN.Size = new System.Drawing.Size(110, 17);
            this.chkBN.TabIndex = 9;
            this.chkBN.Tag = "bn";
            this.chkBN.Text = "Nebulosa brillante";
            this.chkBN.UseVisualStyleBackColor = true;
            this.chkBN.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkGC
            // 
            this.chkGC.AutoSize = true;
            this.chkGC.Location = new System.Drawing.Point(127, 97);
            this.chkGC.Name = "chkGC";
            this.chkGC.Size = new System.Drawing.Size(101, 17);
            this.chkGC.TabIndex = 8;
            this.chkGC.Tag = "gc";
            this.chkGC.Text = "Cúmulo globular";
            this.chkGC.UseVisualStyleBackColor = true;
            this.chkGC.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkOC
            // 
            this.chkOC.AutoSize = true;
            this.chkOC.Location = new System.Drawing.Point(12, 97);
            this.chkOC.Name = "chkOC";
            this.chkOC.Size = new System.Drawing.Size(96, 17);
            this.chkOC.TabIndex = 7;
            this.chkOC.Tag = "oc";
            this.chkOC.Text = "Cúmulo abierto";
            this.chkOC.UseVisualStyleBackColor = true;
            this.chkOC.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkE
            // 
            this.chkE.AutoSize = true;
            this.chkE.Location = new System.Drawing.Point(12, 65);
            this.chkE.Name = "chkE";
            this.chkE.Size = new System.Drawing.Size(99, 17);
            this.chkE.TabIndex = 6;
            this.chkE.Tag = "e";
            this.chkE.Text = "Galaxia elíptica";
            this.chkE.UseVisualStyleBackColor = true;
            this.chkE.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkI
            // 
            this.chkI.AutoSize = true;
            this.chkI.Location = new System.Drawing.Point(127, 19);
            this.chkI.Name = "chkI";
            this.chkI.Size = new System.Drawing.Size(101, 17);
            this.chkI.TabIndex = 5;
            this.chkI.Tag = "i";
            this.chkI.Text = "Galaxia irregular";
            this.chkI.UseVisualStyleBackColor = true;
            this.chkI.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkDS
            // 
            this.chkDS.AutoSize = true;
            this.chkDS.Location = new System.Drawing.Point(127, 65);
            this.chkDS.Name = "chkDS";
            this.chkDS.Size = new System.Drawing.Size(94, 17);
            this.chkDS.TabIndex = 4;
            this.chkDS.Tag = "ds";
            this.chkDS.Text = "Galaxia enana";
            this.chkDS.UseVisualStyleBackColor = true;
            this.chkDS.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkS0
            // 
            this.chkS0.AutoSize = true;
            this.chkS0.Location = new System.Drawing.Point(127, 42);
            this.chkS0.Name = "chkS0";
            this.chkS0.Size = new System.Drawing.Size(109, 17);
            this.chkS0.TabIndex = 3;
            this.chkS0.Tag = "s0";
            this.chkS0.Text = "Galaxia lenticular ";
            this.chkS0.UseVisualStyleBackColor = true;
            this.chkS0.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkGG
            // 
            this.chkGG.AutoSize = true;
            this.chkGG.Location = new System.Drawing.Point(282, 19);
            this.chkGG.Name = "chkGG";
            this.chkGG.Size = new System.Drawing.Size(114, 17);
            this.chkGG.TabIndex = 2;
            this.chkGG.Tag = "gg";
            this.chkGG.Text = "Cluster de galaxias";
            this.chkGG.UseVisualStyleBackColor = true;
            this.chkGG.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkG
            // 
            this.chkG.AutoSize = true;
            this.chkG.Location = new System.Drawing.Point(12, 19);
            this.chkG.Name = "chkG";
            this.chkG.Size = new System.Drawing.Size(61, 17);
            this.chkG.TabIndex = 1;
            this.chkG.Tag = "g";
            this.chkG.Text = "Galaxia";
            this.chkG.UseVisualStyleBackColor = true;
            this.chkG.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkS
            // 
            this.chkS.AutoSize = true;
            this.chkS.Location = new System.Drawing.Point(12, 42);
            this.chkS.Name = "chkS";
            this.chkS.Size = new System.Drawing.Size(94, 17);
            this.chkS.TabIndex = 0;
            this.chkS.Tag = "s";
            this.chkS.Text = "Galaxia espiral";
            this.chkS.UseVisualStyleBackColor = true;
            this.chkS.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // grObs
            // 
            this.grObs.Controls.Add(this.cObservatories);
            this.grObs.Controls.Add(this.lSelect);
            this.grObs.Dock = System.Windows.Forms.DockStyle.Top;
            this.grObs.Location = new System.Drawing.Point(3, 55);
            this.grObs.Name = "grObs";
            this.grObs.Size = new System.Drawing.Size(427, 52);
            this.grObs.TabIndex = 2;
            this.grObs.TabStop = false;
            this.grObs.Text = "Observatorio";
            // 
            // cObservatories
            // 
            this.cObservatories.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cObservatories.FormattingEnabled = true;
            this.cObservatories.Location = new System.Drawing.Point(85, 17);
            this.cObservatories.Name = "cObservatories";
            this.cObservatories.Size = new System.Drawing.Size(328, 21);
            this.cObservatories.TabIndex = 1;
            this.cObservatories.Tag = "edit";
            this.cObservatories.SelectedIndexChanged += new System.EventHandler(this.cObservatories_SelectedIndexChanged);
            // 
            // lSelect
            // 
            this.lSelect.AutoSize = true;
            this.lSelect.Location = new System.Drawing.Point(13, 20);
            this.lSelect.Name = "lSelect";
            this.lSelect.Size = new System.Drawing.Size(66, 13);
            this.lSelect.TabIndex = 0;
            this.lSelect.Text = "Seleccionar:";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabGeneral);
            this.tabControl1.Controls.Add(this.tabComets);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(441, 416);
            this.tabControl1.TabIndex = 3;
            // 
            // tabGeneral
            // 
            this.tabGeneral.Controls.Add(this.grFilter);
            this.tabGeneral.Controls.Add(this.grObs);
            this.tabGeneral.Controls.Add(this.grSearch);
            this.tabGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabGeneral.Size = new System.Drawing.Size(433, 390);
            this.tabGeneral.TabIndex = 0;
            this.tabGeneral.Text = "General";
            this.tabGeneral.UseVisualStyleBackColor = true;
            // 
            // tabComets
            // 
            this.tabComets.Controls.Add(this.TResPos);
            this.tabComets.Controls.Add(this.gAsteroids);
            this.tabComets.Controls.Add(this.gComets);
            this.tabComets.Location = new System.Drawing.Point(4, 22);
            this.tabComets.Name = "tabComets";
            this.tabComets.Size = new System.Drawing.Size(433, 390);
            this.tabComets.TabIndex = 2;
            this.tabComets.Text = "Cometas/Asteroides";
            this.tabComets.UseVisualStyleBackColor = true;
            // 
            // TResPos
            // 
            this.TResPos.Location = new System.Drawing.Point(8, 209);
            this.TResPos.Multiline = true;
            this.TResPos.Name = "TResPos";
            this.TResPos.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TResPos.Size = new System.Drawing.Size(417, 173);
            this.TResPos.TabIndex = 31;
            // 
            // gAsteroids
            // 
            this.gAsteroids.Controls.Add(this.lInfo);
            this.gAsteroids.Controls.Add(this.TAsteroidTo);
            this.gAsteroids.Controls.Add(this.cmdDownloadAsteroids);
            this.gAsteroids.Controls.Add(this.cAsteroidsServer);
            this.gAsteroids.Controls.Add(this.TAsteroidFileName);
            this.gAsteroids.Controls.Add(this.optAsteroidWWW);
            this.gAsteroids.Controls.Add(this.optAsteroidFromDisk);
            this.gAsteroids.Controls.Add(this.cmdAsteridOpen);
            this.gAsteroids.Location = new System.Drawing.Point(8, 89);
            this.gAsteroids.Name = "gAsteroids";
            this.gAsteroids.Size = new System.Drawing.Size(417, 114);
            this.gAsteroids.TabIndex = 10;
            this.gAsteroids.TabStop = false;
            this.gAsteroids.Text = "Asteroids";
            // 
            // lInfo
            // 
            this.lInfo.Location = new System.Drawing.Point(66, 75);
            this.lInfo.Name = "lInfo";
            this.lInfo.Size = new System.Drawing.Size(233, 30);
            this.lInfo.TabIndex = 54;
            this.lInfo.Text = "Advertencia: este fichero contiene más de 150.000 entradas. Procesar sólo las primeras:";
            this.lInfo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TAsteroidTo
            // 
            this.TAsteroidTo.BackColor = System.Drawing.SystemColors.Window;
            this.TAsteroidTo.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TAsteroidTo.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.TAsteroidTo.Location = new System.Drawing.Point(305, 85);
            this.TAsteroidTo.Maximum = new decimal(new int[] {
            500000,
            0,
            0,
            0});
            this.TAsteroidTo.Name = "TAsteroidTo";
            this.TAsteroidTo.Size = new System.Drawing.Size(75, 20);
            this.TAsteroidTo.TabIndex = 53;
            this.TAsteroidTo.Tag = "edit";
            this.TAsteroidTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TAsteroidTo.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // cmdDownloadAsteroids
            // 
            this.cmdDownloadAsteroids.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdDownloadAsteroids.ImageIndex = 6;
            this.cmdDownloadAsteroids.ImageList = this.imageList1;
            this.cmdDownloadAsteroids.Location = new System.Drawing.Point(386, 49);
            this.cmdDownloadAsteroids.Name = "cmdDownloadAsteroids";
            this.cmdDownloadAsteroids.Size = new System.Drawing.Size(25, 23);
            this.cmdDownloadAsteroids.TabIndex = 49;
            this.cmdDownloadAsteroids.Tag = "iconSelectFolderMin";
            this.cmdDownloadAsteroids.UseVisualStyleBackColor = true;
            this.cmdDownloadAsteroids.Click += new System.EventHandler(this.cmdDownloadAsteroids_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ic_save_min_black.png");
            this.imageList1.Images.SetKeyName(1, "ic_check_black.png");
            this.imageList1.Images.SetKeyName(2, "ic_clear_black_18dp.png");
            this.imageList1.Images.SetKeyName(3, "ic_folder_min_black.png");
            this.imageList1.Images.SetKeyName(4, "ic_add_min_black.png");
            this.imageList1.Images.SetKeyName(5, "ic_delete_min_black.png");
            this.imageList1.Images.SetKeyName(6, "ic_download_black.png");
            // 
            // cAsteroidsServer
            // 
            this.cAsteroidsServer.FormattingEnabled = true;
            this.cAsteroidsServer.Location = new System.Drawing.Point(136, 47);
            this.cAsteroidsServer.Name = "cAsteroidsServer";
            this.cAsteroidsServer.Size = new System.Drawing.Size(244, 21);
            this.cAsteroidsServer.TabIndex = 46;
            this.cAsteroidsServer.Tag = "edit";
            // 
            // TAsteroidFileName
            // 
            this.TAsteroidFileName.Location = new System.Drawing.Point(152, 19);
            this.TAsteroidFileName.Name = "TAsteroidFileName";
            this.TAsteroidFileName.Size = new System.Drawing.Size(228, 20);
            this.TAsteroidFileName.TabIndex = 43;
            this.TAsteroidFileName.Tag = "edit";
            // 
            // optAsteroidWWW
            // 
            this.optAsteroidWWW.AutoSize = true;
            this.optAsteroidWWW.Location = new System.Drawing.Point(7, 48);
            this.optAsteroidWWW.Name = "optAsteroidWWW";
            this.optAsteroidWWW.Size = new System.Drawing.Size(78, 17);
            this.optAsteroidWWW.TabIndex = 45;
            this.optAsteroidWWW.TabStop = true;
            this.optAsteroidWWW.Text = "From www:";
            this.optAsteroidWWW.UseVisualStyleBackColor = true;
            // 
            // optAsteroidFromDisk
            // 
            this.optAsteroidFromDisk.AutoSize = true;
            this.optAsteroidFromDisk.Location = new System.Drawing.Point(7, 20);
            this.optAsteroidFromDisk.Name = "optAsteroidFromDisk";
            this.optAsteroidFromDisk.Size = new System.Drawing.Size(73, 17);
            this.optAsteroidFromDisk.TabIndex = 42;
            this.optAsteroidFromDisk.TabStop = true;
            this.optAsteroidFromDisk.Text = "From disk:";
            this.optAsteroidFromDisk.UseVisualStyleBackColor = true;
            // 
            // cmdAsteridOpen
            // 
            this.cmdAsteridOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdAsteridOpen.ImageIndex = 3;
            this.cmdAsteridOpen.ImageList = this.imageList1;
            this.cmdAsteridOpen.Location = new System.Drawing.Point(386, 20);
            this.cmdAsteridOpen.Name = "cmdAsteridOpen";
            this.cmdAsteridOpen.Size = new System.Drawing.Size(25, 23);
            this.cmdAsteridOpen.TabIndex = 44;
            this.cmdAsteridOpen.Tag = "iconSelectFolderMin";
            this.cmdAsteridOpen.UseVisualStyleBackColor = true;
            this.cmdAsteridOpen.Click += new System.EventHandler(this.cmdAsteridOpen_Click);
            // 
            // gComets
            // 
            this.gComets.Controls.Add(this.cmdDownloadComets);
            this.gComets.Controls.Add(this.cCometServer);
            this.gComets.Controls.Add(this.TCometFileName);
            this.gComets.Controls.Add(this.optCometWWW);
            this.gComets.Controls.Add(this.optCometFromDisk);
            this.gComets.Controls.Add(this.cmdCometOpen);
            this.gComets.Location = new System.Drawing.Point(8, 3);
            this.gComets.Name = "gComets";
            this.gComets.Size = new System.Drawing.Size(417, 80);
            this.gComets.TabIndex = 9;
            this.gComets.TabStop = false;
            this.gComets.Text = "Comets";
            // 
            // cmdDownloadComets
            // 
            this.cmdDownloadComets.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdDownloadComets.ImageIndex = 6;
            this.cmdDownloadComets.ImageList = this.imageList1;
            this.cmdDownloadComets.Location = new System.Drawing.Point(386, 45);
            this.cmdDownloadComets.Name = "cmdDownloadComets";
            this.cmdDownloadComets.Size = new System.Drawing.Size(25, 23);
            this.cmdDownloadComets.TabIndex = 42;
            this.cmdDownloadComets.Tag = "iconSelectFolderMin";
            this.cmdDownloadComets.UseVisualStyleBackColor = true;
            this.cmdDownloadComets.Click += new System.EventHandler(this.cmdDownloadComets_Click);
            // 
            // cCometServer
            // 
            this.cCometServer.FormattingEnabled = true;
            this.cCometServer.Location = new System.Drawing.Point(136, 47);
            this.cCometServer.Name = "cCometServer";
            this.cCometServer.Size = new System.Drawing.Size(235, 21);
            this.cCometServer.TabIndex = 41;
            this.cCometServer.Tag = "edit";
            // 
            // TCometFileName
            // 
            this.TCometFileName.Location = new System.Drawing.Point(152, 19);
            this.TCometFileName.Name = "TCometFileName";
            this.TCometFileName.Size = new System.Drawing.Size(219, 20);
            this.TCometFileName.TabIndex = 38;
            this.TCometFileName.Tag = "edit";
            // 
            // optCometWWW
            // 
            this.optCometWWW.AutoSize = true;
            this.optCometWWW.Location = new System.Drawing.Point(7, 48);
            this.optCometWWW.Name = "optCometWWW";
            this.optCometWWW.Size = new System.Drawing.Size(78, 17);
            this.optCometWWW.TabIndex = 40;
            this.optCometWWW.TabStop = true;
            this.optCometWWW.Text = "From www:";
            this.optCometWWW.UseVisualStyleBackColor = true;
            // 
            // optCometFromDisk
            // 
            this.optCometFromDisk.AutoSize = true;
            this.optCometFromDisk.Location = new System.Drawing.Point(7, 20);
            this.optCometFromDisk.Name = "optCometFromDisk";
            this.optCometFromDisk.Size = new System.Drawing.Size(73, 17);
            this.optCometFromDisk.TabIndex = 37;
            this.optCometFromDisk.TabStop = true;
            this.optCometFromDisk.Text = "From disk:";
            this.optCometFromDisk.UseVisualStyleBackColor = true;
            // 
            // cmdCometOpen
            // 
            this.cmdCometOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdCometOpen.ImageIndex = 3;
            this.cmdCometOpen.ImageList = this.imageList1;
            this.cmdCometOpen.Location = new System.Drawing.Point(386, 17);
            this.cmdCometOpen.Name = "cmdCometOpen";
            this.cmdCometOpen.Size = new System.Drawing.Size(25, 23);
            this.cmdCometOpen.TabIndex = 39;
            this.cmdCometOpen.Tag = "iconSelectFolderMin";
            this.cmdCometOpen.UseVisualStyleBackColor = true;
            this.cmdCometOpen.Click += new System.EventHandler(this.cmdCometOpen_Click);
            // 
            // frmSkyChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(441, 416);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmSkyChart";
            this.ShowInTaskbar = false;
            this.Text = "Proyección";
            this.Activated += new System.EventHandler(this.frmSkyChart_Activated);
            this.Load += new System.EventHandler(this.frmSkyChart_Load);
            this.grSearch.ResumeLayout(false);
            this.grSearch.PerformLayout();
            this.grFilter.ResumeLayout(false);
            this.grFilter.PerformLayout();
            this.grObs.ResumeLayout(false);
            this.grObs.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.tabComets.ResumeLayout(false);
            this.tabComets.PerformLayout();
            this.gAsteroids.ResumeLayout(false);
            this.gAsteroids.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TAsteroidTo)).EndInit();
            this.gComets.ResumeLayout(false);
            this.gComets.PerformLayout();
            this.ResumeLayout(false);

        }

    }
}
