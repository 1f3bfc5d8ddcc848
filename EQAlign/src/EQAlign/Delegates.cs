/*
 * Declares callback signatures for camera resolution changes, commands, messages, target changes,
 * user-chosen stars, control pad pulses and TCP traffic.
 */
using RENLALIO.Astronomy;
using RENLALIO.Networking;
using RENLALIO.Projection;
using RENLALIO.Telescope.Interfaces;

namespace EQAlign{
public delegate void CameraResolutionEventHandler(bool astrometry);
/// <summary>
/// The args array is untyped, so sender and handler must agree on its contents for each command.
/// </summary>
public delegate void RENLALIOCommand(object sender, EQAlign.renlalioCommand command, object[] args);
public delegate void ProcessMessage(string msg);
public delegate void TargetChanged(EquatorialCoords coord);
public delegate void UserTarget(PStar target);
public delegate void ControlPadKeyPressed(ePulseDir direction);
public delegate void TcpCommand(eTcpCommand command, object[] args);
public delegate void TcpMsgEventHandler(string message);
}
