/*
 * Drives the acquisition engine with its software cameras and guiders: a frame read from a FITS
 * file, then processed and saved; simulated stars shifted by a guide pulse; and a pulse reaching
 * the ST4 port of a simulated USB unit. Expose is the shared step: it subscribes to the frame
 * event of the chosen camera, starts an exposure unless one is already running, and blocks until
 * the event fires or ten seconds pass.
 */
using System;
using System.IO;
using System.Threading;
using EQAlign;
using RENLALIO.Astronomy.Astrometry;
using RENLALIO.Camera.Drivers;
using RENLALIO.Imaging;
using RENLALIO.Telescope.Interfaces;
using Xunit;

namespace EQAlign.Tests
{
    public class EngineTests
    {
        /// <summary>Starts an exposure and waits for the engine to announce the frame.</summary>
        public static void Expose(RENLALIOProcesses process, bool guider, double ms = 50)
        {
            // A wait handle lets the test thread block until the engine's event handler has run.
            var done = new ManualResetEventSlim();
            EventHandler handler = (s, e) => done.Set();
            // The handler is attached before the exposure starts, so a frame that arrives quickly
            // is not missed.
            if (guider) process.ShowGuiderImage += handler; else process.ShowMainImage += handler;
            var camera = guider ? process.GuiderCamera : process.MainCamera;
            // The engine keeps the guide camera exposing once it has started.
            if (camera.CameraState != RENLALIO.Camera.Interfaces.eCameraStatus.CameraExposing)
                Assert.True(camera.StartExposure(ms, true));
            Assert.True(done.Wait(10000), "no frame");
            // Detached again so repeated calls on the same process do not stack handlers.
            if (guider) process.ShowGuiderImage -= handler; else process.ShowMainImage -= handler;
        }

        [Fact]
        public void FromDiskFrameIsProcessedAndSaved()
        {
            TestHome.EQAlignFolder();
            string fits = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".fit");
            var ramp = new FloatImage(50, 20, 1);
            // Each row rises from 0 to 1 across its 50 columns, so pixel 37 holds 37/49, about
            // 0.755.
            for (int i = 0; i < ramp.Count; i++) ramp.Data[i] = (i % 50) / 49f;
            ImageIO.Save(fits, ramp);

            using (var process = new RENLALIOProcesses())
            {
                process.SetMainCamera("From disk");
                Assert.True(((FromDisk)process.MainCamera).Open(fits));
                Expose(process, false);
                // The delivered frame keeps the file's values to four decimals.
                Assert.Equal(ramp.Data[37], process.MainImage.Data[37], 4);

                var settings = process.MainImageProcess;
                settings.AutoStretch = false;
                settings.HistMin = 0.2f;
                settings.HistMax = 0.6f;
                settings.Gamma = 2;
                Assert.True(process.ProcessMainImage());
                for (int x = 0; x < 50; x++)
                {
                    // Expected stretch: clip to the 0.2–0.6 window and scale to 0–1. At x = 20 the
                    // pixel is 20/49 ≈ 0.408, giving (0.408 − 0.2)/0.4 ≈ 0.52; at x = 37, 1.39
                    // clips to 1.
                    double v = Math.Max(0, Math.Min(1, (process.MainImage.Data[x] - 0.2) / 0.4));
                    // With gamma 2 the processed pixel is the square root of the stretched one, so
                    // 0.52 becomes about 0.72.
                    Assert.Equal(Math.Sqrt(v), process.MainImageProccessed.Data[x], 2);
                }

                string saved = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".fit");
                // Saved and reopened, the frame must keep its width of 50 and its pixel values.
                process.SaveImage(process.MainImage, saved, true);
                var back = ImageIO.Open(saved);
                Assert.Equal(50, back.Width);
                Assert.Equal(process.MainImage.Data[37], back.Data[37], 4);
            }
        }

        [Fact]
        public void SimCamShowsStarsThatPulsesMove()
        {
            TestHome.EQAlignFolder();
            using (var process = new RENLALIOProcesses())
            {
                process.SetGuiderCamera("SimCam");
                var sim = (SimCam)process.GuiderCamera;
                // Zero drift means any movement of a star comes from the pulse alone.
                sim.DriftX = sim.DriftY = 0;
                process.GuiderCamExpTime = 100;
                Expose(process, true, 100);
                var before = new StarDetector((FloatImage)process.GuiderImage.Clone()) { MaxStarRadious = 10 };
                before.operate();
                // At least ten stars are needed so that one lying away from the edges can be found
                // below.
                Assert.True(before.StarList.Count >= 10, "stars: " + before.StarList.Count);

                Assert.True(process.SetGuider("SimCam"));
                Assert.Same(sim, process.Guider);
                process.Guider.PulseGuide(ePulseDir.West, 500, 0);   // +5 pixels along x
                // Two frames are taken so that the one examined is not an exposure already under
                // way when the pulse was sent.
                Expose(process, true, 100);
                Expose(process, true, 100);
                var after = new StarDetector((FloatImage)process.GuiderImage.Clone()) { MaxStarRadious = 10 };
                after.operate();
                // A star at least 50 pixels from every edge, so its shifted copy is still in the
                // frame.
                Star a = before.StarList.Find(s => s.x > 50 && s.x < 580 && s.y > 50 && s.y < 430);
                // The moved star must be found 5 pixels further along x at the same y, each within
                // half a pixel.
                Assert.Contains(after.StarList, b => Math.Abs(b.x - a.x - 5) < 0.5 && Math.Abs(b.y - a.y) < 0.5);

                Assert.False(process.SetGuider("Mount"));           // no mount connected
                // A failed switch leaves the previous guider in place.
                Assert.Same(sim, process.Guider);
            }
        }

        [Fact]
        public unsafe void INovaST4PortTakesTheGuidePulse()
        {
            TestHome.EQAlignFolder();
            using (var process = new RENLALIOProcesses())
            {
                Assert.True(process.DevicesManager.GuiderList.ContainsKey(RENLALIO.Devices.DevicesManager.INovaST4Guider));
                Assert.True(process.SetGuider(RENLALIO.Devices.DevicesManager.INovaST4Guider));
                // The private USB unit is read through reflection so the test can look at the ST4
                // byte the guider writes.
                var unit = (CommUSB.PLX)typeof(RENLALIO.Telescope.INovaST4Guider).GetField("camera", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(process.Guider);
                process.Guider.PulseGuide(ePulseDir.North, 400);
                // 150 ms into the 400 ms north pulse the line must be set; 650 ms after the pulse
                // started it must be back to none.
                Thread.Sleep(150);
                Assert.Equal((byte)INovaSDK.ENUM_DIRECTION.DIRECTION_NORTH, unit.m_usb->ST4);
                Thread.Sleep(500);
                Assert.Equal((byte)INovaSDK.ENUM_DIRECTION.DIRECTION_NONE, unit.m_usb->ST4);
            }
        }
    }
}
