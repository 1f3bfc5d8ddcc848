/*
 * Connects a TCP service to the rest of the program: Start creates the service on the configured
 * port and subscribes to its incoming messages, and Stop shuts it down. Each incoming text is
 * matched against a fixed set of commands. Info and status requests are answered at once with XML
 * from devicesInfo and status, while the others become a command code plus parameters. Log text
 * goes out through TCPMessage and commands through TCPCommand, each only when a handler is
 * attached. process must be set before Start, and status and devicesInfo before those requests
 * arrive.
 */
using RENLALIO.Devices;
using RENLALIO.Networking;
using EQAlign.TcpServer;
using System;
using System.Globalization;

namespace EQAlign
{
    public class Mayordomo
    {
        #region delegates

        private static NumberFormatInfo nf = new CultureInfo("en-US", false).NumberFormat;
        /// <summary>
        /// Used when parsing incoming coordinates, so they are read with en-US number rules, where
        /// "12.5" means twelve and a half whatever the machine culture.
        /// </summary>
        private static IFormatProvider fprovider = new CultureInfo("en-US", true);

        public TcpMsgEventHandler TCPMessage;
        public TcpCommand TCPCommand;

        #endregion delegates
        public RENLALIOProcesses process { get; set; }
        public RENLALIONetworking.RENLALIOCurrentStatus status { get; set; }

        public RENLALIONetworking.EAQDevicesInfo devicesInfo { get; set; }

        private Service service;

        /// <summary>
        /// Launch Tcp/Ip service if the settings are 
        /// as a default or manually configurated
        /// </summary>
        /// <returns></returns>
        public bool Start()
        {
            bool ret = false;

            // The port must be between 1024 and 65535; for example 80 or 70000 leaves service
            // unset and returns false.
            if (process.RENLALIOOptions.TcpServer && 
                process.RENLALIOOptions.TcpPort > 1023 && process.RENLALIOOptions.TcpPort < 65536)
            {
                service = new Service(process.RENLALIOOptions.TcpPort);
                service.OnTcpServerMesage += tcpServerMesage;

                if (TCPMessage != null)
                                TCPMessage(service.wellcome);

                ret = true;
            }
            return ret;
        }

        public void Stop()
        {
            // If Start never created a service, Stop does nothing and logs nothing.
            if (service != null && service.server != null)
            {
                service.Stop(); 

                if (TCPMessage != null)
                    TCPMessage("TcpIP Service stopped");
            }
        }

        private void tcpServerMesage(string idclient, string alias, string message)
        {
            // The parameters stay as just the alias unless a coordinate command parses fully and
            // replaces them with alias, ra and dc.
            object[] parameters = { alias };
            eTcpCommand command = 0;
            string smessage = "";

            // The getinfo and getstatus replies leave smessage empty, so they produce no log line.
            if (message.ToLower() == "getinfo")
            {
                service.SendResponse(alias, devicesInfo.ToXml(), true);
            }
            else if(message.ToLower() == "getstatus")
            {
                service.SendResponse(alias, status.ToXml(), true);
            }
            else if (message.IndexOf("goto") == 0 || 
                     message.IndexOf("sync") == 0 ||
                     message.IndexOf("target") == 0)
            {
                //parece que es un gotocoords
                try
                {
                    // The keyword is the text before the first space; a bare "goto" has no space,
                    // so Substring throws and the empty catch drops the message with command still
                    // 0.
                    var k = message.Substring(0, message.IndexOf(" "));
                    command = 0;
                    switch (k)
                    {
                        case "goto":
                            command = eTcpCommand.Mount_GoTo;
                            break;
                        case "sync":
                            command = eTcpCommand.Mount_Sync2Coords;
                            break;
                        case "target":
                            command = eTcpCommand.Mount_SetTarget;
                            break;
                    }

                    if (command != 0)
                    {
                        // For example "goto 10.5 -20" leaves "10.5 -20", which splits into two
                        // fields; a single number makes m[1] throw, and the catch swallows it.
                        message = message.Substring(message.IndexOf(" ") + 1).Trim().ToLower();
                        var m = message.Split(' ');
                        double ra = 0;
                        double dc = 0;
                        // Both numbers must parse before the coordinates are attached and a log
                        // line is built.
                        if (double.TryParse(m[0], NumberStyles.Any, fprovider, out ra))
                            if (double.TryParse(m[1], NumberStyles.Any, fprovider, out dc))
                            {
                                parameters = new object[] { alias, ra, dc };
                                smessage = string.Format("goto R.A.:{0:0.0000} DC:{1:0.0000}", ra, dc);
                            }
                    }
                }
                catch
                {
                }
            }
            else if (message.ToLower() == "autoguide")
            {
                smessage = "autoguide";
                command = eTcpCommand.Init_Guide;
            }
            else if (message.ToLower() == "calibangle")
            {
                command = eTcpCommand.Init_CalibAngle;
                smessage = "calibrate angle";
            }
            else if (message.ToLower() == "calib_autoguide")
            {
                command = eTcpCommand.Init_CalibPulses;
                smessage = "calibrate pulses";
            }
            else if (message.ToLower() == "maincam_loop")
            {
                command = eTcpCommand.MainCam_TakeLoop;
                smessage = "maincam loop";
            }
            else if (message.ToLower() == "maincam_shoot")
            {
                command = eTcpCommand.MainCam_TakeOne;
                smessage = "maincam shoot";
            }
            else
            {
                // Unrecognised text is only logged verbatim and triggers no command.
                smessage = message;
            }

            if (!String.IsNullOrEmpty(smessage) && TCPMessage != null)
            {
                // For example alias "scope" on client "3" sending autoguide logs "scope (3):
                // autoguide".
                TCPMessage(String.Format("{0} ({1}): {2}", alias, idclient, smessage));
            }
            // A command value of 0 means nothing was recognised, so no command is raised.
            if (command != 0 && TCPCommand != null)
                TCPCommand(command, parameters);

        }
        /// <summary>
        /// Sends to a client by alias and needs Start to have created the service first.
        /// </summary>
        public void SendResponse(string dest, string message)
        {
            service.SendResponse(dest, message, false);
        }

    }
}
