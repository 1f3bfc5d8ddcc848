/*
 * Runs three mount drivers end to end: an ASCOM mount picked through RENLALIOProcesses, and LX200
 * and DA1 drivers that talk over a socat pseudo-terminal pair to a scripted device answering on a
 * background thread. In the serial tests the SerialPair is built and Serve started before the
 * driver is created and connected. The byte list Serve returns is filled by that thread and read
 * by the test under a lock on the list. Each test sets a Target, calls Sync or GoTo, and reads the
 * position back through GetScopeInfo.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using EQAlign;
using RENLALIO.Telescope.Drivers;
using RENLALIO.Telescope.Interfaces;
using Xunit;

namespace EQAlign.Tests
{
    /// <summary>Two joined pseudo-terminals (socat): the driver opens one, the test plays the device on the other.</summary>
    public sealed class SerialPair : IDisposable
    {
        readonly Process socat;
        System.IO.Ports.SerialPort port;
        public readonly string Driver, Device;
        /// <summary>
        /// A new folder under the temp path keeps each pair's link names apart. socat's raw,echo=0
        /// passes bytes unchanged and does not echo the driver's own writes back.
        /// </summary>
        public SerialPair()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            Driver = Path.Combine(dir, "driver");
            Device = Path.Combine(dir, "device");
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + Driver + " pty,raw,echo=0,link=" + Device) { UseShellExecute = false });
            // Waits up to 100 × 50 ms = 5 s for socat to create both links.
            for (int i = 0; i < 100 && !(File.Exists(Driver) && File.Exists(Device)); i++) Thread.Sleep(50);
            Assert.True(File.Exists(Device), "socat");
        }

        /// <summary>Answers every byte the driver sends on a thread; the bytes are recorded.</summary>
        public List<byte> Serve(Func<byte, string, byte[]> reply)
        {
            var received = new List<byte>();
            // Kept in the field so Dispose can close it. Closing makes the blocked read throw, and
            // the empty catch below ends the thread.
            var stream = port = new System.IO.Ports.SerialPort(Device, 9600);
            stream.Open();
            new Thread(() =>
            {
                var text = new StringBuilder();
                try
                {
                    int b;
                    while ((b = stream.ReadByte()) >= 0)
                    {
                        // Locked because the test thread copies this list while bytes arrive.
                        lock (received) received.Add((byte)b);
                        text.Append((char)b);
                        // The callback sees the new byte and all text since the last answer.
                        byte[] answer = reply((byte)b, text.ToString());
                        // A null reply keeps accumulating, so a multi-byte command can be answered
                        // at its terminator.
                        if (answer == null) continue;
                        // Any non-null answer, even an empty one, starts a fresh command.
                        text.Clear();
                        stream.Write(answer, 0, answer.Length);
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            return received;
        }

        public void Dispose()
        {
            if (port != null) port.Close();
            if (!socat.HasExited) socat.Kill();
        }
    }

    public class MountTests
    {
        /// <summary>
        /// Fails the test if GetScopeInfo reports failure, and keeps only RA and Dec.
        /// </summary>
        static double[] Position(TelescopeInterface mount)
        {
            double ra = 0, dec = 0, st = 0, alt = 0, az = 0;
            DateTime ut = DateTime.MinValue;
            Assert.True(mount.GetScopeInfo(ref ra, ref dec, ref ut, ref st, ref alt, ref az));
            return new[] { ra, dec };
        }

        /// <summary>
        /// Polls every 50 ms. The final assert checks done once more, so a success on the last poll
        /// still passes.
        /// </summary>
        static void WaitUntil(Func<bool> done, int seconds = 20)
        {
            var start = DateTime.Now;
            while (!done() && (DateTime.Now - start).TotalSeconds < seconds) Thread.Sleep(50);
            Assert.True(done(), "timed out");
        }

        [Fact]
        public void AscomMountIsChosenAndTakesGotoSyncAndHalt()
        {
            TestHome.EQAlignFolder();
            using (var process = new RENLALIOProcesses())
            {
                // The test expects selecting StarBook to fail.
                Assert.False(process.SetScope("StarBook", ""));
                // ASCOM's Choose opens the chooser and returns the selected ProgID, which gets the
                // "ASCOM." prefix here.
                Assert.True(process.SetScope("ASCOM." + ASCOM.DriverAccess.Telescope.Choose(""), ""));
                var mount = process.Mount;
                Assert.Equal(eDriverType.ascom, mount.Driver);

                mount.Target.RightAscension = 5; mount.Target.Declination = 20;
                mount.Sync();
                Assert.Equal(5.0, Position(mount)[0], 6);

                mount.Target.RightAscension = 6; mount.Target.Declination = 22;
                Assert.True(mount.GoTo());
                WaitUntil(() => Math.Abs(Position(mount)[0] - 6) < 1e-6 && Math.Abs(Position(mount)[1] - 22) < 1e-6);

                mount.Target.RightAscension = 18;
                mount.GoTo();
                // Halts right after starting a long slew. After half a second, RA must not have
                // reached 18 to 3 decimals.
                mount.AbortSlew();
                Thread.Sleep(500);
                Assert.NotEqual(18, Position(mount)[0], 3);
            }
        }

        [Fact]
        public void Lx200GotoSendsTheProtocol()
        {
            using (var pair = new SerialPair())
            {
                // Device state held as LX200 strings. :Sr and :Sd overwrite it, so :GR and :GD
                // then return the target.
                string ra = "05:00:00", dec = "+20*00:00";
                var received = pair.Serve((b, text) =>
                {
                    if (b != '#') return null;
                    if (text.StartsWith(":GR")) return Encoding.ASCII.GetBytes(ra + "#");
                    if (text.StartsWith(":GD")) return Encoding.ASCII.GetBytes(dec + "#");
                    // ":Sr 06:30:00#" gives Substring(4, 8) = "06:30:00". Dec uses 9 characters
                    // for its sign, as in "-10*15:00".
                    if (text.StartsWith(":Sr ")) { ra = text.Substring(4, 8); return Encoding.ASCII.GetBytes("1"); }
                    if (text.StartsWith(":Sd ")) { dec = text.Substring(4, 9); return Encoding.ASCII.GetBytes("1"); }
                    if (text.StartsWith(":MS")) return Encoding.ASCII.GetBytes("0");
                    // Answers nothing but clears the text, so the next command starts clean.
                    return new byte[0];
                });
                var driver = new LX200Driver(pair.Driver);
                driver.Connect();
                Assert.True(driver.IsConnected);
                driver.Target.RightAscension = 6.5; driver.Target.Declination = -10.25;
                Assert.True(driver.GoTo());
                string sent;
                lock (received) sent = Encoding.ASCII.GetString(received.ToArray());
                // 6.5 h is written as 06:30:00 and -10.25° as -10*15:00, sent in the order set RA,
                // set Dec, slew.
                Assert.Contains(":Sr 06:30:00#:Sd -10*15:00#:MS#", sent);
                Assert.Equal(new[] { 6.5, -10.25 }, Position(driver));
                driver.Disconnect();
            }
        }

        [Fact]
        public void Da1GotoAsksStepsAndHaltsTheAxes()
        {
            using (var pair = new SerialPair())
            {
                // Both axis counters start at 8000000 steps.
                int ar = 8000000, dec = 8000000;
                // Three bytes, most significant first: 8000000 = 0x7A1200 gives {0x7A, 0x12,
                // 0x00}.
                byte[] Counter(int v) => new[] { (byte)(v >> 16), (byte)(v >> 8), (byte)v };
                var received = pair.Serve((b, text) =>
                {
                    switch (b)
                    {
                        case 96: case 95: return new byte[] { 0, 15, 120 };   // backlash, gear, speed
                        case 98: return Counter(ar);
                        case 97: return Counter(dec);
                        // Movement bytes shift a counter by 100000 steps and get no reply.
                        case 75: ar += 100000; break;                       // west
                        case 77: ar -= 100000; break;                       // east
                        case 72: dec += 100000; break;                      // north
                        case 80: dec -= 100000; break;                      // south
                    }
                    return null;
                });
                var driver = new DA1Driver(pair.Driver);
                driver.Connect();
                Assert.True(driver.IsConnected);
                driver.Controller.writeSpeed = 10;
                // Syncs at 5 h and 20°, so the GoTo must move +0.5 h in RA and +1° in Dec.
                driver.Sync(5, 20);
                driver.Target.RightAscension = 5.5; driver.Target.Declination = 21;
                Assert.True(driver.GoTo());
                WaitUntil(() => !driver.Controller.isSlewing);
                Assert.Equal(new[] { 5.5, 21.0 }, Position(driver));
                lock (received)
                {
                    // Requires both counter queries and the east (77) and north (72) moves, plus
                    // bytes 48 and 69.
                    foreach (byte command in new byte[] { 98, 97, 77, 72, 48, 69 })
                        Assert.Contains(command, received);
                }
                driver.Disconnect();
            }
        }
    }
}
