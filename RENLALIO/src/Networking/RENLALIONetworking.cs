/*
 * Declares the message kinds and TCP command codes exchanged over the network, plus callback
 * signatures for received data. The client and server handlers get a byte buffer with the count of
 * bytes read, the server one also gets the sending TcpClient, and a third reports a client, alias
 * and message text.
 */
using System.Collections.Generic;

namespace RENLALIO.Networking
{
    /// <summary>
    /// RENLALIO.Networking is a different namespace from RENLALIONetworking, where the status and enum types
    /// live.
    /// </summary>
    public enum RENLALIOMessageType { Message, List, XmlData, Error }
    public enum eTcpCommand
    {
        None,
        Mount_GoTo,
        Mount_SetTarget,
        Mount_Sync2Coords,
        MainCam_TakeOne,
        MainCam_TakeLoop,
        GetInfo,
        GetStatus,
        Init_CalibAngle,
        End_CalibAngle,
        Init_CalibPulses,
        End_CalibPulses,
        Init_Guide,
        End_Guide,
        Client_Alive
    }

    public delegate void ClientHandlePacketData(byte[] data, int bytesRead);
    public delegate void ServerHandlePacketData(byte[] data, int bytesRead, System.Net.Sockets.TcpClient client);
    public delegate void TcpServerMesage(string client, string alias, string message);    
}
