using System;
using DShowNET;
using System.IO.Ports;

namespace DShSampler
{
    /// <summary>
    /// Contains low level interface commands to control the Longexposure mod of your webcam.
    /// </summary>
    internal sealed class WebCamLX
    {
        /// <summary>
        /// Shadow of the parallel output byte. Each write changes some bits and sends the whole
        /// value.
        /// </summary>
        private int data_out;
        private SerialPort port;
        private int portDirection;
        private bool LXSerial;
        // Parameters
        private LXOptions options;
        public LXOptions lxOptions
        {
            get { return options; }
            set { options = value; }
        }

        /// <summary>
        /// Serial command bits: value 2 drives DTR, value 1 drives RTS.
        /// </summary>
        private int DTRMask = 2; // Escritura en el primer pin
        private int RTSMask = 1;

        public WebCamLX()
        {
        }

        public bool OpenPort(String tPort)
        {
            // cuando se abre el puerto se cierra el que estuviera abierto
            // el COM1 estará cerrado si no es abierto específicamente
            ClosePort();

            // Names starting with COM use the serial control lines. No data is sent; only DTR and
            // RTS are driven.
            if (tPort.Substring(0, 3) == "COM")
            {
                try
                {
                    port = new SerialPort(tPort, 9600, Parity.None, 8, StopBits.One);
                    port.Open();
                    LXSerial = true;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                LXSerial = false;
                switch (tPort)
                {
                    case "LP1":
                        portDirection = 888;
                        break;
                    case "LP2":
                        portDirection = 632;
                        break;
                    // Any other name uses LP1's address.
                    default:
                        portDirection = 888;
                        break;
                }
                try
                {
                    // Probe write. If inpout32.dll cannot be loaded or called, the exception makes
                    // OpenPort return false.
                    writeCommand(1);
                    writeCommand(0);
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        public void ClosePort()
        {
            // Only a serial port needs closing. LXSerial keeps its value.
            if (port != null)
            {
                if (port.IsOpen)
                {
                    port.Close();
                }
            }
        }

        // Writes 'command' to the LP-Port on the desired adress, resulting in sending the 'command'
        // to the camera.
        private void writeCommand(int command)
        {
            parallelPort.pOutput(portDirection, command);
            Console.WriteLine("LX Interface: Escrito... " + command.ToString() + " en la dirección " + portDirection);
        }

        private bool writeSerialCommand(int cmd)
        {
            try
            {
                // DTR is raised only in amplifier mode. There it is set first and RTS follows
                // LXTurnAMPONlead ms later: cmd 3 gives DTR on, a wait, then RTS on. Without
                // amplifier mode the same cmd gives DTR off and RTS on at once.
                bool DTR = (options.LXAmpMode && ((cmd & DTRMask) != 0));	// Apaga DTR; DTR Subimos a 1 amp enable
                bool RTS = ((cmd & RTSMask) != 0);
                port.DtrEnable = DTR;
                if (options.LXAmpMode)
                    System.Threading.Thread.Sleep(options.LXTurnAMPONlead);
                port.RtsEnable = RTS;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void startLxExposure()
        {
            if (LXSerial)
            {
                // DTR->0  RTS -> 1
                bool x = writeSerialCommand(options.LXSerialShutterOn);
            }
            else
            {
                // Clears both transfer bits and, in amplifier mode, the preamp bit, whose high
                // level means amplifier off.
                data_out &= ~(1 << options.LXLpEvenLinesTransferOn);
                data_out &= ~(1 << options.LXLpOddLinesTransferOn);
                if (options.LXAmpMode)
                    data_out &= ~(1 << options.LXLpPreampOn);
                writeCommand(data_out);
            }
        }

        public bool stopLxExposure()
        {
            if (LXSerial)
            {
                // DTR->0  RTS->0
                bool x = writeSerialCommand(options.LXSerialShutterOff);
            }
            else
            {
                if (options.LXAmpMode)
                {
                    // The amplifier is switched off and given LXTurnAMPONlead ms before the
                    // transfer lines go high.
                    data_out |= (1 << options.LXLpPreampOn);// Put amp off
                    writeCommand(data_out);
                    System.Threading.Thread.Sleep(options.LXTurnAMPONlead);
                }
                data_out |= (1 << options.LXLpEvenLinesTransferOn);// Pull up data transfer pins
                data_out |= (1 << options.LXLpOddLinesTransferOn);
                writeCommand(data_out);
            }

            return true;
        }

        public void initLxMode()
        {
            Console.WriteLine("LX Interface: Inicializando webcam en modo LX");
            if (LXSerial)
                writeSerialCommand(options.LXSerialLxModeOn);
            else
                data_out = ~(1 << options.LXLpShutterOn); // Pin6 high, all other low
        }

        // Actualiza los bits de la salida del paralelo
        public void endLxMode()
        {
            Console.WriteLine("LX Interface: Finalizando modo LX");
            if (LXSerial)
                //DTR->0  RTS=0
                writeSerialCommand(options.LXSerialLxModeOff);
            else
            {
                // Leaves all four lines high.
                data_out = (1 << options.LXLpShutterOn);	// Shuter WensorBus input HIGH
                data_out |= (1 << options.LXLpEvenLinesTransferOn);// Data transfer Even lines input HIGH
                data_out |= (1 << options.LXLpOddLinesTransferOn);// Data transfer Odd lines input HIGH
                data_out |= (1 << options.LXLpPreampOn);// Amplifier On/Off input  HIGH -> Amp OFF
                writeCommand(data_out);
            }
        }
    }
}
