/*
 * Mirrors one fixed-size binary star record as plain integer fields: position, magnitudes and
 * their sigmas, observation counts, epochs, proper motion with sigmas, twomass and sc values,
 * flags and a running number. No scaling or unit conversion is done here, so every consumer reads
 * the raw stored integers.
 */
using System;
using System.Runtime.InteropServices;

namespace RENLALIO.Astronomy.Astrometry.Catalog
{
    /// <summary>
    /// The declared order is kept, and each MarshalAs fixes the field's width, so the record is 84
    /// bytes: ints 4, Int16s 2, SBytes 1. Every field already falls on a boundary of its own size
    /// (running_number, for example, starts at 80), so no padding is added. Reordering, removing or
    /// retyping any field shifts every later offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct UCAC3_STAR
    {
        /// <summary>
        /// ra starts at offset 0 and spd at offset 4.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int ra;
        [MarshalAs(UnmanagedType.I4)]
        public int spd;
        [MarshalAs(UnmanagedType.I2)]
        public Int16 mag;
        [MarshalAs(UnmanagedType.I2)]
        public Int16 mag2;
        [MarshalAs(UnmanagedType.I2)]
        public Int16 mag_sigma;
        [MarshalAs(UnmanagedType.I1)]
        public SByte obj_type;
        [MarshalAs(UnmanagedType.I1)]
        public SByte double_star_flag;
        [MarshalAs(UnmanagedType.I2)]
        public Int16 ra_sigma;
        [MarshalAs(UnmanagedType.I2)]
        public Int16 dec_sigma;
        [MarshalAs(UnmanagedType.I1)]
        public SByte n_ucac_total;
        [MarshalAs(UnmanagedType.I1)]
        public SByte n_ucac_used;
        [MarshalAs(UnmanagedType.I1)]
        public SByte n_cats_used;
        [MarshalAs(UnmanagedType.I1)]
        public SByte n_cats_total;
        [MarshalAs(UnmanagedType.I2)]
        public Int16 epoch_ra;
        [MarshalAs(UnmanagedType.I2)]
        public Int16 epoch_dec;
        [MarshalAs(UnmanagedType.I4)]
        public int pm_ra;
        [MarshalAs(UnmanagedType.I4)]
        public int pm_dec;
        [MarshalAs(UnmanagedType.I2)]
        public Int16 pm_ra_sigma;
        [MarshalAs(UnmanagedType.I2)]
        public Int16 pm_dec_sigma;
        [MarshalAs(UnmanagedType.I4)]
        public int twomass_id;
        [MarshalAs(UnmanagedType.I2)]
        public Int16 mag_j;
        [MarshalAs(UnmanagedType.I2)]
        public Int16 mag_h;
        [MarshalAs(UnmanagedType.I2)]
        public Int16 mag_k;
        /// <summary>
        /// dummy11 to dummy23 fill offsets 50 to 55, so that sc_bmag lands at 56.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public SByte dummy11;
        [MarshalAs(UnmanagedType.I1)]
        public SByte dummy12;
        [MarshalAs(UnmanagedType.I1)]
        public SByte dummy13;
        [MarshalAs(UnmanagedType.I1)]
        public SByte dummy21;
        [MarshalAs(UnmanagedType.I1)]
        public SByte dummy22;
        [MarshalAs(UnmanagedType.I1)]
        public SByte dummy23;
        [MarshalAs(UnmanagedType.I2)]
        public Int16 sc_bmag;
        [MarshalAs(UnmanagedType.I2)]
        public Int16 sc_rmag;
        [MarshalAs(UnmanagedType.I2)]
        public Int16 sc_imag;
        [MarshalAs(UnmanagedType.I1)]
        public SByte sc_class;
        [MarshalAs(UnmanagedType.I1)]
        public SByte sc_bmag_quality;
        [MarshalAs(UnmanagedType.I1)]
        public SByte sc_rmag_quality;
        [MarshalAs(UnmanagedType.I1)]
        public SByte sc_imag_quality;
        /// <summary>
        /// dummy31 to dummy310 are ten single bytes at offsets 66 to 75; dropping one would move
        /// yale_g1 and every field after it.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public SByte dummy31;
        [MarshalAs(UnmanagedType.I1)]
        public SByte dummy32;
        [MarshalAs(UnmanagedType.I1)]
        public SByte dummy33;
        [MarshalAs(UnmanagedType.I1)]
        public SByte dummy34;
        [MarshalAs(UnmanagedType.I1)]
        public SByte dummy35;
        [MarshalAs(UnmanagedType.I1)]
        public SByte dummy36;
        [MarshalAs(UnmanagedType.I1)]
        public SByte dummy37;
        [MarshalAs(UnmanagedType.I1)]
        public SByte dummy38;
        [MarshalAs(UnmanagedType.I1)]
        public SByte dummy39;
        [MarshalAs(UnmanagedType.I1)]
        public SByte dummy310;
        [MarshalAs(UnmanagedType.I1)]
        public SByte yale_g1;
        [MarshalAs(UnmanagedType.I1)]
        public SByte yale_c1;
        [MarshalAs(UnmanagedType.I1)]
        public SByte leda_flag;
        [MarshalAs(UnmanagedType.I1)]
        public SByte twomass_ext_flag;
        /// <summary>
        /// The last field, at offsets 80 to 83, ends the 84-byte record.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int running_number;

    }

}
