/*
 * A text command service on top of RENLALIOTcpServer. The constructor starts the server,
 * subscribes to its data and message events, and builds a welcome line. Incoming bytes go through
 * onDataReceived into Process. Process parses an XML request element and, depending on its id
 * attribute, replies to the sender, forwards text to other clients, or raises OnTcpServerMesage
 * for the host to act on. Messages sent and received are ended by "$".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using RENLALIO.Networking;
using System.Net.NetworkInformation;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace EQAlign.TcpServer
{
	public class Service
	{
		public RENLALIOTcpServer server;
		/// <summary>
		/// PORT is static, so it is shared by all instances, and each constructor overwrites it
		/// with the port the server reports.
		/// </summary>
		private static int PORT= 7110;
		private string guider;
		private string imager;
		private string telescope;
		private string filterwheel;

		/// <summary>
		/// wellcome stays empty if the host has no IPv4 address.
		/// </summary>
		public String wellcome="";

		public Service(int port)
		{
			this.server = new RENLALIOTcpServer(port);
			PORT=server.port;
			server.OnDataReceived += this.onDataReceived;
			server.OnTcpServerMesage += this.tcpServerMesage;
			server.Start();
			IPHostEntry host;
			host = Dns.GetHostEntry(Dns.GetHostName());
			// Each IPv4 address overwrites the text, so the last one in AddressList is the one
			// reported.
			foreach (IPAddress ip in host.AddressList)
			{
				if (ip.AddressFamily == AddressFamily.InterNetwork)
				{
					wellcome = String.Format("Server listening on {0}:{1}", ip, PORT);
				}
			}
		}
		public event TcpServerMesage OnTcpServerMesage;

		public void Stop()
		{
			if (server != null)
			{
				// All clients are told first, then the server stops. Setting server to null makes
				// any later call to Stop do nothing.
				server.SendImmediateToAll(RENLALIONetProtocol.BuildServerMessage("Clossing service...!"));
				server.Stop();
				System.Threading.Thread.Sleep(10);
				server = null;
			}
		}

		private void tcpServerMesage(string idclient,string alias, string message)
		{
			if (OnTcpServerMesage != null)
				OnTcpServerMesage(idclient, alias, message);
		}

		/// <summary>
		/// The whole buffer is decoded, not just the first bytesRead bytes, and then cut at the
		/// first "$", so anything after that mark is dropped. Each non-empty reply goes back to the
		/// same client.
		/// </summary>
		private void onDataReceived(byte[] data, int bytesRead, TcpClient client)
		{
			string cmd = Encoding.UTF8.GetString(data);
			if (cmd.IndexOf("$") >= 0)
				cmd = cmd.Substring(0, cmd.IndexOf("$"));
			List<String> send = Process(client, cmd);
			foreach (var s in send)
			{
				if (!String.IsNullOrEmpty(s))
				{
					byte[] ssend = System.Text.Encoding.UTF8.GetBytes(s);
					server.SendImmediate(ssend, client);
				}
			}
		}

		/// <summary>
		/// If no client matches dest, the message is dropped without error.
		/// </summary>
		public void SendResponse(String dest, String message, bool data = false)
		{
			TcpClient cliente = server.GetClient(dest);
			if(cliente!=null)
				server.SendImmediate(RENLALIONetProtocol.BuildClientMessage("EQAlign",message,data),cliente);
		}

		private List<String> Process(TcpClient client, String cmd)
		{
			List<String> rslt = new List<String>();
			String message;

			cmd = cmd.Trim();
			// The sender's IP as text, passed as the first argument of the event.
			String ipDestino = String.Format("{0}",((IPEndPoint)client.Client.RemoteEndPoint).Address);
			String id = server.GetId(client);
			// Bad XML, a missing request element or a missing node ends up in the catch. The catch
			// raises the event with the trimmed raw text and sends no reply.
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.LoadXml(cmd);

				XmlNode request = doc.SelectSingleNode("/request");
				// Request ids are matched without regard to case or surrounding spaces.
				String cmdRequest = request.Attributes["id"].Value.ToLower().Trim();
				switch (cmdRequest)
				{
					case "get_clients":
						{
							rslt.Add(RENLALIONetProtocol.BuildClientListMessage(server));
						}
						break;
					// The client is renamed, then the updated client list is sent to every client,
					// then the sender gets "Ok!".
					case "id":
						{
							/* Modify Client alias */
							String nid = request.InnerText;
							server.Rename(client, nid);
							server.SendImmediateToAll(RENLALIONetProtocol.BuildClientListMessage(server));
							rslt.Add("<response><type>message</type><from>Server</from><data>Ok!</data></response>$");
							message = String.Format("{0} changed alias to {1}", id, nid);
							if (OnTcpServerMesage!=null)
								OnTcpServerMesage(ipDestino, nid, message);
						}
						break;
					// The data text is sent to each listed client id, under the sender's id.
					// Unknown ids are skipped, and the sender gets no reply.
					case "send_to":
						{
							/* Send data to list of clients */
							XmlNode data = doc.SelectSingleNode("/request/data");
							XmlNode clientes = doc.SelectSingleNode("/request/clients");
							foreach (XmlNode client1 in clientes.ChildNodes)
							{
								TcpClient ctes= server.GetClient(client1.InnerText);
								if (ctes != null)
									server.SendImmediate(RENLALIONetProtocol.BuildClientMessage(id, data.InnerText, false), ctes);

							}
						}
						break;
					// The host receives "<id> <RA text> <Dec text>", with the three parts
					// separated by single spaces.
					case "goto":
					case "target":
					case "sync":
						{
							XmlNode ra = doc.SelectSingleNode("/request/RA");
							XmlNode dec = doc.SelectSingleNode("/request/Dec");
							message = String.Format("{0} {1} {2}", cmdRequest, ra.InnerText, dec.InnerText);
							if (OnTcpServerMesage != null)
								OnTcpServerMesage(ipDestino, id, message);
						}
						break;
					// These ids are passed to the host by name only, and no reply is sent from
					// here.
					case "getinfo":
					case "getstatus":
					case "autoguide":
					case "calibangle":
					case "calib_autoguide":
					case "maincam_loop":
					case "maincam_shoot":
						{
							if (OnTcpServerMesage != null)
								OnTcpServerMesage(ipDestino, id, cmdRequest);
						}
						break;
					// An unknown id still gets an "OK!" response that echoes the id back.
					default:
						{
							rslt.Add(String.Format("<response id=\"{0}\"><type>message</type><from>Server</from><data>OK!</data></response>$",cmdRequest));
						}
						break;
				}
			}
			catch (Exception)
			{
				if (OnTcpServerMesage != null)
					OnTcpServerMesage(ipDestino, id, cmd);
			}
			return rslt;
		}

		/// <summary>
		/// Returns a fixed two-device listing for "list". Any other command returns its own text
		/// followed by " NOT IMPLEMENTED$".
		/// </summary>
		private static string GuiderCommand(string cmd)
		{
			string rta = "";
			switch (cmd)
			{
				case "list":
					{
						rta = String.Format("Available guider devices: {0}\r\n",2);
						rta += "PierroAstro USB Autoguider\r\n";
						rta += "PierroAstro USB Autoguider\r\n$";
					}
					break;
				default:
					rta = cmd + " NOT IMPLEMENTED$";
					break;
			}
			return rta;
		}
	}
}
