namespace CommUSB
{
    /// <summary>
    /// Opening and closing the USB unit: InitCamera opens the selected one, Dispose closes it.
    /// </summary>
    public sealed partial class PLX
    {
        /// <summary>
        /// Builds a unit as DetecteCamera does and opens unit camera with dj(…, open); 0 when it
        /// can't be opened, 1 with m_usb holding it.
        /// </summary>
        public unsafe int InitUSB(int open, int camera)
        {
            CloseUnit();
            Cdtusb* memory = (Cdtusb*)Module1.@new(2099240u);
            if (memory == null) return 0;
            Cdtusb* usb = Module1.dl(memory);
            Module1.dk(usb, (byte)camera);
            if (1 != Module1.dj(usb, open))
            {
                Module1.delete((void*)usb);
                return 0;
            }
            m_usb = usb;
            return 1;
        }

        /// <summary>Closes the unit and frees it.</summary>
        private unsafe void CloseUnit()
        {
            if (m_usb == null) return;
            Module1.dj(m_usb, 0);
            Module1.delete((void*)m_usb);
            m_usb = null;
        }
    }
}
