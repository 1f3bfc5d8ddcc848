/*
 * Wraps the FTD2XX native library so the rest of the program can count, open, configure, read,
 * write and close USB devices through a handle. The private extern declarations bind the native
 * entry points. The public FTDI_ methods turn this program's enums into the raw numbers those
 * entry points take, and most of them return the native FT_STATUS unchanged. A caller opens a
 * device with FTDI_Open or FTDI_OpenEx and keeps the IntPtr handle it fills in. It passes that
 * handle to every configuration, read and write call, then finishes with FTDI_Close. Text is moved
 * as one byte per character in both directions, and FTDI_Message turns a status into a short
 * readable string.
 */
using System;
using System.Runtime.InteropServices;

namespace FTDISharp
{
    /// <summary>
    /// Holds no state: every method works only on the handle it is given, so one instance can serve
    /// several open devices.
    /// </summary>
    public class FTDI
    {
        #region Constants

        private const UInt32 FT_LIST_NUMBER_ONLY = 0x80000000;
        private const UInt32 FT_LIST_BY_INDEX = 0x40000000;
        private const UInt32 FT_LIST_ALL = 0x20000000;

        #endregion

         #region DLL 

        /// <summary>
        /// Each entry point below is bound by name from FTD2XX.dll, which must be loadable at run
        /// time or the first call throws DllNotFoundException.
        /// </summary>
        [DllImport("FTD2XX.dll")]
        static extern FT_STATUS FT_Open(int iDevice, ref IntPtr ftHandle);

        [DllImport("FTD2XX.dll")]
        static extern FT_STATUS FT_OpenEx(string argument, uint flags, ref IntPtr ftHandle);

        [DllImport("FTD2XX.dll")]
        static extern FT_STATUS FT_Close(IntPtr ftHandle);

        [DllImport("FTD2XX.dll")]
        static extern FT_STATUS FT_ResetDevice(IntPtr ftHandle);

        [DllImport("FTD2XX.dll")]
        static extern FT_STATUS FT_ResetPort(IntPtr ftHandle);

        [DllImport("FTD2XX.dll")]
        static extern FT_STATUS FT_CyclePort(IntPtr ftHandle);

        [DllImport("FTD2XX.dll")]
        static extern FT_STATUS FT_SetBaudRate(IntPtr ftHandle, UInt32 BaudRate);

        [DllImport("FTD2XX.dll")]
        static extern FT_STATUS FT_SetFlowControl(IntPtr ftHandle, UInt16 FlowControl, byte XonChar, byte XoffChar);

        [DllImport("FTD2XX.dll")]
        static extern FT_STATUS FT_SetDataCharacteristics(IntPtr ftHandle, byte WordLenght, byte StopBits, byte Parity);

        [DllImport("FTD2XX.dll")]
        static extern FT_STATUS FT_SetBitMode(IntPtr ftHandle, byte ucMask, byte ucEnable);

        [DllImport("FTD2XX.dll")]
        static extern FT_STATUS FT_SetBreakOn(IntPtr ftHandle);

        [DllImport("FTD2XX.dll")]
        static extern FT_STATUS FT_SetBreakOff(IntPtr ftHandle);

        [DllImport("FTD2XX.dll")]
        static extern FT_STATUS FT_SetDtr(IntPtr ftHandle);

        [DllImport("FTD2XX.dll")]
        static extern FT_STATUS FT_ClrDtr(IntPtr ftHandle);

        [DllImport("FTD2XX.dll")]
        static extern FT_STATUS FT_SetRts(IntPtr ftHandle);

        [DllImport("FTD2XX.dll")]
        static extern FT_STATUS FT_ClrRts(IntPtr ftHandle);

        [DllImport("FTD2XX.dll")]
        static extern FT_STATUS FT_Purge(IntPtr ftHandle, UInt32 mask);

        /// <summary>
        /// The buffer pointers are raw byte*, so callers must pin the managed array with fixed for
        /// the length of the call; the byte count comes back as a 16-bit value.
        /// </summary>
        [DllImport("FTD2XX.dll")]
        unsafe static extern FT_STATUS FT_Read(
           IntPtr ftHandle, byte* readbuffer,
           UInt32 nBufferSize, ref Int16 lpBytesReturned);

        [DllImport("FTD2XX.dll")]
        unsafe static extern FT_STATUS FT_Write(
           IntPtr ftHandle, byte* writebuffer,
           UInt32 nBufferSize, ref Int16 rnWrittenBytes);

        /// <summary>
        /// Returns its status as a plain UInt32 rather than FT_STATUS and writes the number of
        /// attached devices into NumDevs.
        /// </summary>
        [DllImport("FTD2XX.dll")]
        static extern UInt32 FT_CreateDeviceInfoList(ref UInt32 NumDevs);

        /// <summary>
        /// Writes the serial number and description as null-terminated byte strings into buffers
        /// the caller supplies; the wrapper below sizes them at 16 and 64 bytes.
        /// </summary>
        [DllImport("FTD2XX.dll")]
        static extern unsafe FT_STATUS FT_GetDeviceInfoDetail(uint id, ref Int16 flags, ref Int16 type, ref Int16 deviceId, ref Int16 locationID, byte* serialNumber, byte* description, ref IntPtr handle);
        
        #endregion

        #region DLL WRapper

        /// <summary>
        /// Builds the native device list and returns its size. The status is discarded, so the
        /// result is whatever count the call left, which is 0 if it wrote none.
        /// </summary>
        public uint FTDI_ListDevices()
        {
            uint NumDevs = 0;


            FT_CreateDeviceInfoList(ref NumDevs);
            return NumDevs;
            
        }
        /// <summary>
        /// Fetches the details of the device at position idx in the list built by FTDI_ListDevices,
        /// so that method has to run first. The native call fills the numeric fields through the
        /// ref parameters; the two strings are rebuilt only on FT_OK and are otherwise left as
        /// passed in.
        /// </summary>
        public unsafe FT_STATUS FTDI_DeveiceInfo
        (uint idx, ref Int16 flags, ref Int16 type, ref Int16 deviceId, ref Int16 locationID, ref string serialNumber, ref string description, ref IntPtr handle)
        {
            FT_STATUS Resp;

            byte[] sSn = new byte[16];
            byte[] sDesc = new byte[64];


            // Both arrays are pinned so the native side can write into them without the collector
            // moving them during the call.
            fixed (byte* sSnPtr = sSn)
            {
                fixed (byte* sDescPtr = sDesc)
                {
                    Resp =  FT_GetDeviceInfoDetail(idx, ref flags, ref type, ref deviceId, ref locationID,sSnPtr,sDescPtr, ref handle);
                }
            }
            if (Resp == FT_STATUS.FT_OK)
            {
                // Every byte becomes one char, and the text is then cut at the first null, so a
                // buffer holding a description followed by zeros yields just the description.
                description = "";
                for (uint i = 0; i < 64; i++)
                    description += Convert.ToChar(sDesc[i]).ToString();
                description = description.Substring(0, description.IndexOf("\0"));


                serialNumber = "";
                for (uint i = 0; i < 16; i++)
                    serialNumber += Convert.ToChar(sSn[i]).ToString();
                serialNumber = serialNumber.Substring(0, serialNumber.IndexOf("\0"));
            }
            return Resp;
        }

        /// <summary>
        /// Opens by zero-based index into the device list; on success, handle holds the value every
        /// other method here needs.
        /// </summary>
        public FT_STATUS FTDI_Open(int iDevice, ref IntPtr handle)
        {
            return FT_Open(iDevice, ref handle);
        }

        public FT_STATUS FTDI_OpenEx(string argument, FT_OPENMODE mode,ref IntPtr handle)
        {
            // Starts as device-not-found, so an exception from the native call, which the empty
            // catch swallows, still returns a failure status.
            FT_STATUS Resp = FT_STATUS.FT_DEVICE_NOT_FOUND;


            UInt32 md = 0;

            // Turns the enum into the flag number FT_OpenEx takes, and any other mode leaves 0;
            // argument is the text to match under that mode.
            switch (mode)
            {
                case FT_OPENMODE.FT_OPEN_BY_SERIAL_NUMBER:
                    md = 1;
                    break;
                case FT_OPENMODE.FT_OPEN_BY_DESCRIPTION:
                    md = 2;
                    break;
                case FT_OPENMODE.FT_OPEN_BY_LOCATION:
                    md = 3;
                    break;

                default:
                    break;
            }

            try 
            {
                Resp = FT_OpenEx(argument, md, ref handle);
            }
            catch
            {
            }
            return Resp;
        }


        public FT_STATUS FTDI_Close(IntPtr handle)
        {
            
            return FT_Close(handle);
        }

        public FT_STATUS FTDI_Reset(IntPtr handle)
        {
            return FT_ResetDevice(handle);
        }

        public FT_STATUS FTDI_ResetPort(IntPtr handle)
        {
            return FT_ResetPort(handle);
        }

        /// <summary>
        /// The purge mode is passed straight through as the native mask, so the enum values must
        /// equal the library's bit flags.
        /// </summary>
        public FT_STATUS FTDI_Purge(IntPtr handle,FT_PURGEMODE mode)
        {
            return FT_Purge(handle, (UInt32)mode);
        }

        public FT_STATUS FTDI_CyclePort(IntPtr handle)
        {
            return FT_CyclePort(handle);
        }

        /// <summary>
        /// The numeric value of the enum member is sent as the rate itself.
        /// </summary>
        public FT_STATUS FTDI_SetBaudRate(IntPtr handle, FT_BAUDRATE BaudRate)
        {
            
            return FT_SetBaudRate(handle,(uint)BaudRate);
        }


        /// <summary>
        /// Word length is mapped by explicit cases, while stop bits and parity are cast directly,
        /// so those two enums must carry the native codes. A word length outside the four cases
        /// sends 0.
        /// </summary>
        public FT_STATUS FTDI_SetDataCharacteristics(IntPtr handle, FT_WORDLLENGHT wordlenght, FT_STOPBITS stopbits, FT_PARITY parity)
        {
           byte wl = 0;
           
            switch (wordlenght)
            {
                case FT_WORDLLENGHT.FT_BITS_5: wl = 5; break;
                case FT_WORDLLENGHT.FT_BITS_6: wl = 6; break;
                case FT_WORDLLENGHT.FT_BITS_7: wl = 7; break;
                case FT_WORDLLENGHT.FT_BITS_8: wl = 8; break;
            }

            byte sb = (byte)stopbits;
            byte par = (byte)parity;

            return FT_SetDataCharacteristics(handle,wl, sb, par);
        }

        /// <summary>
        /// Maps the flow mode to the native flag word, and every other mode sends 0. The Xon and
        /// Xoff chars are cast to byte, which keeps only their low 8 bits.
        /// </summary>
        public FT_STATUS FTDI_SetFlowControl(IntPtr handle,FT_FLOWCONTROL flowcontrol, char XonChar, char XoffChar)
        {
            UInt16 fc = 0;

            switch (flowcontrol)
            {
                case FT_FLOWCONTROL.FT_FLOW_RTS_CTS: fc = 0x0100; break;
                case FT_FLOWCONTROL.FT_FLOW_DTR_DSR: fc = 0x0200; break;
                case FT_FLOWCONTROL.FT_FLOW_XON_XOFF: fc = 0x0400; break;
                default: fc = 0x0000; break;
            }

            return FT_SetFlowControl(handle, fc, (byte)XonChar, (byte)XoffChar);
        }

        public FT_STATUS FTDI_SetBreakOn(IntPtr handle)
        {
            return FT_SetBreakOn(handle);
        }

        public FT_STATUS FTDI_SetBreakOff(IntPtr handle)
        {
            return FT_SetBreakOff(handle);
        }

        /// <summary>
        /// Sends bitmask as the native mask and the enum value as the native mode byte.
        /// </summary>
        public FT_STATUS FTDI_SetBitBangMode(IntPtr handle,byte bitmask,FT_BITBANGMODE mode)
        {
            return FT_SetBitMode(handle,bitmask, (byte)mode);
        }


        /// <summary>
        /// Reads up to NumBytes bytes into a buffer of at least 64 bytes and returns them as a
        /// string. NumBytesReaded is reset before the call, so it stays 0 if the native call does
        /// not write it.
        /// </summary>
        public unsafe FT_STATUS FTDI_Read(IntPtr handle, UInt32 NumBytes, ref string msg,ref Int16 NumBytesReaded)
        {
            byte[] bReaded = new byte[Math.Max(64, NumBytes)];

            NumBytesReaded = 0;

            FT_STATUS Resp;


            fixed (byte* bRedPtr = bReaded)
            {
               Resp = FT_Read(handle, bRedPtr, NumBytes, ref NumBytesReaded);
            }
            // msg is rebuilt from only the first NumBytesReaded bytes, whatever the status, so a
            // read that returns no count gives an empty string.
            msg = "";

            // Each byte is appended as one character, the reverse of the conversion in FTDI_Write.
            for (uint i = 0; i < NumBytesReaded; i++) msg += Convert.ToChar(bReaded[i]).ToString();

            return Resp;

        }

        /// <summary>
        /// Converts the string one char per byte and passes it to the byte-array overload.
        /// Convert.ToByte throws OverflowException for any char above 255, before anything is
        /// written.
        /// </summary>
        public FT_STATUS FTDI_Write(IntPtr handle, string msg, ref Int16 NumBytesWritten)
        {
            byte[] bToWrite = new byte[msg.Length];

            char[] charmsg = msg.ToCharArray();

            UInt32 Len = (UInt32)msg.Length;

            for (uint i = 0; i < msg.Length; i++)
                bToWrite[i] = Convert.ToByte(charmsg[i]);

            NumBytesWritten = 0;

            return FTDI_Write(handle, bToWrite, ref NumBytesWritten);

        }

        /// <summary>
        /// Sends one byte. The written count is discarded, so only the status tells whether the
        /// byte went out.
        /// </summary>
        public FT_STATUS FTDI_Write(IntPtr handle, byte bt)
        {
            byte[] bToWrite = new byte[1];

            bToWrite[0] = bt;
            short bW=0;
            
            return FTDI_Write(handle, bToWrite, ref bW);

        }

        /// <summary>
        /// The only place that calls the native write; both other overloads end here. The whole
        /// array length is requested, and NumBytesWritten reports how much the device accepted.
        /// </summary>
        public unsafe FT_STATUS FTDI_Write(IntPtr handle, byte[] data, ref Int16 NumBytesWritten)
        {
            NumBytesWritten = 0;

            

            UInt32 Len = (UInt32)data.Length;

            FT_STATUS Resp;

            fixed (byte* bWriPtr = data)
            {
                 Resp = FT_Write(handle, bWriPtr, Len, ref NumBytesWritten);
            }

            return Resp;
        }

        public FT_STATUS FTDI_SetDtr(IntPtr handle)
        {
            return FT_SetDtr(handle);
        }

        public FT_STATUS FTDI_ClrDtr(IntPtr handle)
        {
            return FT_ClrDtr(handle);
        }
        public FT_STATUS FTDI_SetRts(IntPtr handle)
        {
            return FT_SetRts(handle);
        }
        public FT_STATUS FTDI_ClrRts(IntPtr handle)
        {
            return FT_ClrRts(handle);
        }




        /// <summary>
        /// Maps a status to a short English text; a status without a case returns the empty string.
        /// </summary>
        public string FTDI_Message(FT_STATUS st)
        {
            string Resp = "";



            switch (st)
            {
                case FT_STATUS.FT_DEVICE_NOT_FOUND: Resp = "Device not Found"; break;
                case FT_STATUS.FT_DEVICE_NOT_OPENED: Resp = "Device not opened"; break;
                case FT_STATUS.FT_DEVICE_NOT_OPENED_FOR_ERASE: Resp = "Device not opened for erase"; break;
                case FT_STATUS.FT_DEVICE_NOT_OPENED_FOR_WRITE: Resp = "Device not opened for write"; break;
                case FT_STATUS.FT_EEPROM_ERASE_FAILED: Resp = "EPROM erase failed"; break;
                case FT_STATUS.FT_EEPROM_NOT_PRESENT: Resp = "EPROM not present"; break;
                case FT_STATUS.FT_EEPROM_NOT_PROGRAMMED: Resp = "EPROM not programmed"; break;
                case FT_STATUS.FT_EEPROM_READ_FAILED: Resp = "EPROM read failed"; break;
                case FT_STATUS.FT_EEPROM_WRITE_FAILED: Resp = "EPROM write failed"; break;
                case FT_STATUS.FT_FAILED_TO_WRITE_DEVICE: Resp = "Failed to write device"; break;
                case FT_STATUS.FT_INSUFFICIENT_RESOURCES: Resp = "Insufficient resources"; break;
                case FT_STATUS.FT_INVALID_ARGS: Resp = "Invalid args"; break;
                case FT_STATUS.FT_INVALID_BAUD_RATE: Resp = "Invalid baud rate"; break;
                case FT_STATUS.FT_INVALID_HANDLE: Resp = "Invalid handle"; break;
                case FT_STATUS.FT_INVALID_PARAMETER: Resp = "Invalid parameter"; break;
                case FT_STATUS.FT_IO_ERROR: Resp = "IO error"; break;
                case FT_STATUS.FT_NOT_SUPPORTED: Resp = "Not sopported"; break;
                case FT_STATUS.FT_OK: Resp = "Ok"; break;
                case FT_STATUS.FT_OTHER_ERROR: Resp = "Error"; break;
                    
                default:
                    break;
            }

            return Resp;

        }

        #endregion
    }
}
