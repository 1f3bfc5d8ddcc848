/*
 * Declares int-backed enums for device API codes: call status, open mode, line settings such as
 * baud rate, word length, stop bits, parity and flow control, plus purge and bit-bang modes.
 */
using System.Linq;

namespace FTDISharp
{
    // FT_Status values (returned from API functions)
    public enum FT_STATUS : int
    {
        FT_OK = 0,
        /// <summary>
        /// Members after FT_OK are numbered implicitly, so FT_INVALID_HANDLE is 1 and
        /// FT_OTHER_ERROR is 18; inserting or reordering entries shifts every later code.
        /// </summary>
        FT_INVALID_HANDLE,
        FT_DEVICE_NOT_FOUND,
        FT_DEVICE_NOT_OPENED,
        FT_IO_ERROR,
        FT_INSUFFICIENT_RESOURCES,
        FT_INVALID_PARAMETER,
        FT_INVALID_BAUD_RATE,

        FT_DEVICE_NOT_OPENED_FOR_ERASE,
        FT_DEVICE_NOT_OPENED_FOR_WRITE,
        FT_FAILED_TO_WRITE_DEVICE,
        FT_EEPROM_READ_FAILED,
        FT_EEPROM_WRITE_FAILED,
        FT_EEPROM_ERASE_FAILED,
        FT_EEPROM_NOT_PRESENT,
        FT_EEPROM_NOT_PROGRAMMED,
        FT_INVALID_ARGS,
        FT_NOT_SUPPORTED,
        FT_OTHER_ERROR
    }

    public enum FT_OPENMODE : int
    {
        /// <summary>
        /// Implicit values: serial number 0, description 1, location 2.
        /// </summary>
        FT_OPEN_BY_SERIAL_NUMBER,
        FT_OPEN_BY_DESCRIPTION,
        FT_OPEN_BY_LOCATION
    }

    public enum FT_BAUDRATE : int
    {
        /// <summary>
        /// Each value is the bit rate itself, so casting to int yields the rate.
        /// </summary>
        FT_BAUD_300 = 300,
        FT_BAUD_600 = 600,
        FT_BAUD_1200 = 1200,
        FT_BAUD_2400 = 2400,
        FT_BAUD_4800 = 4800,
        FT_BAUD_9600 = 9600,
        FT_BAUD_14400 = 14400,
        FT_BAUD_19200 = 19200,
        FT_BAUD_38400 = 38400,
        FT_BAUD_57600 = 57600,
        FT_BAUD_115200 = 115200,
        FT_BAUD_230400 = 230400,
        FT_BAUD_460800 = 460800,
        FT_BAUD_921600 = 921600
    }

    public enum FT_WORDLLENGHT : int
    {
        /// <summary>
        /// Codes run opposite to bit count: 8 bits is 0 and 5 bits is 3.
        /// </summary>
        FT_BITS_8 = 0,
        FT_BITS_7 = 1,
        FT_BITS_6 = 2,
        FT_BITS_5 = 3
    }

    public enum FT_STOPBITS : int
    {
        FT_STOP_BITS_1 = 0,
        FT_STOP_BITS_1_5 = 1,
        FT_STOP_BITS_2 = 2
    }

    public enum FT_PARITY : int
    {
        FT_PARITY_NONE = 0,
        FT_PARITY_ODD = 1,
        FT_PARITY_EVEN = 2,
        FT_PARITY_MARK = 3,
        FT_PARITY_SPACE = 4
    }

    public enum FT_FLOWCONTROL : int
    {
        FT_FLOW_NONE = 0,
        FT_FLOW_RTS_CTS = 1,
        FT_FLOW_DTR_DSR = 2,
        FT_FLOW_XON_XOFF = 3
    }

    public enum FT_PURGEMODE : int
    {
        FT_PURGE_RX = 1,
        FT_PURGE_TX = 2,
        /// <summary>
        /// 3 equals FT_PURGE_RX | FT_PURGE_TX, so it selects both at once.
        /// </summary>
        FT_PURGE_RXTX = 3
    }

    public enum FT_BITBANGMODE : int
    {
        /// <summary>
        /// After reset each mode is a distinct power of two, though the enum is not marked Flags.
        /// </summary>
        FT_BB_Reset = 0,
        FT_BB_ASYNCRONOUS = 1,
        FT_BB_MPSSE = 2,
        FT_BB_SYNCHRONOUS = 4,
        FT_BB_MCUEMUL = 8,
        FT_BB_FASTOPTOISOLATED = 16,
        FT_BB_CBUS = 32
    }
}
