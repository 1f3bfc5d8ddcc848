using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EQAlign;
using Xunit;

namespace EQAlign.Tests
{
    /// <summary>
    /// Runs the main window as Program does, on a thread of its own, and answers its dialogs: message
    /// boxes are noted and closed, any other modal dialog gets the answer of Answer.
    /// </summary>
    public sealed class Window
    {
        public MainForm Form;
        public readonly List<string> Messages = new List<string>();
        public Func<Form, bool> Answer = f => false;

        public static void Run(Action<Window> test, Func<Form, bool> answer = null)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                var w = new Window();
                if (answer != null) w.Answer = answer;
                EventHandler idle = (s, e) => w.AnswerDialogs();
                Application.Idle += idle;
                try
                {
                    w.Form = new MainForm();
                    w.Form.Show();
                    w.Pump(300);
                    test(w);
                }
                catch (Exception e) { failure = e; }
                finally
                {
                    Application.Idle -= idle;
                    if (w.Form != null && !w.Form.IsDisposed) w.Form.Close();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(120000), "window test hung");
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        private void AnswerDialogs()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Modal || !f.Visible) continue;
                if (f.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add(string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)) + f.Text);
                    f.Close();
                }
                else if (Answer(f)) { }
                else f.Close();
            }
        }

        /// <summary>Handles the window's messages for a while, or until the condition holds.</summary>
        public bool Pump(int ms, Func<bool> until = null)
        {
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
            MethodInfo m = typeof(MainForm).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(x => x.Name == method && x.GetParameters().Length == args.Length);
            return m.Invoke(Form, args);
        }

        public T Get<T>(string field)
        {
            return (T)typeof(MainForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);
        }

        public void Click(string button)
        {
            Call(button + "_Click", Get<object>(button), EventArgs.Empty);
        }
    }

    public class MainFormTests
    {
        [Fact]
        public void FirstStartAsksForTheSiteAndOpensTheWindow()
        {
            TestHome.EQAlignFolder(fresh: true);
            string site = null;
            Window.Run(w =>
            {
                // On a new HOME the welcome and the options dialog come first; OK keeps its choice.
                Assert.Single(w.Messages);
                Assert.NotNull(site);
                Assert.True(w.Form.Visible);
                Assert.Equal(site, w.Form.process.RENLALIOOptions.Observatory);
            }, f =>
            {
                if (!(f is frmOptions)) return false;
                site = ((frmOptions)f).Site;
                ((Button)f.Controls.Find("cmdOk", true)[0]).PerformClick();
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
                    w.Call("process_OnWindowStateSWitched", w.Get<object>("pb" + block), true);
                    Assert.Same(tabs, w.Get<TabPage>("tab" + block).Parent);
                    Assert.Equal(1, tabs.TabPages.Count);
                }
                Assert.Equal(w.Get<Panel>("pnMainLeft").Width + 900, w.Form.Width);

                object skin = w.Get<object>("skin");
                var dayNight = w.Get<JCS.ToggleSwitch>("tswDayNight");
                dayNight.Checked = !dayNight.Checked;
                Assert.NotSame(skin, w.Get<object>("skin"));

                Button goTo = (Button)w.Get<Control>("ucScopeTarget").Controls.Find("gotoButton", true)[0];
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
                w.Call("cbSearch_KeyUp", search, new KeyEventArgs(Keys.Return));
                var target = w.Get<EQAlign.Controls.ScopeControls.UCScopeTarget>("ucScopeTarget").Target;
                Assert.InRange(target.RightAscension, 18.60, 18.63);
                Assert.InRange(target.Declination, 38.7, 38.85);

                // The setup button of the telescope block opens the chart settings, whose comet
                // import stores the orbits.
                w.Call("process_OnSetupClick", w.Get<object>("pbTelescope"), true);
                frmSkyChart chart = w.Form.OwnedForms.OfType<frmSkyChart>().Single();
                w.Pump(300);
                typeof(frmSkyChart).GetMethod("ProcessCometData", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(chart, new object[] { false, System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "comets.txt") });
                var eph = new RENLALIO.Astronomy.Ephemerids.TCometData();
                var orbit = new RENLALIO.Astronomy.Ephemerids.OrbitalElements();
                Assert.Equal(RENLALIO.Database.eStatusDB.Success, w.Form.process.RENLALIODataBase.GetSolarSysObject("2P/Encke", ref eph, ref orbit));
            });
        }
    }
}
