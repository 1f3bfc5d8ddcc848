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
        static List<RENLALIOMessage> Read(NetworkStream stream, ref string pending, int count)
        {
            var result = new List<RENLALIOMessage>();
            var buffer = new byte[4096];
            stream.ReadTimeout = 5000;
            while (result.Count < count)
            {
                int end = pending.IndexOf('$');
                if (end < 0)
                {
                    int n = stream.Read(buffer, 0, buffer.Length);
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
                for (int i = 0; !client.Connected; i++)
                    try { client.Connect("127.0.0.1", service.server.port); }
                    catch (SocketException) { if (i > 50) throw; System.Threading.Thread.Sleep(100); }
                using (client)
                {
                    var stream = client.GetStream();
                    string pending = "";
                    var hello = Read(stream, ref pending, 2);
                    Assert.Equal(RENLALIOMessageType.Message, hello[0].Type);
                    Assert.Contains("wellcome", hello[0].Message);
                    Assert.Equal(RENLALIOMessageType.List, hello[1].Type);
                    Assert.Equal(new[] { "127.0.0.1" }, RENLALIONetProtocol.GetIdList(hello[1].Message));

                    byte[] rename = Encoding.UTF8.GetBytes(RENLALIONetProtocol.BuildClientIdMessage("guider"));
                    stream.Write(rename, 0, rename.Length);
                    var renamed = Read(stream, ref pending, 2);
                    Assert.Equal(new[] { "guider" }, RENLALIONetProtocol.GetIdList(renamed[0].Message));
                    Assert.Equal("Ok!", renamed[1].Message);

                    byte[] list = Encoding.UTF8.GetBytes(RENLALIONetProtocol.BuildGetClientsMessage());
                    stream.Write(list, 0, list.Length);
                    var clients = Read(stream, ref pending, 1)[0];
                    Assert.Equal("get_clients", clients.RequestedCommand);
                    Assert.Equal(new[] { "guider" }, RENLALIONetProtocol.GetIdList(clients.Message));
                }
            }
            finally { service.Stop(); }
        }
    }
}
