/*
 * Builds and parses the XML strings that the TCP server and its clients exchange, each ended by a
 * '$' character. Requests carry an id attribute that names the operation. Responses carry type,
 * from and data child elements. Every Build method returns one complete frame, ready to send.
 * Client ids and plain text are escaped with SecurityElement.Escape, while send_to payloads and
 * XML data payloads are inserted as given. ProcessResponse turns one response into a
 * RENLALIOMessage, and GetIdList turns the data of a list response back into client ids.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using System.Xml;

namespace RENLALIO.Networking
{
    public static class RENLALIONetProtocol
    {
        private static NumberFormatInfo nf = new CultureInfo("en-US", false).NumberFormat;
        /// <summary>
        /// A fixed en-US culture keeps the decimal separator a period, so an RA of 5.5 is written
        /// as &lt;RA&gt;5.5&lt;/RA&gt; whatever the machine's own culture.
        /// </summary>
        private static IFormatProvider culture = new CultureInfo("en-US", true);

        public static string BuildClientIdMessage(string clientid)
        {
            // For clientid "scope1" this produces <request id="id"><data>scope1</data></request>$,
            // and an '&' in the id becomes "&amp;".
            return string.Format("<request id=\"id\"><data>{0}</data></request>$", SecurityElement.Escape(clientid));
        }

        public static string BuildSendToMessage(string clientid, string message)
        {
            return string.Format("<request id=\"send_to\"><clients><client>{0}</client></clients><data>{1}</data></request>$", SecurityElement.Escape(clientid), message);
        }

        public static string BuildSendToMessage(List<string> clientsid, string message)
        {
            // One <client> element is added per id, so an empty list gives an empty
            // <clients></clients> element.
            string clients = "";
            foreach (string cid in clientsid)
                clients += string.Format("<client>{0}</client>", SecurityElement.Escape(cid));

            return string.Format("<request id=\"send_to\"><clients>{0}</clients><data>{1}</data></request>$", clients, message);
        }

        public static string BuildSendToAllMessage(string message)
        {
            return string.Format("<request id=\"send_to_all\"><data>{0}</data></request>$", message);
        }

        public static string BuildGetClientsMessage()
        {
            return "<request id=\"get_clients\"></request>$";
        }

        public static string BuildServerMessage(string message)
        {
            return string.Format("<response><type>message</type><from>Server</from><data>{0}</data></response>$", SecurityElement.Escape(message));
        }

        public static string BuildClientListMessage(RENLALIOTcpServer server)
        {
            List<string> ids = server.GetClients();
            string clients = "<clients>";

            foreach (string id in ids)
                clients += string.Format("<item key=\"ID\">{0}</item>", SecurityElement.Escape(id));
            clients += "</clients>";

            clients = string.Format("<response id=\"get_clients\"><type>list</type><from>Server</from><data>{0}</data></response>$", clients);

            return clients;
        }

        public static string BuildClientMessage(string clientid, string message, bool xmldata = false)
        {
            // With xmldata true the type is "data" and the message goes in unescaped, so
            // ProcessResponse hands it back as markup through InnerXml. With xmldata false the
            // type is "message" and the text is escaped.
            return string.Format("<response><type>{0}</type><from>{1}</from><data>{2}</data></response>$", xmldata?"data":"message", SecurityElement.Escape(clientid), xmldata ? message : SecurityElement.Escape(message));
        }


        /// <summary>
        /// For goto, sync and target, args[0] is RA and args[1] is Dec, both boxed doubles. A
        /// command not matched by the switch returns an empty string.
        /// </summary>
        public static string BuildCommandMessage(eTcpCommand command, object[] args = null)
        {
            string request = "";

            // A null or short args array, or values that are not boxed doubles, make the index or
            // the unboxing cast throw. The catch swallows this, so request stays "".
            try
            {
                switch (command)
                {
                    case eTcpCommand.Mount_GoTo:
                        request = string.Format(culture,"<request id=\"goto\"><RA>{0}</RA><Dec>{1}</Dec></request>$", (double)args[0], (double)args[1]);
                        break;
                    case eTcpCommand.Init_Guide:
                        request = "<request id=\"autoguide\"/>$";
                        break;
                    case eTcpCommand.Init_CalibAngle:
                        request = "<request id=\"calibangle\"/>$";
                        break;
                    case eTcpCommand.Init_CalibPulses:
                        request = "<request id=\"calib_autoguide\"/>$";
                        break;
                    case eTcpCommand.MainCam_TakeLoop:
                        request = "<request id=\"maincam_loop\"/>$";
                        break;
                    case eTcpCommand.MainCam_TakeOne:
                        request = "<request id=\"maincam_shoot\"/>$";
                        break;
                    case eTcpCommand.GetInfo:
                        request = "<request id=\"getinfo\"/>$";
                        break;
                    case eTcpCommand.GetStatus:
                        request = "<request id=\"getstatus\"/>$";
                        break;
                    case eTcpCommand.Mount_Sync2Coords:
                        request = string.Format(culture,"<request id=\"sync\"><RA>{0}</RA><Dec>{1}</Dec></request>$", (double)args[0], (double)args[1]);
                        break;
                    case eTcpCommand.Mount_SetTarget:
                        request = string.Format(culture,"<request id=\"target\"><RA>{0}</RA><Dec>{1}</Dec></request>$", (double)args[0], (double)args[1]);
                        break;
                }
            }
            catch
            {

            }


            return request;
        }

        /// <summary>
        /// Parses one response frame into a RENLALIOMessage. The frame must have its '$' removed
        /// first, because text after the root element makes LoadXml throw. Any parse failure yields
        /// an Error message that carries the exception text.
        /// </summary>
        public static RENLALIOMessage ProcessResponse(string message)
        {
            RENLALIOMessage msg = new RENLALIOMessage();

            try
            {
                XmlDocument doc = new XmlDocument();
                // A null resolver stops LoadXml from fetching external resources, such as DTDs,
                // that the document refers to.
                doc.XmlResolver = null;
                doc.LoadXml(message);
                // If the root element isn't <response>, SelectSingleNode returns null. The next
                // line then throws, and the catch reports it as an Error.
                XmlNode response = doc.SelectSingleNode("/response");

                if (response.Attributes["id"] != null)
                    msg.RequestedCommand = response.Attributes["id"].Value.ToLower().Trim();

                // Children are handled in document order. The data branch sees List or XmlData
                // only when the type element comes before the data element.
                foreach (XmlNode node in response)
                {
                    if (node.Name == "type") // type
                    {
                        switch (node.InnerText.ToLower().Trim())
                        {
                            case "list":
                                msg.Type = RENLALIOMessageType.List;
                                break;
                            case "data":
                                msg.Type = RENLALIOMessageType.XmlData;
                                break;
                            default:
                                msg.Type = RENLALIOMessageType.Message;
                                break;
                        }
                    }
                    else if (node.Name == "from") // sender
                    {
                        msg.From = node.InnerText;
                    }
                    else if (node.Name == "data")
                    {
                        // List and data payloads keep their markup through InnerXml. Other
                        // payloads use InnerText, which decodes entities, so "a &amp; b" becomes
                        // "a & b".
                        if(msg.Type==RENLALIOMessageType.List || msg.Type == RENLALIOMessageType.XmlData)
                            msg.Message = node.InnerXml;
                        else
                            msg.Message = node.InnerText;
                    }
                }
            }
            catch (Exception ex)
            {
                msg.Type = RENLALIOMessageType.Error;
                msg.From = "message";
                msg.Message = ex.Message;
            }

            return msg;
        }

        /// <summary>
        /// There is no try block here. Malformed XML throws XmlException to the caller, and a root
        /// other than &lt;clients&gt; makes the foreach throw NullReferenceException. Each child's
        /// InnerText is taken whatever the child's element name.
        /// </summary>
        public static List<string> GetIdList(string xml)
        {
            List<string> clientids = new List<string>();

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            XmlNode response = doc.SelectSingleNode("/clients");

            foreach (XmlNode node in response)
            {
                clientids.Add(node.InnerText);
            }

            return clientids;
        }
    }
}
