/*
 * End-to-end tests of the TCP server over loopback sockets, where every message is text ending in
 * '$'. Read parses replies and keeps unparsed bytes in a pending string that the caller holds
 * across calls. The first test starts a Service directly and checks the greeting, a rename and
 * get_clients. The second sets the window's server options, restarts the server on a port the
 * system picks, and drives the mount from a background client while the window answers.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using EQAlign.TcpServer;
using RENLALIO.Networking;
using Xunit;

namespace EQAlign.Tests
{
    public class TcpServerTests
    {
        // Reads until the given number of '$'-terminated messages has arrived.
        internal static List<RENLALIOMessage> Read(NetworkStream stream, ref string pending, int count)
        {
            var result = new List<RENLALIOMessage>();
            var buffer = new byte[4096];
            // Without a read timeout, a server that never replies would hang the test; with 5000
            // ms, Read throws instead.
            stream.ReadTimeout = 5000;
            while (result.Count < count)
            {
                // If no '$' is buffered yet, more bytes are read; otherwise the text before it is
                // parsed. For example, pending "a$b" yields message "a" and keeps "b" for the next
                // loop or call.
                int end = pending.IndexOf('$');
                if (end < 0)
                {
                    int n = stream.Read(buffer, 0, buffer.Length);
                    // A read of zero bytes means the peer closed, so the loop would otherwise spin
                    // forever.
                    Assert.True(n > 0, "connection closed");
                    pending += Encoding.UTF8.GetString(buffer, 0, n);
                    continue;
                }
                result.Add(RENLALIONetProtocol.ProcessResponse(pending.Substring(0, end)));
                pending = pending.Substring(end + 1);
            }
            return result;
        }

        [Fact]
        public void ClientConnectsListsAndRenames()
        {
            var service = new Service(47110);
            try
            {
                // The server starts listening on its own thread: retry until it does.
                var client = new TcpClient();
                // The loop retries up to 52 attempts, with about 5 seconds of sleeps, before the
                // SocketException escapes.
                for (int i = 0; !client.Connected; i++)
                    try { client.Connect("127.0.0.1", service.server.port); }
                    catch (SocketException) { if (i > 50) throw; System.Threading.Thread.Sleep(100); }
                using (client)
                {
                    var stream = client.GetStream();
                    string pending = "";
                    // On connect, the server sends two messages: a welcome text, then the list of
                    // client ids, which is only the loopback address here.
                    var hello = Read(stream, ref pending, 2);
                    Assert.Equal(RENLALIOMessageType.Message, hello[0].Type);
                    Assert.Contains("wellcome", hello[0].Message);
                    Assert.Equal(RENLALIOMessageType.List, hello[1].Type);
                    Assert.Equal(new[] { "127.0.0.1" }, RENLALIONetProtocol.GetIdList(hello[1].Message));

                    byte[] rename = Encoding.UTF8.GetBytes(RENLALIONetProtocol.BuildClientIdMessage("guider"));
                    stream.Write(rename, 0, rename.Length);
                    // A rename is answered by the updated id list and then "Ok!", so two messages
                    // are awaited.
                    var renamed = Read(stream, ref pending, 2);
                    Assert.Equal(new[] { "guider" }, RENLALIONetProtocol.GetIdList(renamed[0].Message));
                    Assert.Equal("Ok!", renamed[1].Message);

                    byte[] list = Encoding.UTF8.GetBytes(RENLALIONetProtocol.BuildGetClientsMessage());
                    stream.Write(list, 0, list.Length);
                    // The get_clients reply names the command it answers and lists the renamed id.
                    var clients = Read(stream, ref pending, 1)[0];
                    Assert.Equal("get_clients", clients.RequestedCommand);
                    Assert.Equal(new[] { "guider" }, RENLALIONetProtocol.GetIdList(clients.Message));
                }
            }
            finally { service.Stop(); }
        }

        [Fact]
        public void RemoteClientDrivesTheMountAndReadsInfoAndStatus()
        {
            TestHome.EQAlignFolder();
            // Binding to port 0 lets the system choose a free port, which is released for the
            // server to take.
            var free = new TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Window.Run(w =>
            {
                var p = w.Form.process;
                Assert.True(w.Form.SetScope("ASCOM." + ASCOM.DriverAccess.Telescope.Choose(""), ""), "scope");
                p.RENLALIOOptions.TcpServer = true;
                p.RENLALIOOptions.TcpPort = port;
                p.RENLALIOOptions.GuiderCameraAngle = 12.5;
                // Stopping and starting the server makes it listen with the options set just
                // above.
                w.Form.mayordomo.Stop();
                Assert.True(w.Form.mayordomo.Start(), "server");

                // The client runs beside the window, which answers the commands on its own thread.
                List<RENLALIOMessage> Talk(params string[] requests)
                {
                    var answers = new List<RENLALIOMessage>();
                    var talk = System.Threading.Tasks.Task.Run(() =>
                    {
                        var client = new TcpClient();
                        for (int i = 0; !client.Connected; i++)
                            try { client.Connect("127.0.0.1", port); }
                            catch (SocketException) { if (i > 50) throw; System.Threading.Thread.Sleep(100); }
                        using (client)
                        {
                            var stream = client.GetStream();
                            string pending = "";
                            // The welcome and list messages are read and discarded.
                            Read(stream, ref pending, 2);
                            foreach (string request in requests)
                            {
                                if (request.Contains("getinfo")) System.Threading.Thread.Sleep(1500);   // a tick of the window
                                byte[] bytes = Encoding.UTF8.GetBytes(request);
                                stream.Write(bytes, 0, bytes.Length);
                                // Each request waits for exactly one reply, so answers[i] matches
                                // requests[i].
                                answers.AddRange(Read(stream, ref pending, 1));
                            }
                        }
                    });
                    // Pump keeps the window working until the task completes, failing the test
                    // after 30000 ms. Wait then rethrows any exception the client raised.
                    Assert.True(w.Pump(30000, () => talk.IsCompleted), "talk");
                    talk.Wait();
                    return answers;
                }
                // The mount position is polled until both RA and Dec are within 0.01 of the
                // target, or 20000 ms pass. For example, RA 6.495 passes for a target of 6.5.
                bool At(double ra0, double dec0)
                {
                    double ra = 0, dec = 0, alt = 0, az = 0, lst = 0;
                    // ut, like the other values, is assigned only because ref arguments need a
                    // value; GetScopeInfo fills them.
                    DateTime ut = DateTime.Now;
                    return w.Pump(20000, () => p.Mount.GetScopeInfo(ref ra, ref dec, ref ut, ref lst, ref alt, ref az) && Math.Abs(ra - ra0) < 0.01 && Math.Abs(dec - dec0) < 0.01);
                }

                var answers = Talk(RENLALIONetProtocol.BuildCommandMessage(eTcpCommand.Mount_GoTo, new object[] { 6.5, 30.0 }),
                    RENLALIONetProtocol.BuildCommandMessage(eTcpCommand.GetInfo),
                    RENLALIONetProtocol.BuildCommandMessage(eTcpCommand.GetStatus));
                // The goto reply is checked first; the slew is then awaited by polling.
                Assert.Equal("Ok", answers[0].Message);
                Assert.True(At(6.5, 30));

                var info = new RENLALIONetworking.EAQDevicesInfo();
                info.FromXml(answers[1].Message);
                Assert.Equal("ASCOM.Simulator.Telescope", info.MountId);
                Assert.True(info.Mount);
                // The 6 is the number of decimal places compared.
                Assert.Equal(6.5, info.MountRightAscension, 6);
                var status = new RENLALIONetworking.RENLALIOCurrentStatus();
                status.FromXml(answers[2].Message);
                // The status reports the GuiderCameraAngle option, 12.5, set before the server
                // started.
                Assert.Equal(12.5, status.CameraAngle, 6);

                // A sync takes the coordinates as where the mount points.
                Assert.Equal("Ok", Talk(RENLALIONetProtocol.BuildCommandMessage(eTcpCommand.Mount_Sync2Coords, new object[] { 7.0, 31.0 }))[0].Message);
                Assert.True(At(7.0, 31));
            });
        }
    }
}
