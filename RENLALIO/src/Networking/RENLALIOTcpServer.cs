/*
 * Runs a multi-client TCP server that accepts connections on one thread and reads from each client
 * on a thread of its own. Per-client state lives in three collections keyed by TcpClient: the
 * clients list, which is guarded by lock(clients), a NetworkBuffer, and an id string. The id
 * starts as the client's IP address and can be replaced through Rename. Received bytes go raw to
 * OnDataReceived. Outgoing bytes are staged by AddToPacket and written by FlushData, or both
 * happen at once through SendImmediate. Each connect and each disconnect broadcasts a fresh client
 * list built by RENLALIONetProtocol. Construct the server, then call Start.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RENLALIO.Networking
{
    /// <summary>
    /// Per-client buffers. ReadBuffer is reused by every Read. WriteBuffer stages outgoing bytes
    /// from offset 0, and CurrentWriteByteCount is the number of bytes staged so far.
    /// </summary>
    public class NetworkBuffer
    {
        public byte[] WriteBuffer;
        public byte[] ReadBuffer;
        public int CurrentWriteByteCount;
    }

    public class RENLALIOTcpServer
    {
        /// <summary>
        /// Capacities of each client's buffers, so a single Read returns at most 2048 bytes and at
        /// most 2048 bytes can be staged.
        /// </summary>
        private int sendBufferSize = 2048;
        private int readBufferSize = 2048;
        /// <summary>
        /// Keeps both the accept loop and every client's read loop running. Stop clears it.
        /// </summary>
        private bool started = false;

        private TcpListener listener;
        private ConcurrentDictionary<TcpClient, NetworkBuffer> clientBuffers;
        private ConcurrentDictionary<TcpClient, string> clientIds; // holds the id of each client

        /// <summary>
        /// Returns the live list itself, which the server changes under lock(clients).
        /// </summary>
        private List<TcpClient> clients;
        public List<TcpClient> Clients { get { return clients; } }
        public int NumClients { get { return clients.Count; } }

        /// <summary>
        /// After construction this holds the first port that could be bound, which may be higher
        /// than the port requested.
        /// </summary>
        public int port;
        public event ServerHandlePacketData OnDataReceived;
        public event TcpServerMesage OnTcpServerMesage;

        /// <summary>
        /// Probes ports upward by starting and stopping a listener. If 5000 is busy, Start throws,
        /// and 5001 is tried next.
        /// </summary>
        public RENLALIOTcpServer(int port)
        {
            bool portset = false;
            while (!portset)
            {
                listener = new TcpListener(IPAddress.Any, port);
                try
                {
                    listener.Start();
                    listener.Stop();
                    portset = true;
                }
                catch
                {
                    port++;
                }
            }
    
            this.port = port;
            clientBuffers = new ConcurrentDictionary<TcpClient, NetworkBuffer>();
            clientIds = new ConcurrentDictionary<TcpClient, string>(); // Instantiate the dictionary
            clients = new List<TcpClient>();
        }

        public void Start()
        {
            // A new listener is created on the probed port. Accepting begins on a separate thread,
            // so Start returns at once.
            listener = new TcpListener(IPAddress.Any, port);
            Console.WriteLine("Started server on port " + port);
            if(OnTcpServerMesage!=null) OnTcpServerMesage("server", "EQAlign", "Started server on port " + port);
            started = true;
            Thread t = new Thread(ListenForClients);
            t.Start();
        }

        private void ListenForClients()
        {
            listener.Start();

            while (started)
            {
                try
                {
                    // Blocks until a client connects. A failure here or below is swallowed, and
                    // the loop keeps going while started is true.
                    TcpClient client = listener.AcceptTcpClient();
                    string ipclient = string.Format("{0}", ((IPEndPoint)client.Client.RemoteEndPoint).Address);
                    Thread clientThread = new Thread(new ParameterizedThreadStart(WorkWithClient));

                    Console.WriteLine(string.Format("New client connected: {0}", ipclient));
                    if (OnTcpServerMesage != null) OnTcpServerMesage("server", "EQAlign", string.Format("New client connected: {0}", ipclient));

                    NetworkBuffer nb = new NetworkBuffer();
                    nb.WriteBuffer = new byte[sendBufferSize];
                    nb.ReadBuffer = new byte[readBufferSize];
                    nb.CurrentWriteByteCount = 0;

                    // Buffers and the id are registered before the client thread starts, because
                    // WorkWithClient indexes clientBuffers[tcpClient] and its list broadcast reads
                    // clientIds.
                    clientBuffers.GetOrAdd(client, nb);
                    // The initial id is the IP address alone, so two clients on the same host
                    // share one id until one is renamed.
                    clientIds.GetOrAdd(client, ipclient); // Add mapping of client to IP

                    lock (clients) clients.Add(client);
                    clientThread.Start(client);

                    Thread.Sleep(15);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Closing the clients makes their blocked Reads fail, so each client thread goes on to
        /// DisconnectClient. The listener is stopped, and started cleared, only when no connection
        /// is pending. Otherwise the accept loop keeps running.
        /// </summary>
        public void Stop()
        {
            lock (clients)
            {
                foreach (TcpClient client in clients)
                    client.Close();
            }
            if (!listener.Pending())
            {
                listener.Stop();
                started = false;
            }
        }
        
        private void WorkWithClient(object client)
        {

            TcpClient tcpClient = client as TcpClient;
            if (tcpClient == null)
            {
                Console.WriteLine("TCP client is null, stopping processing for this client");
                if (OnTcpServerMesage != null) OnTcpServerMesage("server", "EQAlign", "A new connection request received, but TCP client is null, stopping processing for this client");
                // DisconnectClient returns at once for null, so this call only ends the thread.
                DisconnectClient(tcpClient);
                return;
            }

            string ipclient = string.Format("{0}", ((IPEndPoint)tcpClient.Client.RemoteEndPoint).Address);
            // The greeting goes to the new client first. The broadcast list then already includes
            // that client, since it was registered before this thread started.
            SendImmediate(RENLALIONetProtocol.BuildServerMessage(string.Format("Hello {0} you're wellcome!", ((IPEndPoint)tcpClient.Client.RemoteEndPoint).Address)), tcpClient);
            SendImmediateToAll(RENLALIONetProtocol.BuildClientListMessage(this));

            NetworkStream stream = tcpClient.GetStream();
            while (started)
            {
                int bytesRead = 0;
                try
                {
                    // A chunk of up to 2048 bytes has no link to '$' frame boundaries, so it may
                    // hold part of a frame or several frames.
                    bytesRead = stream.Read(clientBuffers[tcpClient].ReadBuffer, 0, readBufferSize);
                }
                catch
                {
                    Console.WriteLine("A socket error has occurred with client: " + tcpClient.ToString());
                    if (OnTcpServerMesage != null) OnTcpServerMesage("server", "EQAlign", "A socket error has occurred with client: " + tcpClient.ToString());
                    break;
                }

                // Zero bytes means the remote side closed the connection.
                if (bytesRead == 0)
                    break;

                if (OnDataReceived != null)
                {
                    // Only the first bytesRead bytes are valid. The next Read overwrites the
                    // buffer, so a handler that keeps the data must copy it.
                    OnDataReceived(clientBuffers[tcpClient].ReadBuffer, bytesRead, tcpClient);
                }

                Thread.Sleep(15);
            }
                // Reached on remote close, on a read error, or when started is cleared.
                DisconnectClient(tcpClient);
        }

        private void DisconnectClient(TcpClient client)
        {
            if (client == null)
                return;

            // The clientIds indexer throws KeyNotFoundException for an unregistered client, so
            // this lookup must run before the TryRemove below.
            if (OnTcpServerMesage != null) OnTcpServerMesage("server", "EQAlign", string.Format("Disconnected client: {0}", clientIds[client]));


            client.Close();
            // The client is removed from clients and clientIds before the broadcast, so the new
            // list leaves it out and nothing is sent to it.
            lock (clients) clients.Remove(client);

            NetworkBuffer nb;
            clientBuffers.TryRemove(client, out nb);

            string ipc;
            clientIds.TryRemove(client, out ipc);

            // send the updated client list to all clients
            try
            {
                // A write failure on any client ends the broadcast loop. It is caught here, and
                // clients after the failing one don't get the list.
                SendImmediateToAll(RENLALIONetProtocol.BuildClientListMessage(this));
            }
            catch
            {
                Console.WriteLine("A socket error has occurred while sending the client list");
            }
        }

        public void AddToPacket(byte[] data, TcpClient client)
        {
            // Say 1500 bytes are staged and 1000 arrive. 2500 exceeds 2048, so the 1500 are
            // flushed first and the 1000 are copied to offset 0.
            if (clientBuffers[client].CurrentWriteByteCount + data.Length > clientBuffers[client].WriteBuffer.Length)
            {
                FlushData(client);
            }

            // Data larger than the whole buffer, say 3000 bytes, is written straight to the
            // stream. This happens after the flush above, so it follows the earlier staged bytes
            // in order.
            if (data.Length > clientBuffers[client].WriteBuffer.Length)
            {
                client.GetStream().Write(data, 0, data.Length);
                return;
            }

            Array.ConstrainedCopy(data, 0, clientBuffers[client].WriteBuffer, clientBuffers[client].CurrentWriteByteCount, data.Length);
            clientBuffers[client].CurrentWriteByteCount += data.Length;
        }

        public void AddToPacket(string data, TcpClient client)
        {
            AddToPacket(data, client, Encoding.UTF8);
        }

        public void AddToPacket(string data, TcpClient client, Encoding encode)
        {
            byte[] arrayData = encode.GetBytes(data);
            AddToPacket(arrayData, client);
        }

        /// <summary>
        /// Unlike AddToPacket, this has no direct-write branch. Data longer than WriteBuffer makes
        /// ConstrainedCopy throw ArgumentException.
        /// </summary>
        public void AddToPacketToAll(byte[] data)
        {
            lock (clients)
            {
                foreach (TcpClient client in clients)
                {
                    if (clientBuffers[client].CurrentWriteByteCount + data.Length > clientBuffers[client].WriteBuffer.Length)
                    {
                        FlushData(client);
                    }

                    Array.ConstrainedCopy(data, 0, clientBuffers[client].WriteBuffer, clientBuffers[client].CurrentWriteByteCount, data.Length);
                    clientBuffers[client].CurrentWriteByteCount += data.Length;
                }
            }

        }

        public void AddToPacketToAll(string data)
        {
            AddToPacketToAll(data, Encoding.UTF8);
        }

        public void AddToPacketToAll(string data, Encoding encode)
        {
            byte[] arrayData;
            arrayData = encode.GetBytes(data);
            AddToPacketToAll(arrayData);
        }

        /// <summary>
        /// The count is reset only after the write succeeds, so a failed write leaves the bytes
        /// staged.
        /// </summary>
        private void FlushData(TcpClient client)
        {
            client.GetStream().Write(clientBuffers[client].WriteBuffer, 0, clientBuffers[client].CurrentWriteByteCount);
            client.GetStream().Flush();
            clientBuffers[client].CurrentWriteByteCount = 0;
        }

        private void FlushDataToAll()
        {
            lock (clients)
            {
                foreach (TcpClient client in clients)
                {
                    client.GetStream().Write(clientBuffers[client].WriteBuffer, 0, clientBuffers[client].CurrentWriteByteCount);
                    client.GetStream().Flush();
                    clientBuffers[client].CurrentWriteByteCount = 0;
                }
            }
        }

        /// <summary>
        /// Staging and then flushing sends everything now. For oversized data AddToPacket has
        /// already written it directly, and the flush writes 0 bytes.
        /// </summary>
        public void SendImmediate(byte[] data, TcpClient client)
        {
            AddToPacket(data, client);
            FlushData(client);
        }

        public void SendImmediate(string data, TcpClient client)
        {
            SendImmediate(data, client, Encoding.UTF8);
        }

        public void SendImmediate(string data, TcpClient client, Encoding encode)
        {
            byte[] arrayData = encode.GetBytes(data);
            SendImmediate(arrayData, client);
        }

        /// <summary>
        /// The lock is held across network writes. An exception from one client's stream leaves
        /// this method, and later clients are not sent the data.
        /// </summary>
        public void SendImmediateToAll(byte[] data)
        {

            lock (clients)
            {
                foreach (TcpClient client in clients)
                {
                    AddToPacket(data, client);
                    FlushData(client);
                }
            }

        }

        public void SendImmediateToAll(string data)
        {
            SendImmediateToAll(data, Encoding.UTF8);
        }

        public void SendImmediateToAll(string data, Encoding encode)
        {
            byte[] arrayData = encode.GetBytes(data);
            SendImmediateToAll(arrayData);
        }

        /// <summary>
        /// Returns a snapshot of the ids in the dictionary's enumeration order. It can hold
        /// duplicates when clients share an IP.
        /// </summary>
        public List<string> GetClients()
        {
            List<string> clients = new List<string>();

            foreach (KeyValuePair<TcpClient, string> tc in clientIds)
            {
                clients.Add(tc.Value);
            }
            return clients;
        }
        
        /// <summary>
        /// Only replaces an existing entry, because the indexer read throws KeyNotFoundException
        /// for an unregistered client. The new id then shows up in GetClients, GetId, GetClient and
        /// the disconnect message.
        /// </summary>
        public void Rename(TcpClient client, string idclient)
        {
            if (clientIds[client] != null)
            {
                clientIds[client] = idclient;
            }
        }

        public string GetId(TcpClient client)
        {
            // The IP fallback is used only when the stored id is null. An unregistered client
            // makes the indexer throw instead.
            string retval = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
            if (clientIds[client] != null)
                retval = clientIds[client];
            return retval;
        }

        public TcpClient GetClient(string idclient)
        {
            TcpClient retval = null;
            // When no id matches, FirstOrDefault returns a default pair whose Key is null. When
            // several ids match, the first one enumerated wins.
            TcpClient tcp = clientIds.Where(p => p.Value == idclient).FirstOrDefault().Key;
            if(tcp !=null)
            {
                if (clientIds[tcp] == idclient)
                    retval = tcp;
            }
            return retval;
        }



    }
}
