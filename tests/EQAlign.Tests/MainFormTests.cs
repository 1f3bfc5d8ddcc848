/*
 * Runs the real main window end to end: first start, block layout, skin and language, search and
 * sky chart, target panel and pointing model, camera loops and settings, dark frames, options,
 * guiding calibration and guiding, drift alignment, plate solving and the filter wheel. Window
 * owns one background STA thread, and each test posts its whole body there. A timer on that thread
 * notes and closes message boxes and answers other modal dialogs, and Pump keeps messages flowing
 * while a test waits for a condition. Private members of MainForm are reached by reflection
 * through Call, Get and Click, so renaming a handler, field or control breaks these tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EQAlign;
using RENLALIO.Projection;
using Xunit;

namespace EQAlign.Tests
{
    /// <summary>
    /// Runs the main window as Program does, on a thread of its own, and answers its dialogs: message
    /// boxes are noted and closed, any other modal dialog gets the answer of Answer.
    /// </summary>
    public sealed class Window
    {
        /// <summary>
        /// Set on the UI thread once the window has been built; it stays null if the constructor
        /// throws.
        /// </summary>
        public MainForm Form;
        /// <summary>
        /// Titles of the message boxes seen, in order; tests wait on its count to know that a job
        /// has ended.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Returns true when it has handled the dialog itself; the default returns false, so
        /// AnswerDialogs closes any dialog that is not a message box.
        /// </summary>
        public Func<Form, bool> Answer = f => false;

        // Mono's Windows Forms marshals to the first thread that showed a window, so every window
        // of the tests runs on this one thread, as the program's run on its main thread.
        static readonly System.Collections.Concurrent.BlockingCollection<Action> work = new System.Collections.Concurrent.BlockingCollection<Action>();
        /// <summary>
        /// Initialised with the type, so every test shares this one thread and its queue.
        /// </summary>
        static readonly Thread ui = StartUi();

        static Thread StartUi()
        {
            // Runs the posted actions one after another for the life of the process; as a
            // background thread it does not keep the test host alive.
            var thread = new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); }) { IsBackground = true };
            // Windows Forms needs a single-threaded apartment for its windows and dialogs.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread;
        }

        public static void Run(Action<Window> test, Func<Form, bool> answer = null)
        {
            Exception failure = null;
            var done = new ManualResetEventSlim();
            // The whole test, window creation included, runs as one work item on the UI thread
            // while the calling thread only waits.
            work.Add(() =>
            {
                var w = new Window();
                if (answer != null) w.Answer = answer;
                // A timer, as its ticks come in the modal loops of the dialogs too.
                var answering = new System.Windows.Forms.Timer { Interval = 50 };
                answering.Tick += (s, e) => w.AnswerDialogs();
                answering.Start();
                try
                {
                    w.Form = new MainForm();
                    w.Form.Show();
                    // Lets startup work and any first-start dialogs run before the test body looks
                    // at the window.
                    w.Pump(300);
                    test(w);
                }
                catch (Exception e) { failure = e; }
                finally
                {
                    // Cleanup runs even when the body throws, so the next test finds an idle UI
                    // thread and no window left open.
                    answering.Dispose();
                    if (w.Form != null && !w.Form.IsDisposed) w.Form.Close();
                    done.Set();
                }
            });
            // Two minutes per test; a hang fails here instead of blocking the rest of the run.
            Assert.True(done.Wait(120000), "window test hung");
            // The body's exception is rethrown on the test thread, wrapped, so xUnit reports it
            // with its message.
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        private void AnswerDialogs()
        {
            // Works on a snapshot, because closing forms changes OpenForms during the loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Modal || !f.Visible) continue;
                // Message boxes are recognised by their runtime type name, recorded and closed;
                // other dialogs go to Answer, and those it does not handle are closed.
                if (f.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add(f.Text);
                    f.Close();
                }
                else if (Answer(f)) { }
                else f.Close();
            }
        }

        /// <summary>Handles the window's messages for a while, or until the condition holds.</summary>
        public bool Pump(int ms, Func<bool> until = null)
        {
            // Returns true once the condition holds; when time runs out it returns false, or true
            // if no condition was given, so Pump(ms) is a plain wait.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (until != null && until()) return true;
                Thread.Sleep(10);
            }
            return until == null;
        }

        public object Call(string method, params object[] args)
        {
            // Takes the first method of that name and parameter count, public or not, so overloads
            // with the same count are not told apart.
            MethodInfo m = typeof(MainForm).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(x => x.Name == method && x.GetParameters().Length == args.Length);
            return m.Invoke(Form, args);
        }

        public T Get<T>(string field)
        {
            // GetField returns null for an unknown name, so a misspelt field ends in a
            // NullReferenceException here.
            return (T)typeof(MainForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);
        }

        public void Click(string button)
        {
            // Invokes the button's Click handler directly with the button as sender; the handler
            // must be named after the field plus "_Click".
            Call(button + "_Click", Get<object>(button), EventArgs.Empty);
        }
    }

    public class MainFormTests
    {
        [Fact]
        public void FirstStartAsksForTheSiteAndOpensTheWindow()
        {
            // fresh: true removes earlier settings, so the program takes its first-start path.
            TestHome.EQAlignFolder(fresh: true);
            string site = null;
            Window.Run(w =>
            {
                // On a new HOME the welcome and the options dialog come first; OK keeps its choice.
                Assert.Single(w.Messages);
                // site is filled by the answer function while the options dialog is shown, which
                // happens before the body runs.
                Assert.NotNull(site);
                Assert.True(w.Form.Visible);
                Assert.Equal(site, w.Form.process.RENLALIOOptions.Observatory);
            }, f =>
            {
                // Only the options dialog is answered here; any other dialog gets false and the
                // timer closes it.
                if (!(f is frmOptions)) return false;
                site = ((frmOptions)f).Site;
                ((Button)f.Controls.Find("cmdOk", true)[0]).PerformClick();
                // true tells AnswerDialogs the dialog has been dealt with, so it is not closed a
                // second time.
                return true;
            });
        }

        [Fact]
        public void BlocksShowTheirPagesAndSkinAndLanguageSwitch()
        {
            TestHome.EQAlignFolder();
            Window.Run(w =>
            {
                var tabs = w.Get<TabControl>("mainTabControl");
                foreach (var block in new[] { "Telescope", "MainCam", "GuideCam", "PModel" })
                {
                    // Switching each block on shows its own page and no other: after each switch
                    // the tab control holds one page.
                    w.Call("process_OnWindowStateSWitched", w.Get<object>("pb" + block), true);
                    Assert.Same(tabs, w.Get<TabPage>("tab" + block).Parent);
                    Assert.Equal(1, tabs.TabPages.Count);
                }
                // With a page shown, the window is the left panel's width plus 900 pixels.
                Assert.Equal(w.Get<Panel>("pnMainLeft").Width + 900, w.Form.Width);

                object skin = w.Get<object>("skin");
                var dayNight = w.Get<JCS.ToggleSwitch>("tswDayNight");
                // Flipping the toggle replaces the skin object rather than changing it in place.
                dayNight.Checked = !dayNight.Checked;
                Assert.NotSame(skin, w.Get<object>("skin"));

                Button goTo = (Button)w.Get<Control>("ucScopeTarget").Controls.Find("gotoButton", true)[0];
                // The same button's text is read under each language; the Spanish text must differ
                // and match the message table.
                w.Form.process.RENLALIOOptions.Language = "English";
                w.Call("SetUILanguage");
                string english = goTo.Text;
                w.Form.process.RENLALIOOptions.Language = "Español";
                w.Call("SetUILanguage");
                Assert.NotEqual(english, goTo.Text);
                Assert.Equal(w.Form.process.GetMessage("_mw_gotoButton"), goTo.Text);
            });
        }

        [Fact]
        public void ChartSearchAndSettingsFormWorkFromTheTelescopeBlock()
        {
            TestHome.EQAlignFolder();
            Window.Run(w =>
            {
                w.Call("process_OnWindowStateSWitched", w.Get<object>("pbTelescope"), true);
                var search = w.Get<ComboBox>("cbSearch");
                search.Text = "Vega";
                // Return in the search box looks the name up and fills the target panel, so Vega
                // must land near RA 18.6 h and dec 38.8°.
                w.Call("cbSearch_KeyUp", search, new KeyEventArgs(Keys.Return));
                var target = w.Get<EQAlign.Controls.ScopeControls.UCScopeTarget>("ucScopeTarget").Target;
                Assert.InRange(target.RightAscension, 18.60, 18.63);
                Assert.InRange(target.Declination, 38.7, 38.85);

                // The setup button of the telescope block opens the chart settings, whose comet
                // import stores the orbits.
                w.Call("process_OnSetupClick", w.Get<object>("pbTelescope"), true);
                // Single fails unless the setup click opened exactly one owned chart form.
                frmSkyChart chart = w.Form.OwnedForms.OfType<frmSkyChart>().Single();
                w.Pump(300);
                // The private import handler is invoked with the same comet file that the
                // ephemeris tests read.
                typeof(frmSkyChart).GetMethod("ProcessCometData", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(chart, new object[] { false, System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "comets.txt") });
                var eph = new RENLALIO.Astronomy.Ephemerids.TCometData();
                var orbit = new RENLALIO.Astronomy.Ephemerids.OrbitalElements();
                // The comet is read back by full designation from the program's own database.
                Assert.Equal(RENLALIO.Database.eStatusDB.Success, w.Form.process.RENLALIODataBase.GetSolarSysObject("2P/Encke", ref eph, ref orbit));

                // An imported asteroid reaches the chart, and its search.
                typeof(frmSkyChart).GetMethod("ProcessAsteroidData", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(chart, new object[] { false, System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "mpcorb.txt") });
                search.Text = "Encke Orbit";
                w.Call("cbSearch_KeyUp", search, new KeyEventArgs(Keys.Return));
                // The search must offer exactly one entry, whose name then fetches the object from
                // the chart.
                string asteroid = Assert.Single(search.Items.Cast<string>());
                PStar found = w.Get<EQAlign.Controls.UCProjection>("ucProjection").GetAstro(asteroid);
                target = w.Get<EQAlign.Controls.ScopeControls.UCScopeTarget>("ucScopeTarget").Target;
                // The panel holds whole seconds, so the moving asteroid is compared within a tolerance.
                Assert.Equal(found.RA, target.RightAscension, 0.0005);
                Assert.Equal(found.DC, target.Declination, 0.005);
            });
        }

        [Fact]
        public void TargetPanelSyncsOnTheChartPickAndGoesThroughThePointingModel()
        {
            TestHome.EQAlignFolder();
            Window.Run(w =>
            {
                var p = w.Form.process;
                // The chooser's result, prefixed with "ASCOM.", becomes the mount id.
                Assert.True(p.SetScope("ASCOM." + ASCOM.DriverAccess.Telescope.Choose(""), ""));
                w.Call("process_OnWindowStateSWitched", w.Get<object>("pbTelescope"), true);
                // Simulates a pick on the chart, which fills the target panel; the sync button
                // then syncs the mount to that position.
                w.Call("TargetTaked", new PStar { RA = 18.6, DC = 38.8 });
                var panel = w.Get<EQAlign.Controls.ScopeControls.UCScopeTarget>("ucScopeTarget");
                ((Button)panel.Controls.Find("syncButton", true)[0]).PerformClick();
                double ra = 0, dec = 0, st = 0, alt = 0, az = 0;
                DateTime ut = DateTime.MinValue;
                Assert.True(p.Mount.GetScopeInfo(ref ra, ref dec, ref ut, ref st, ref alt, ref az));
                // After the sync the mount reports the picked position.
                Assert.Equal(18.6, ra, 3);
                Assert.Equal(38.8, dec, 3);

                // With "use pointing model" ticked, the mount goes to the target the model corrects.
                var model = p.CurrentPModel;
                var t = DateTime.UtcNow;
                // Six sync points, each with the mount reading 0.01 h and 0.2° below the sky, so
                // the model learns a constant offset.
                double[,] sky = { { 2, 10 }, { 5, 40 }, { 8, 60 }, { 11, 20 }, { 4, -10 }, { 7, 30 } };
                for (int i = 0; i < sky.GetLength(0); i++)
                    model.Sync(new RENLALIO.Astronomy.EquatorialCoords(sky[i, 0] - 0.01, sky[i, 1] - 0.2), new RENLALIO.Astronomy.EquatorialCoords(sky[i, 0], sky[i, 1]), t);
                w.Get<CheckBox>("chkUsePointingModel").Checked = true;
                panel.Target = new RENLALIO.Astronomy.EquatorialCoords(6, 25);
                ((Button)panel.Controls.Find("gotoButton", true)[0]).PerformClick();
                // For a target of RA 6 h and dec 25° the corrected mount position is 5.99 h and
                // 24.8°; GetScopeInfo is read again on every pump round until the mount gets there
                // or 10 s pass.
                Assert.True(w.Pump(10000, () => p.Mount.GetScopeInfo(ref ra, ref dec, ref ut, ref st, ref alt, ref az) && Math.Abs(ra - 5.99) < 1e-3 && Math.Abs(dec - 24.8) < 1e-2), ra + " " + dec);
                // The panel still shows the uncorrected target.
                Assert.Equal(6, panel.Target.RightAscension, 3);

                // The degrees carry away from zero, and the pole stays the pole.
                panel.Target = new RENLALIO.Astronomy.EquatorialCoords(6, -12.99999);
                // −12.99999 reads back as −13 to three decimals, and 90 stays 90.
                Assert.Equal(-13, panel.Target.Declination, 3);
                panel.Target = new RENLALIO.Astronomy.EquatorialCoords(6, 90);
                Assert.Equal(90, panel.Target.Declination, 3);
            });
        }

        [Fact]
        public void MainCameraLoopsAndItsSettingsOpenAndAreKept()
        {
            string folder = TestHome.EQAlignFolder();
            Window.Run(w =>
            {
                var p = w.Form.process;
                p.SetMainCamera("SimCam");
                // A 0.1 s exposure, the block switched on and the loop button: three frames within
                // 10 s show that the loop keeps running.
                w.Get<NumericUpDown>("mainCamExpTime").Value = 0.1m;
                w.Get<EQAlign.Controls.UCProcessBlock>("pbMainCam").SwitchState = true;
                int frames = 0;
                p.ShowMainImage += (s, e) => frames++;
                w.Click("cmdMainLoop");
                Assert.True(w.Pump(10000, () => frames >= 3), "frames: " + frames);

                // The camera settings open on a new session (a window manager activates them).
                w.Call("process_OnSetupClick", w.Get<object>("pbMainCam"), true);
                frmCamConfig config = w.Form.OwnedForms.OfType<frmCamConfig>().Single();
                // OnActivated is protected on Form, so it is invoked by reflection to make the
                // form run its activation code.
                typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(config, new object[] { EventArgs.Empty });
                ((ComboBox)config.Controls.Find("cbTelescopes", true)[0]).SelectedItem = "EZG-60";
            });
            // The program ends and keeps the settings.
            Assert.Contains("\"MainScopeName\":\"EZG-60\"", System.IO.File.ReadAllText(System.IO.Path.Combine(folder, "Settings.json")));
            // The scope is set back so later tests start from the shipped choice.
            var db = DataTests.Database();
            var settings = new Settings(ref db);
            settings.MainScopeName = "SkyWatcher ED80";
            settings.SaveOptions();
        }

        [Fact]
        public void MasterDarkIsTakenWithNoLightAndTheGuideLoopGoesOn()
        {
            TestHome.EQAlignFolder();
            Window.Run(w =>
            {
                var p = w.Form.process;
                StartGuideCamera(w);
                w.Call("process_OnSetupClick", w.Get<object>("pbGuideCam"), true);
                frmCamConfig config = w.Form.OwnedForms.OfType<frmCamConfig>().Single();
                // The dark-frame job ends with a message box, so a count above the one taken
                // before the click is the signal.
                int said = w.Messages.Count;
                ((Button)config.Controls.Find("cmdDarkFrame", true)[0]).PerformClick();
                Assert.True(w.Pump(20000, () => w.Messages.Count > said), "no end of the darks");
                // The master dark is a private field of the engine and is read by reflection.
                var dark = (RENLALIO.Imaging.FloatImage)typeof(RENLALIOProcesses).GetField("masterDark", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(p);
                dark.GetInfo();
                // A maximum under 0.1 shows that the simulated stars were kept out of the dark.
                Assert.True(dark.Max[0] < 0.1, "a star in the dark: " + dark.Max[0]);
                var last = p.GuiderImage;
                // A new guider image after the darks shows the guide loop went on.
                Assert.True(w.Pump(5000, () => p.GuiderImage != last), "the guide loop stopped");
            });
        }

        [Fact]
        public void OptionsKeepTheChosenSiteAndLeaveTheOldSiteRow()
        {
            TestHome.EQAlignFolder();
            const string teide = "Observatorio del Teide", home = "Test site";
            Window.Run(w =>
            {
                var db = w.Form.process.RENLALIODataBase;
                // Deleting first means the add below starts with no row of that name.
                db.deleteSite(home);
                Assert.Equal(RENLALIO.Database.eStatusDB.Success, db.addSite(home, 40.4, 3.7, 650, 12, 1013, "test"));
                // Set before the click: the options dialog selects the test site, clears
                // autoconnect and presses OK.
                w.Answer = f =>
                {
                    if (!(f is frmOptions)) return false;
                    ((ComboBox)f.Controls.Find("cObservatories", true)[0]).SelectedItem = home;
                    ((CheckBox)f.Controls.Find("checkBoxAutoconnect", true)[0]).Checked = false;
                    ((Button)f.Controls.Find("cmdOk", true)[0]).PerformClick();
                    return true;
                };
                w.Click("cmdOptions");

                // A new Settings reads back what OK saved, including the test site's latitude.
                var reloaded = new Settings(ref db);
                Assert.Equal(home, reloaded.Observatory);
                Assert.Equal(40.4, reloaded.observatoryLocation.ObsLatitude, 3);
                Assert.False(reloaded.ScopeAutoConnect);
                double lat = 0, lon = 0; int h = 0, t = 0, pr = 0; string desc = "";
                // The site chosen before keeps its row and coordinates.
                Assert.Equal(RENLALIO.Database.eStatusDB.Success, db.getSite(teide, ref lat, ref lon, ref h, ref t, ref pr, ref desc));
                Assert.Equal(28.3003, lat, 4);
                Assert.Equal(16.5097, lon, 4);

                // The first site and autoconnect are restored and the test site removed, for the
                // tests that follow.
                reloaded.GetSiteByName(teide);
                reloaded.ScopeAutoConnect = true;
                reloaded.SaveOptions();
                db.deleteSite(home);
            });
        }

        /// <summary>SimCam as the guide camera and guider, switched on from the guide block.</summary>
        static RENLALIO.Camera.Drivers.SimCam StartGuideCamera(Window w)
        {
            var p = w.Form.process;
            // English first, so button texts and message titles are in a known language.
            p.RENLALIOOptions.Language = "English";
            w.Call("SetUILanguage");
            p.RENLALIOOptions.GuiderCameraId = "SimCam";
            // 0.2 s in the control must reach the engine as 200 ms; the control is then set to 0.1
            // s for faster frames.
            w.Get<NumericUpDown>("guiderCamExpTime").Value = 0.2m;
            Assert.Equal(200, p.GuiderCamExpTime, 6);
            w.Get<NumericUpDown>("guiderCamExpTime").Value = 0.1m;
            w.Get<EQAlign.Controls.UCProcessBlock>("pbGuideCam").SwitchState = true;
            // SimCam acts as both camera and guider, so its pulses move the stars it draws.
            Assert.True(p.SetGuider("SimCam"));
            // Waits for the first guide frame.
            Assert.True(w.Pump(5000, () => p.GuiderImage != null));
            return (RENLALIO.Camera.Drivers.SimCam)p.GuiderCamera;
        }

        [Fact]
        public void CalibrationsAndGuidingRunFromTheGuideBlock()
        {
            string folder = TestHome.EQAlignFolder();
            Window.Run(w =>
            {
                var p = w.Form.process;
                var o = p.RENLALIOOptions;
                // One 300 ms cycle per axis and no read delay keep the calibration short.
                o.GuideRACalibCicles = o.GuideDecCalibCicles = 1;
                o.GuideCalibPulseRA = o.GuideCalibPulseDec = 300;
                o.GuideReadLapse = 0;
                var sim = StartGuideCamera(w);
                // No drift while the angle is measured and the pulses calibrated, so only the
                // pulses move the stars.
                sim.DriftX = sim.DriftY = 0;

                // Each job ends with its message box.
                int said = w.Messages.Count;
                w.Click("cmdCalibAngle");
                Assert.True(w.Pump(30000, () => p.Status == StatusEnum.AngleMeasured), p.Status.ToString());
                Assert.InRange(o.GuiderCameraAngle, -5, 5);     // West pulses move SimCam's stars along +x
                // The angle job is taken as finished once two new message boxes have come, hence
                // said + 1.
                Assert.True(w.Pump(2000, () => w.Messages.Count > said + 1));

                // The guide button opens the guiding monitor (with no calibration guiding does not
                // start), whose button calibrates the guide pulses.
                said = w.Messages.Count;
                w.Click("cmdAutoguide");
                var monitor = w.Form.OwnedForms.OfType<frmAutoguide>().Single();
                ((Button)monitor.Controls.Find("cmdCalibrate", true)[0]).PerformClick();
                // Calibration starts at once from the monitor's button; its end is the NoGuiding
                // status plus one more message.
                Assert.Equal(StatusEnum.Calibrate, p.Status);
                Assert.True(w.Pump(60000, () => p.Status == StatusEnum.NoGuiding), "calibration did not finish");
                Assert.True(w.Pump(2000, () => w.Messages.Count > said));

                // With drift turned on, the guide button starts guiding; 8 s later the first
                // target must be within 3 px of where it began.
                sim.DriftX = 0.6;
                sim.DriftY = -0.4;
                w.Click("cmdAutoguide");
                Assert.Equal(StatusEnum.Guiding, p.Status);
                w.Pump(8000);
                var star = p.GuiderTargets[0];
                double off = Math.Sqrt(Math.Pow(star.Current.X - star.Initial.X, 2) + Math.Pow(star.Current.Y - star.Initial.Y, 2));
                // Unguided, the star would be about 5.8 pixels away by now.
                Assert.True(off < 3, "star off by " + off);
                // A second press stops guiding and leaves a "Guide *.dat" log in the settings
                // folder.
                w.Click("cmdAutoguide");
                Assert.Equal(StatusEnum.NoGuiding, p.Status);
                Assert.NotEmpty(System.IO.Directory.GetFiles(folder, "Guide *.dat"));
            });
        }

        [Fact]
        public void DriftAlignmentMeasuresTheAxisError()
        {
            TestHome.EQAlignFolder();
            Window.Run(w =>
            {
                var p = w.Form.process;
                var sim = StartGuideCamera(w);
                sim.DriftX = 0;
                // Dec drift only, 0.2 pixels a second.
                sim.DriftY = 0.2;
                w.Click("cmdAlign");
                // The star region is set before the measurement starts.
                p.Starlocation = eStarRegion.East;
                // StartAlign is called twice: first to begin the measurement, then, after 7 s of
                // frames, to finish it.
                w.Call("StartAlign", null, EventArgs.Empty);
                Assert.Equal(StatusEnum.MeasuringAltMissAlign, p.Status);
                w.Pump(7000);
                w.Call("StartAlign", null, EventArgs.Empty);
                Assert.Equal(StatusEnum.AltMissAlignMeasured, p.Status);
                Assert.True(w.Pump(2000, () => w.Messages.Count > 0));
                // 0.2 pixels a second of Dec drift: 3.81 arcminutes for each arcsecond a minute.
                double x = 0, y = 0;
                // x is the image scale in arcseconds per pixel and turns the pixel drift into
                // arcseconds; the allowed error is 20% of the expected value.
                RENLALIO.Astronomy.Calc.ArcSecPerPixel(sim.PixelSizeX, sim.PixelSizeY, p.RENLALIOOptions.GuiderScopeFocalLenght, ref x, ref y);
                Assert.Equal(3.81 * 0.2 * x * 60, p.AlignAxisError, 0.2 * 3.81 * 0.2 * x * 60);
                // The drift panel shows the measured error and the moves it takes.
                w.Pump(1500);
                string correction = w.Get<Control>("ucData").Controls.Find("lCorrection", true)[0].Text;
                // The label shows the error as a whole number and the iterations it takes, the
                // error divided by the correction, truncated.
                Assert.Equal((int)p.AlignAxisError + " = " + (int)Math.Abs(p.AlignAxisError / p.AlignCorrection) + " iter", correction);
            });
        }

        [Fact]
        public void PlateSolvingALoadedImageAddsAModelPoint()
        {
            TestHome.EQAlignFolder();
            // A synthetic field around RA 5 h and dec 20°, with a catalogue file written for it.
            var sky = new SyntheticSky(5.0, 20.0, 90, 0.5);
            string catalogue = sky.WriteUcac2();
            string fits = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".fit");
            // Rendered to a FITS file before the window starts.
            RENLALIO.Imaging.ImageIO.Save(fits, sky.Image(800, 600, 5.0, 20.0, 2.0627, 30));
            Window.Run(w =>
            {
                var p = w.Form.process;
                var o = p.RENLALIOOptions;
                o.catalogServer = RENLALIO.Astronomy.Astrometry.CatServer.LocalUCAC2;
                o.catalog = catType.UCAC2;
                o.catalogPath = catalogue;
                // This focal length and the pixel size set after loading give the image scale that
                // the solver works with.
                o.MainScopeFocalLenght = 500;
                o.ModelMaxMagnitude = 14;
                // The image is of J2000 and the solve of today's date: the search covers the precession.
                o.Spiralsearch = true;
                o.MaxSearchDegrees = 1;
                o.MaxStarLenght = 10;
                o.ModelMaxStars = 20;
                o.ModelAdjustType = RENLALIO.Astronomy.Astrometry.AdjustType.Linear;
                // The mount target is 0.1° off in RA (0.1/15 h) and 0.05° off in dec; a solve must
                // move it to the image centre.
                p.Mount.Target.RightAscension = 5.0 + 0.1 / 15;
                p.Mount.Target.Declination = 20.05;

                w.Call("LoadImage", fits);
                p.MainCamera.PixelSizeX = p.MainCamera.PixelSizeY = 5;
                Assert.True(w.Pump(10000, () => p.MainImage != null));
                w.Click("cmdSolve");
                Assert.Equal(StatusEnum.ProcessingAstrometry, p.Status);
                // solving_plate is a private flag of the window that is cleared once the solver
                // answers.
                Assert.True(w.Pump(60000, () => !w.Get<bool>("solving_plate")), "no answer");
                Assert.True(p.Solved, p.AstrometryMessage);
                // A successful solve adds one point to the pointing model and moves the mount
                // target to the solved centre.
                Assert.Equal(1, p.CurrentPModel.Count);
                w.Pump(300);
                Assert.Equal(p.Astrometry.Centre.RightAscension, p.Mount.Target.RightAscension, 6);
                Assert.InRange(p.Mount.Target.RightAscension, 5.0, 5.04);
                Assert.InRange(p.Mount.Target.Declination, 19.9, 20.1);
            });
        }

        [Fact]
        public void FilterWheelConnectsAndMovesFromTheCameraSettings()
        {
            TestHome.EQAlignFolder();
            Window.Run(w =>
            {
                var p = w.Form.process;
                p.RENLALIOOptions.FilterWheelId = "";
                p.SetMainCamera("SimCam");
                w.Call("process_OnSetupClick", w.Get<object>("pbMainCam"), true);
                frmCamConfig config = w.Form.OwnedForms.OfType<frmCamConfig>().Single();
                w.Pump(300);
                ((Button)config.Controls.Find("cmdConnectFilterWheel", true)[0]).PerformClick();
                // Connecting from the camera settings fills the names list with the wheel's filter
                // names.
                Assert.True(p.FilterWheelConnected);
                var names = (ComboBox)config.Controls.Find("cFilterWheelNames", true)[0];
                Assert.Equal(p.FilterWheel.Names, names.Items.Cast<string>());
                // Selecting index 3 moves the wheel, and the engine's current filter name follows.
                names.SelectedIndex = 3;
                Assert.True(w.Pump(2000, () => p.FilterWheel.Position == 3));
                Assert.Equal(names.Items[3], p.Filter);
            });
        }
    }
}
