/*
 * Controls a USB camera through the native handle m_usb, mirroring each setting in a private field
 * and handing it to Module1 calls, mostly dh with a small index. A typical start runs
 * LoadDefaultParameter and SetROI, then InitCamera: InitUSB, then SetVideoResolution to size the
 * frame and allocate buffers, then InitSensor to send the window words and replay FrameSpeed, then
 * exposure, gain and black level. m_PID picks per-model frame sizes, row-time constants, window
 * encoding and the binning layout. The ImageBinning methods shrink a captured frame in place,
 * sized by m_CropWidth and m_CropHeight.
 */
using System;
using System.Runtime.InteropServices;
namespace CommUSB
{
    public sealed partial class PLX : IDisposable
    {
        /// <summary>
        /// Native handle shared by nearly every method; each dh call in this class is guarded by a
        /// null check on it, while the other Module1 calls receive it as it is.
        /// </summary>
        public unsafe Cdtusb* m_usb;
        /// <summary>
        /// DetecteCamera points this at the probed handle only while it reads SerialNumber, then
        /// sets it back to null.
        /// </summary>
        public unsafe Cdtusb* m_usbTmp;
        public unsafe byte* OutRGB;
        /// <summary>
        /// Allocated by SetVideoResolution as pixel count * 6 + 512 bytes; 640x480 gives 307200 * 6
        /// + 512 = 1,843,712 bytes.
        /// </summary>
        public unsafe byte* inBuffer;
        public unsafe byte* p2;
        public unsafe byte* p4;
        public int ImgCount;
        /// <summary>
        /// Sized by SetVideoResolution to two bytes per pixel, e.g. 614,400 bytes for 640x480.
        /// </summary>
        public byte[] RawData;
        /// <summary>
        /// Sized by SetVideoResolution to eight bytes per pixel, e.g. 2,457,600 bytes for 640x480.
        /// </summary>
        public byte[] RawData16;
        /// <summary>
        /// Pixel count (width * height) of the current video mode, set by SetVideoResolution.
        /// </summary>
        public int ArraySize;
        public int ImageWidth;
        public int ImageHeight;
        public bool OldBinning
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_OldBinning;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_OldBinning = value;
            }
        }
        public int MaxCamera;
        public int SelectedCamera;
        public int m_FPS;
        public string UartReceiveBuffer;
        public int SensorID;
        public int InitialSensorID;
        /// <summary>
        /// Model selector read by SetVideoResolution, InitSensor, FrameSpeed, GetRowTime and
        /// ImageBinning; each switch sends values it does not list to its default branch.
        /// </summary>
        private ushort m_PID;
        private int m_bMono;
        /// <summary>
        /// Last exposure handed to the device; UpdateExpTime() sends only when m_ExpTime differs
        /// from it, so InitCamera and CancelLongExpTime set it to m_ExpTime - 1 to force a send.
        /// </summary>
        private uint m_CurExpTime;
        private byte m_FrameSpeed;
        private uint m_ExpTime;
        private uint m_AnalogGain;
        private byte m_BlackLevel;
        private int m_width;
        private int m_height;
        /// <summary>
        /// 0 means one byte per sample; any other value means two bytes per sample, in DataWide and
        /// in every binning method.
        /// </summary>
        private int m_bDataWidth;
        /// <summary>
        /// Gain floor chosen by FrameSpeed: 40 for speeds 0 and 1, 190 otherwise.
        /// </summary>
        private uint m_AEMinGain;
        /// <summary>
        /// The four ROI fields hold even values set by SetROI; they take effect only in resolution
        /// mode 1 (SetVideoResolution, InitSensor) and in the FrameSpeed row value.
        /// </summary>
        private ushort m_RoiVOff;
        private ushort m_RoiHOff;
        private ushort m_RoiWidth;
        private ushort m_RoiHeight;
        /// <summary>
        /// SetVideoResolution resets the crop to the whole frame at offset 0,0; the binning loops
        /// take their row length and row count from the width and height.
        /// </summary>
        private int m_CropWidth;
        private int m_CropHeight;
        private int m_CropStartX;
        private int m_CropStartY;
        /// <summary>
        /// Video mode stored by SetVideoResolution: 1 clips to the ROI, 2 halves the height, 0
        /// keeps the model size; InitSensor and FrameSpeed read it.
        /// </summary>
        private byte m_Resolution;
        private uint m_BufferSize;
        /// <summary>
        /// Set to frame width * 256, e.g. 163,840 for a 640-pixel width.
        /// </summary>
        private uint m_USBBlockSize;
        private uint m_LongExpTime;
        private string m_SerialNumber;
        private bool m_OldBinning;
        /// <summary>
        /// Setting this stores the width flag and, with a handle, passes it to ds and then passes
        /// half the frame width and the row count times bytes per sample times two to dr.
        /// </summary>
        public unsafe int DataWide
        {
            get
            {
                return m_bDataWidth;
            }
            set
            {
                m_bDataWidth = value;
                if (m_usb != null)
                {
                    Module1.ds(m_usb, value);
                    int num;
                    // Any nonzero width counts as two bytes per sample.
                    if (m_bDataWidth == 0)
                    {
                        num = 1;
                    }
                    else
                    {
                        num = 2;
                    }
                    int num2 = num;
                    // For 640x480: 16-bit gives dr(320, 480 * 2 * 2 = 1920), 8-bit gives dr(320,
                    // 960).
                    Module1.dr(m_usb, (uint)(m_width / 2), (uint)(m_height * num2 << 1));
                }
            }
        }
        /// <summary>
        /// Gain is sent with index 3; FrameSpeed may later raise it to m_AEMinGain. The getter
        /// truncates the stored value to 16 bits.
        /// </summary>
        public unsafe ushort AnalogGain
        {
            get
            {
                return (ushort)m_AnalogGain;
            }
            set
            {
                uint num = value;
                m_AnalogGain = num;
                if (m_usb != null)
                {
                    Module1.dh(m_usb, 3, (ushort)num);
                }
            }
        }
        /// <summary>
        /// Sent to dh with index 2; InitCamera resends the stored value after initialisation.
        /// </summary>
        public unsafe byte BlackLevel
        {
            get
            {
                return m_BlackLevel;
            }
            set
            {
                m_BlackLevel = value;
                if (m_usb != null)
                {
                    Module1.dh(m_usb, 2, value);
                }
            }
        }
        /// <summary>
        /// Only stores the value; nothing reaches the device until UpdateExpTime runs.
        /// </summary>
        public uint ExpTime
        {
            get
            {
                return m_ExpTime;
            }
            set
            {
                m_ExpTime = value;
            }
        }
        public string SerialNumber
        {
            get
            {
                return m_SerialNumber;
            }
            set
            {
            }
        }
        /// <summary>
        /// Builds the word for index 7 from a row value in bits 0-7, 512 in mode 2 and 0x800 for
        /// speed 0, then picks the dp argument, sample width and gain floor from the speed. Speeds
        /// 0, 1 and 5 are kept; any other value is stored as 2 with 8-bit samples. InitSensor
        /// replays this setter, so a changed ROI or mode only reaches the index-7 word after it
        /// runs.
        /// </summary>
        public unsafe byte FrameSpeed
        {
            get
            {
                return m_FrameSpeed;
            }
            set
            {
                m_FrameSpeed = (byte)value;
                ushort num = 0;
                byte resolution = m_Resolution;
                if (resolution == 2)
                {
                    num = 512;
                }
                byte b = 0;
                ushort pID = m_PID;
                // Per-model constant from which the ROI rows are subtracted; unlisted models use
                // 525.
                ushort num2 = pID switch
                {
                    1 => 525, 
                    2 => 790, 
                    0 => 525, 
                    4 => 1000, 
                    3 => 1000, 
                    _ => 525, 
                };
                if (resolution == 1)
                {
                    // ROI mode only: (constant - RoiVOff - height) / 12, low 8 bits kept. Example
                    // PID 2, VOff 100, height 400: (790 - 100 - 400) / 12 = 24.
                    b = (byte)unchecked((num2 - m_RoiVOff - m_height) / 12);
                }
                switch (value)
                {
                // Speed 0 differs from 1 only by the 0x800 bit in the index-7 word.
                case 0:
                    if (m_usb != null)
                    {
                        Module1.dh(m_usb, 7, unchecked((ushort)(b | num | 0x800)));
                    }
                    Module1.Sleep(5u);
                    Module1.dp(m_usb, 0);
                    m_bDataWidth = 1;
                    m_AEMinGain = 40u;
                    break;
                case 1:
                    if (m_usb != null)
                    {
                        Module1.dh(m_usb, 7, unchecked((ushort)(b | num)));
                    }
                    Module1.Sleep(5u);
                    Module1.dp(m_usb, 0);
                    m_bDataWidth = 1;
                    m_AEMinGain = 40u;
                    break;
                // Speed 5 keeps two-byte samples like speeds 0 and 1 but passes 1 to dp and uses
                // the 190 floor.
                case 5:
                    if (m_usb != null)
                    {
                        Module1.dh(m_usb, 7, unchecked((ushort)(b | num)));
                    }
                    Module1.Sleep(5u);
                    Module1.dp(m_usb, 1);
                    m_bDataWidth = 1;
                    m_AEMinGain = 190u;
                    break;
                // Every other speed, e.g. 3, is stored as 2 and switches to one-byte samples.
                default:
                    if (m_usb != null)
                    {
                        Module1.dh(m_usb, 7, unchecked((ushort)(b | num)));
                    }
                    Module1.Sleep(5u);
                    Module1.dp(m_usb, 1);
                    m_FrameSpeed = 2;
                    m_bDataWidth = 0;
                    m_AEMinGain = 190u;
                    break;
                }
                // Runs the DataWide setter so ds and dr receive the sample width chosen above.
                DataWide = m_bDataWidth;
                uint num3 = m_AEMinGain;
                // Raises the gain to the floor only if it is below it; e.g. gain 30 at speed 0
                // becomes 40 and is sent with index 3. A higher gain is left untouched.
                if (m_AnalogGain < num3)
                {
                    uint num4 = (ushort)num3;
                    m_AnalogGain = num4;
                    if (m_usb != null)
                    {
                        Module1.dh(m_usb, 3, (ushort)num4);
                    }
                }
            }
        }
        public unsafe void OpenVideo()
        {
            Module1.dn(m_usb);
        }
        /// <summary>
        /// Runs the same di(0) and index-0 value-4 steps as SensorPowerDown, then passes the handle
        /// to dm.
        /// </summary>
        public unsafe void CloseVideo()
        {
            Module1.di(m_usb, 0);
            if (m_usb != null)
            {
                Module1.dh(m_usb, 0, 4);
            }
            Module1.dm(m_usb);
        }
        /// <summary>
        /// Probes camera index n with a temporary handle and returns its serial number, or "" when
        /// the allocation yields null or dj(handle, 1) does not return 1. SensorID is reset to
        /// 65535 first. The probe always ends with dj(handle, 0) and a 20 pause, so calls follow
        /// each other with a delay.
        /// </summary>
        public unsafe string DetecteCamera(int n)
        {
            SensorID = 65535;
            Cdtusb* cdtusb = null;
            // Raw 2,099,240-byte block that dl then builds in place.
            Cdtusb* memory = (Cdtusb*)Module1.@new(2099240u);
            bool constructed = false;
            try
            {
                if (memory != null)
                {
                    cdtusb = Module1.dl(memory);
                }
                // Set only after dl returns, so the finally frees the raw block only when dl
                // threw.
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete((void*)memory);
                }
            }
            string result = "";
            if (cdtusb != null)
            {
                // n is truncated to a byte before it reaches dk.
                Module1.dk(cdtusb, (byte)n);
                if (1 == Module1.dj(cdtusb, 1))
                {
                    Cdtusb* cdtusb2 = (Cdtusb*)Module1.@new(2099240u);
                    bool constructed2 = false;
                    try
                    {
                        if (cdtusb2 != null)
                        {
                            Module1.dl(cdtusb2);
                        }
                        constructed2 = true;
                    }
                    finally
                    {
                        if (!constructed2)
                        {
                            Module1.delete((void*)cdtusb2);
                        }
                    }
                    // SerialNumber is read while m_usbTmp refers to the probe handle; the field is
                    // cleared straight afterwards.
                    m_usbTmp = cdtusb;
                    result = SerialNumber;
                    m_usbTmp = null;
                }
                Module1.dj(cdtusb, 0);
                Module1.Sleep(20u);
            }
            return result;
        }
        /// <summary>
        /// Halves each row in place, writing from the start of pData. With one-byte samples each
        /// adjacent byte pair is summed and clamped to 255 (200 + 100 gives 255, 10 + 20 gives 30).
        /// With two-byte samples each pair of big-endian samples is summed, clamped to 65520 and
        /// written big-endian with the low nibble cleared. Output always trails input, so the
        /// in-place overwrite never reaches bytes still to be read.
        /// </summary>
        public unsafe void ImageBinningOriginale(byte* pData)
        {
            byte* ptr = pData;
            uint num = 0u;
            uint num2 = (uint)m_CropWidth;
            uint num4;
            byte* ptr2;
            if (m_bDataWidth == 0)
            {
                uint num3 = (uint)m_CropHeight;
                if (0u < num3)
                {
                    ptr2 = pData;
                    uint num5 = num3;
                    do
                    {
                        num4 = 0u;
                        if (0u < num2)
                        {
                            do
                            {
                                int num6 = *(ptr2 + num4);
                                int num7 = *(num4 + ptr2 + 1) + num6;
                                int num8;
                                if (num7 < 255)
                                {
                                    num8 = num7;
                                }
                                else
                                {
                                    num8 = 255;
                                }
                                *ptr = (byte)num8;
                                ptr++;
                                num4 += 2u;
                            }
                            while (num4 < num2);
                        }
                        // Input advances a full m_CropWidth bytes per row while output advances
                        // half as much.
                        ptr2 = (byte*)((int)num2 + (nint)ptr2);
                        num5--;
                    }
                    while (num5 > 0);
                }
            }
            else
            {
                uint num3 = (uint)m_CropHeight;
                if (0u < num3)
                {
                    uint num9 = num3;
                    do
                    {
                        uint num10 = 0u;
                        // With two-byte samples a row spans 2 * m_CropWidth bytes; num holds the
                        // byte offset of the current row.
                        uint num11 = num2 * 2u;
                        if (0u < num11)
                        {
                            do
                            {
                                // Bytes a0 a1 a2 a3 give (a0 + a2) * 256 + a1 + a3. Samples 0x1230
                                // and 0x0450 give 0x1680, written as 0x16, 0x80.
                                int num12 = *(num10 + (pData + num) + 1) + ((*(num10 + (pData + num) + 2) + *(pData + num + num10)) * 256 + *(num10 + (pData + num) + 3));
                                int num13;
                                if (num12 < 65520)
                                {
                                    num13 = num12;
                                }
                                else
                                {
                                    // 65520 is 0xFFF0, matching the 0xF0 mask on the low byte
                                    // written below.
                                    num13 = 65520;
                                }
                                ushort num14 = (ushort)num13;
                                *ptr = (byte)(num14 >> 8);
                                ptr++;
                                *ptr = (byte)(num14 & 0xF0);
                                ptr++;
                                num10 += 4u;
                            }
                            while (num10 < num2 * 2u);
                        }
                        num = num2 * 2u + num;
                        num9--;
                    }
                    while (num9 > 0);
                }
            }
        }

        /// <summary>
        /// The Resolution argument is not read; the window comes from m_Resolution, so
        /// SetVideoResolution must run first. Steps: di(1), index 0 set to 1 then 0 around a 100
        /// pause, index 1 set to 1, four index-6 window words, a FrameSpeed replay, then di off and
        /// on again. It returns true on every path.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool InitSensor(byte Resolution)
        {
            Module1.di(m_usb, 1);
            if (m_usb != null)
            {
                Module1.dh(m_usb, 0, 1);
            }
            Module1.Sleep(100u);
            if (m_usb != null)
            {
                Module1.dh(m_usb, 0, 0);
            }
            if (m_usb != null)
            {
                Module1.dh(m_usb, 1, 1);
            }
            // Window words carry a tag in bits 10-11: 0x000 column offset, 0x400 width, 0x800 row
            // offset, 0xC00 height - 1. Models 3 and 4 send width / 2; the others send width - 1.
            switch (m_PID)
            {
            case 3:
            case 4:
            {
                byte resolution = m_Resolution;
                if (resolution != 0)
                {
                    if (resolution != 1)
                    {
                        if (resolution == 2)
                        {
                            if (m_usb != null)
                            {
                                Module1.dh(m_usb, 6, 0);
                            }
                            if (m_usb != null)
                            {
                                // PID 3 at 1280x960: 640 | 0x400 = 0x680, and the height word is
                                // 959 | 0xC00 = 0xFBF.
                                Module1.dh(m_usb, 6, unchecked((ushort)((int)m_width >> 1 | 0x400)));
                            }
                            if (m_usb != null)
                            {
                                Module1.dh(m_usb, 6, 2048);
                            }
                            if (m_usb != null)
                            {
                                Module1.dh(m_usb, 6, (ushort)(m_height - 1 | 3072));
                            }
                        }
                    }
                    else
                    {
                        if (m_usb != null)
                        {
                            Module1.dh(m_usb, 6, m_RoiHOff);
                        }
                        if (m_usb != null)
                        {
                            Module1.dh(m_usb, 6, unchecked((ushort)((int)m_width >> 1 | 0x400)));
                        }
                        if (m_usb != null)
                        {
                            Module1.dh(m_usb, 6, (ushort)(m_RoiVOff | 0x800));
                        }
                        if (m_usb != null)
                        {
                            Module1.dh(m_usb, 6, (ushort)(m_height - 1 | 3072));
                        }
                    }
                }
                else
                {
                    if (m_usb != null)
                    {
                        Module1.dh(m_usb, 6, 0);
                    }
                    if (m_usb != null)
                    {
                        Module1.dh(m_usb, 6, unchecked((ushort)((int)m_width >> 1 | 0x400)));
                    }
                    if (m_usb != null)
                    {
                        Module1.dh(m_usb, 6, 2048);
                    }
                    if (m_usb != null)
                    {
                        Module1.dh(m_usb, 6, (ushort)(m_height - 1 | 3072));
                    }
                }
                break;
            }
            default:
            {
                byte resolution = m_Resolution;
                if (resolution != 0)
                {
                    if (resolution != 1)
                    {
                        if (resolution == 2)
                        {
                            bFX2WriteSensor(6u, 0u);
                            // PID 0 at 640x480: 639 | 0x400 = 0x67F, and the height word is 479 |
                            // 0xC00 = 0xDDF.
                            bFX2WriteSensor(6u, unchecked((uint)(m_width - 1 | 0x400)));
                            bFX2WriteSensor(6u, 2048u);
                            bFX2WriteSensor(6u, (uint)(m_height - 1 | 3072));
                        }
                    }
                    else
                    {
                        bFX2WriteSensor(6u, m_RoiHOff);
                        bFX2WriteSensor(6u, unchecked((uint)(m_width - 1 | 0x400)));
                        bFX2WriteSensor(6u, (uint)(m_RoiVOff | 0x800));
                        bFX2WriteSensor(6u, (uint)(m_height - 1 | 3072));
                    }
                }
                else
                {
                    bFX2WriteSensor(6u, 0u);
                    bFX2WriteSensor(6u, unchecked((uint)(m_width - 1 | 0x400)));
                    bFX2WriteSensor(6u, 2048u);
                    bFX2WriteSensor(6u, (uint)(m_height - 1 | 3072));
                }
                break;
            }
            }
            // Replays the speed settings, which also resend the data width and the gain floor
            // after the window change.
            FrameSpeed = m_FrameSpeed;
            Module1.di(m_usb, 0);
            Module1.Sleep(50u);
            Module1.di(m_usb, 1);
            return true;
        }
        /// <summary>
        /// Forwards reg and value to dh truncated to byte and ushort; returns dh's result, or 0
        /// without a handle.
        /// </summary>
        public unsafe int bFX2WriteSensor(uint reg, uint value)
        {
            if (m_usb != null)
            {
                return Module1.dh(m_usb, (byte)reg, (ushort)value);
            }
            return 0;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool bFX2ReadSensor(uint reg, uint* value)
        {
            *value = 0u;
            return false;
        }
        /// <summary>
        /// Sets the frame size from the model (PID 4 has no case here and gets 640x480), applies
        /// the mode, then derives crop, buffer sizes and fresh buffers. Example PID 0, mode 2:
        /// 640x240, 153,600 pixels, RawData 307,200 bytes, RawData16 1,228,800 bytes, inBuffer
        /// 922,112 bytes.
        /// </summary>
        public unsafe void SetVideoResolution(byte mode)
        {
            switch (m_PID)
            {
            case 0:
                m_width = 640;
                m_height = 480;
                break;
            case 1:
                m_width = 640;
                m_height = 480;
                break;
            case 2:
                m_width = 1024;
                m_height = 768;
                break;
            case 3:
                m_width = 1280;
                m_height = 960;
                break;
            default:
                m_width = 640;
                m_height = 480;
                break;
            }
            bool flag = mode == 1;
            int num;
            if (flag)
            {
                // Mode 1 takes the smaller of the ROI size and the room left after the offset;
                // width 640, HOff 100, RoiWidth 600 gives min(600, 540) = 540.
                int num2 = m_width - m_RoiHOff;
                int num3 = m_RoiWidth;
                int num4;
                if (num3 < num2)
                {
                    num4 = num3;
                }
                else
                {
                    num4 = num2;
                }
                m_width = num4;
                int num5 = m_height - m_RoiVOff;
                int num6 = m_RoiHeight;
                int num7;
                if (num6 < num5)
                {
                    num7 = num6;
                }
                else
                {
                    num7 = num5;
                }
                m_height = num7;
            }
            else if (mode == 2)
            {
                // Mode 2 halves only the height, e.g. 480 becomes 240.
                m_height >>= 1;
            }
            int width = m_width;
            m_CropWidth = width;
            int height = m_height;
            m_CropHeight = height;
            m_CropStartX = 0;
            m_CropStartY = 0;
            num = height * width;
            uint num8 = (uint)num;
            m_BufferSize = num8;
            m_USBBlockSize = (uint)(m_width * 256);
            m_Resolution = mode;
            ImageWidth = m_width;
            ImageHeight = m_height;
            ArraySize = num;
            inBuffer = (byte*)Module1.malloc((num8 * 6u) + 512u);
            RawData = new byte[num << 1];
            RawData16 = new byte[num << 3];
        }

        /// <summary>
        /// Returns false if InitUSB(1, SelectedCamera) returns 0; otherwise sizes the frame,
        /// initialises the sensor, then forces exposure, gain (index 3) and black level (index 2)
        /// out to the device.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool InitCamera(byte resolution)
        {
            bool result;
            if (InitUSB(1, SelectedCamera) == 0)
            {
                result = false;
            }
            else
            {
                SetVideoResolution(resolution);
                if (!InitSensor(resolution))
                {
                    result = false;
                }
                else
                {
                    // Making m_CurExpTime differ from m_ExpTime makes UpdateExpTime send the
                    // exposure; with m_ExpTime 0 the subtraction wraps to 0xFFFFFFFF, which still
                    // differs.
                    uint num = m_ExpTime - 1u;
                    m_CurExpTime = num;
                    UpdateExpTime();
                    // The stored gain is truncated to 16 bits before it is sent.
                    uint num2 = (ushort)m_AnalogGain;
                    m_AnalogGain = num2;
                    if (m_usb != null)
                    {
                        Module1.dh(m_usb, 3, (ushort)num2);
                    }
                    byte blackLevel = m_BlackLevel;
                    if (m_usb != null)
                    {
                        Module1.dh(m_usb, 2, blackLevel);
                    }
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// Sets fields only, with no device call; they take effect during InitCamera. Speed 1 there
        /// means two-byte samples and a gain floor of 40.
        /// </summary>
        public void LoadDefaultParameter()
        {
            m_ExpTime = 300u;
            m_AnalogGain = 180u;
            m_FrameSpeed = 1;
            m_bDataWidth = 1;
            m_BlackLevel = 0;
            m_bMono = 0;
        }
        /// <summary>
        /// Values are cut to 16 bits and forced even by clearing bit 0: x1 = 101 becomes 100, width
        /// 641 becomes 640, -2 becomes 65534. They are used only in mode 1 at the next
        /// SetVideoResolution and InitSensor.
        /// </summary>
        public void SetROI(int x1, int y1, int width, int height)
        {
            m_RoiHOff = (ushort)((ushort)x1 & 0xFFFEu);
            m_RoiVOff = (ushort)((ushort)y1 & 0xFFFEu);
            m_RoiWidth = (ushort)((ushort)width & 0xFFFEu);
            m_RoiHeight = (ushort)((ushort)height & 0xFFFEu);
        }

        /// <summary>
        /// Sends the exposure only if it differs from m_CurExpTime, clamped to 24 bits
        /// (16,777,215), split into the high 12 bits for index 5 and the low 12 bits for index 4.
        /// Example 5000: 5000 &gt;&gt; 12 = 1 and 5000 &amp; 0xFFF = 904.
        /// </summary>
        public unsafe void UpdateExpTime()
        {
            uint num = m_ExpTime;
            if (num != m_CurExpTime)
            {
                uint num3;
                if (16777215u < num)
                {
                    num3 = 16777215u;
                }
                else
                {
                    num3 = num;
                }
                m_CurExpTime = num3;
                if (m_usb != null)
                {
                    // After masking to 12 bits the checked cast cannot overflow.
                    Module1.dh(m_usb, 5, checked((ushort)(((uint)(num3 >> 12)) & 0xFFF)));
                }
                if (m_usb != null)
                {
                    Module1.dh(m_usb, 4, checked((ushort)(num3 & 0xFFF)));
                }
            }
        }
        /// <summary>
        /// Sends m_ExpTime with the same 12-bit split as UpdateExpTime(), whatever pForce holds,
        /// with no comparison and no clamp; the masks let only bits 0-23 reach the device.
        /// </summary>
        public unsafe void UpdateExpTime([MarshalAs(UnmanagedType.U1)] bool pForce)
        {
            uint num = m_ExpTime;
            m_CurExpTime = num;
            if (m_usb != null)
            {
                Module1.dh(m_usb, 5, checked((ushort)(((uint)(num >> 12)) & 0xFFF)));
            }
            if (m_usb != null)
            {
                Module1.dh(m_usb, 4, checked((ushort)(m_CurExpTime & 0xFFF)));
            }
        }
        /// <summary>
        /// Divides a per-model constant, scaled by the frame speed, by a per-model divisor: speed 0
        /// multiplies by 4, speed 1 by 2, others by 1. Example PID 0, speed 1: 1560 / 24 = 65; PID
        /// 3, speed 2: 1600 / 36 = 44 after integer truncation.
        /// </summary>
        public uint GetRowTime()
        {
            uint num, num2;
            switch (m_PID)
            {
            case 0:
                num2 = 780u;
                num = 24u;
                break;
            case 1:
                num2 = 780u;
                num = 24u;
                break;
            case 2:
                num2 = 1270u;
                num = 24u;
                break;
            case 3:
            case 4:
                num2 = 1600u;
                num = 36u;
                break;
            default:
                num2 = 780u;
                num = 24u;
                break;
            }
            uint result;
            switch (m_FrameSpeed)
            {
            case 0:
                result = checked((num2 << 2) / num);
                break;
            case 1:
                result = checked((num2 << 1) / num);
                break;
            default:
                result = checked(num2 / num);
                break;
            }
            return result;
        }
        /// <summary>
        /// Rebuilds the current mode: it resizes and reallocates buffers, reinitialises the sensor,
        /// then forces exposure and gain out like InitCamera and reasserts the data width. Black
        /// level is not resent here.
        /// </summary>
        public unsafe void CancelLongExpTime()
        {
            SetVideoResolution(m_Resolution);
            if (InitSensor(m_Resolution))
            {
                uint num = m_ExpTime - 1u;
                m_CurExpTime = num;
                UpdateExpTime();
                uint num2 = (ushort)m_AnalogGain;
                m_AnalogGain = num2;
                if (m_usb != null)
                {
                    Module1.dh(m_usb, 3, (ushort)num2);
                }
                DataWide = m_bDataWidth;
            }
        }
        /// <summary>
        /// The same di(0) and index-0 value-4 steps that open CloseVideo.
        /// </summary>
        public unsafe void SensorPowerDown()
        {
            Module1.di(m_usb, 0);
            if (m_usb != null)
            {
                Module1.dh(m_usb, 0, 4);
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ReceiveUartData(byte* pBuf, byte* pLength)
        {
            bool result;
            if (m_usb != null)
            {
                result = (*pLength != 0) ? true : false;
            }
            else
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Only the low 8 bits of BaudRate reach de.
        /// </summary>
        public unsafe void InitUART(int BaudRate)
        {
            Module1.de(m_usb, (byte)BaudRate);
        }
        /// <summary>
        /// Passes 15 to dc, then after a 100 pause passes 15 to db, the same call SendST4 makes
        /// with its own value.
        /// </summary>
        public unsafe void InitST4()
        {
            Module1.dc(m_usb, 15);
            Module1.Sleep(100u);
            Module1.db(m_usb, 15);
        }
        public unsafe void SendST4(byte pValue)
        {
            Module1.db(m_usb, pValue);
        }
        /// <summary>
        /// Halves rows in place like ImageBinningOriginale, with the pairing chosen by model. For
        /// PID 0 and 3 neighbouring samples are summed. For other models samples two apart are
        /// summed, so each group of four yields the sums of positions 0+2 and 1+3, keeping the
        /// alternating order; bytes 10, 20, 30, 40 give 40, 60. One-byte sums clamp at 255,
        /// two-byte sums at 65520 with the low nibble cleared.
        /// </summary>
        public unsafe void ImageBinning(byte* pData)
        {
            byte* ptr = pData;
            uint num = 0u;
            uint num2 = (uint)m_CropWidth;
            uint num3 = (uint)m_CropHeight;
            uint num4, num5;
            byte* ptr2;
            uint num6;
            uint num7;
            uint num8;
            uint num9;
            switch (m_PID)
            {
            case 0:
            case 3:
            {
                if (m_bDataWidth == 0)
                {
                    if (0u < num3)
                    {
                        ptr2 = pData;
                        uint num16 = num3;
                        do
                        {
                            num4 = 0u;
                            if (0u < num2)
                            {
                                do
                                {
                                    // Each 4-byte group yields two outputs, so the output pointer
                                    // still trails the read position.
                                    int num17 = *(num4 + ptr2) + *(num4 + ptr2 + 1u);
                                    int num18;
                                    if (num17 < 255)
                                    {
                                        num18 = num17;
                                    }
                                    else
                                    {
                                        num18 = 255;
                                    }
                                    *ptr = (byte)num18;
                                    ptr++;
                                    int num19 = *(num4 + ptr2 + 2) + *(num4 + ptr2 + 3);
                                    int num20;
                                    if (num19 < 255)
                                    {
                                        num20 = num19;
                                    }
                                    else
                                    {
                                        num20 = 255;
                                    }
                                    *ptr = (byte)num20;
                                    ptr++;
                                    num4 += 4u;
                                }
                                while (num4 < num2);
                            }
                            ptr2 = (byte*)((int)num2 + (nint)ptr2);
                            num16--;
                        }
                        while (num16 > 0u);
                    }
                    break;
                }

                if (0u < num3)
                {
                    num6 = num3;
                    do
                    {
                        num5 = 0u;
                        num7 = num2 * 2u;
                        if (0u < num7)
                        {
                            do
                            {
                                // Bytes 0-3 of the 8-byte group form two big-endian samples that
                                // are summed; bytes 4-7 do the same for the second output.
                                int num21 = *(num5 + (pData + num) + 1) + ((*(num5 + (pData + num) + 2) + *(pData + num + num5)) * 256 + *(num5 + (pData + num) + 3));
                                int num22;
                                if (num21 < 65520)
                                {
                                    num22 = num21;
                                }
                                else
                                {
                                    num22 = 65520;
                                }
                                ushort num23 = (ushort)num22;
                                *ptr = (byte)(num23 >> 8);
                                ptr++;
                                *ptr = (byte)(num23 & 0xF0);
                                ptr++;
                                int num24 = *(num5 + (pData + num) + 5) + ((*(num5 + (pData + num) + 6) + *(num5 + (pData + num) + 4)) * 256 + *(num5 + (pData + num) + 7));
                                int num25;
                                if (num24 < 65520)
                                {
                                    num25 = num24;
                                }
                                else
                                {
                                    num25 = 65520;
                                }
                                ushort num26 = (ushort)num25;
                                *ptr = (byte)(num26 >> 8);
                                ptr++;
                                *ptr = (byte)(num26 & 0xF0);
                                ptr++;
                                num5 += 8u;
                                num7 = num2 * 2u;
                            }
                            while (num5 < num2 * 2u);
                        }
                        num = num2 * 2u + num;
                        num6--;
                    }
                    while (num6 > 0u);
                }
                break;
            }
            default:
                if (m_bDataWidth == 0)
                {
                    if (0u < num3)
                    {
                        byte* ptr7 = pData;
                        num8 = num3;
                        do
                        {
                            num5 = 0u;
                            if (0u < num2)
                            {
                                do
                                {
                                    int num27 = *(num5 + ptr7) + *(num5 + ptr7 + 2);
                                    int num28;
                                    if (num27 < 255)
                                    {
                                        num28 = num27;
                                    }
                                    else
                                    {
                                        num28 = 255;
                                    }
                                    *ptr = (byte)num28;
                                    ptr++;
                                    int num29 = *(num5 + ptr7 + 1) + *(num5 + ptr7 + 3);
                                    int num30;
                                    if (num29 < 255)
                                    {
                                        num30 = num29;
                                    }
                                    else
                                    {
                                        num30 = 255;
                                    }
                                    *ptr = (byte)num30;
                                    ptr++;
                                    num5 += 4u;
                                }
                                while (num5 < num2);
                            }
                            ptr7 = (byte*)((int)num2 + (nint)ptr7);
                            num8--;
                        }
                        while (num8 > 0u);
                    }
                }
                else if (0u < num3)
                {
                    num9 = num3;
                    do
                    {
                        num4 = 0u;
                        if (0u < num2 * 2u)
                        {
                            do
                            {
                                // Here sample 0 (bytes 0-1) pairs with sample 2 (bytes 4-5), and
                                // sample 1 (bytes 2-3) with sample 3 (bytes 6-7).
                                int num31 = *(num4 + (pData + num) + 1) + ((*(num4 + (pData + num) + 4) + *(pData + num + num4)) * 256 + *(num4 + (pData + num) + 5));
                                int num32;
                                if (num31 < 65520)
                                {
                                    num32 = num31;
                                }
                                else
                                {
                                    num32 = 65520;
                                }
                                ushort num33 = (ushort)num32;
                                *ptr = (byte)(num33 >> 8);
                                ptr++;
                                *ptr = (byte)(num33 & 0xF0);
                                ptr++;
                                int num34 = *(num4 + (pData + num) + 3) + ((*(num4 + (pData + num) + 6) + *(num4 + (pData + num) + 2)) * 256 + *(num4 + (pData + num) + 7));
                                int num35;
                                if (num34 < 65520)
                                {
                                    num35 = num34;
                                }
                                else
                                {
                                    num35 = 65520;
                                }
                                ushort num36 = (ushort)num35;
                                *ptr = (byte)(num36 >> 8);
                                ptr++;
                                *ptr = (byte)(num36 & 0xF0);
                                ptr++;
                                num4 += 8u;
                            }
                            while (num4 < num2 * 2u);
                        }
                        num = num2 * 2u + num;
                        num9--;
                    }
                    while (num9 > 0u);
                }
                break;
            }
        }
        /// <summary>
        /// Carries the same arithmetic as ImageBinningOriginale: adjacent one-byte pairs clamped to
        /// 255, or adjacent big-endian sample pairs clamped to 65520, written in place.
        /// </summary>
        public unsafe void ImageBinningOld(byte* pData)
        {
            byte* ptr = pData;
            uint num = 0u;
            uint num2 = (uint)m_CropWidth;
            uint num4;
            byte* ptr2;
            if (m_bDataWidth == 0)
            {
                uint num3 = (uint)m_CropHeight;
                if (0u < num3)
                {
                    ptr2 = pData;
                    uint num5 = num3;
                    do
                    {
                        num4 = 0u;
                        if (0u < num2)
                        {
                            do
                            {
                                int num6 = *(ptr2 + num4);
                                int num7 = *(num4 + ptr2 + 1) + num6;
                                int num8;
                                if (num7 < 255)
                                {
                                    num8 = num7;
                                }
                                else
                                {
                                    num8 = 255;
                                }
                                *ptr = (byte)num8;
                                ptr++;
                                num4 += 2u;
                            }
                            while (num4 < num2);
                        }
                        ptr2 = (byte*)((int)num2 + (nint)ptr2);
                        num5--;
                    }
                    while (num5 > 0u);
                }
            }
            else
            {
                uint num3 = (uint)m_CropHeight;
                if (0u < num3)
                {
                    uint num9 = num3;
                    do
                    {
                        uint num10 = 0u;
                        uint num11 = num2 * 2u;
                        if (0u < num11)
                        {
                            do
                            {
                                int num12 = *(num10 + (pData + num) + 1) + ((*(num10 + (pData + num) + 2) + *(pData + num + num10)) * 256 + *(num10 + (pData + num) + 3));
                                int num13;
                                if (num12 < 65520)
                                {
                                    num13 = num12;
                                }
                                else
                                {
                                    num13 = 65520;
                                }
                                ushort num14 = (ushort)num13;
                                *ptr = (byte)(num14 >> 8);
                                ptr++;
                                *ptr = (byte)(num14 & 0xF0);
                                ptr++;
                                num10 += 4u;
                            }
                            while (num10 < num2 * 2u);
                        }
                        num = num2 * 2u + num;
                        num9--;
                    }
                    while (num9 > 0u);
                }
            }
        }
        /// <summary>
        /// With disposing true, CloseUnit runs; with false nothing happens.
        /// </summary>
        private void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                CloseUnit();
            }
        }

        /// <summary>
        /// Calls Dispose(true), then tells the garbage collector not to run a finalizer for this
        /// object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
