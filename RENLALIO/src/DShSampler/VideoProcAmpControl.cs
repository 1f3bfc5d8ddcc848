/*
 * Keeps one record for each DirectShow video-adjustment property, from backlight compensation to
 * white balance, and drives them through a capture device's IAMVideoProcAmp interface. The
 * constructor creates ten records with zeroed ranges. Initialize, given the device filter, reads
 * each property's range, default and current value into its record and then applies the default.
 * Set and Reset reach the device only after Initialize has found the interface; the list exposed
 * by VideoprocAmp is the same object these methods update.
 */
namespace DShSampler {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using DShowNET;

    //***************************************************************
    // Class Module-Level : VideoProcAmpControl
    //
    // Description          : Object for Video Adjustment Control
    //
    //*******************************************************
    internal class VideoProcAmpControl : IDisposable {

        /// <summary>
        /// Ten records in fixed order; Initialize fills their fields through out arguments, so each
        /// entry is updated in place.
        /// </summary>
        private List<VideoProcAmpProperties> aVideoprocAmp;

        // DShow Interface for AmpControl
        protected IAMVideoProcAmp pVideoprocAmp = null;

        //*****************************************************************************
        // Function      : VideoProcAmpControl (Constructor)
        //*****************************************************************************
        public VideoProcAmpControl () {

            // Initialize the list for all possible VideoProcAmp property
            aVideoprocAmp = new List<VideoProcAmpProperties>();

            // Every range starts at zero and is only replaced when Initialize queries the device;
            // the second argument is the text label for the property.
            aVideoprocAmp.Add(new VideoProcAmpProperties(VideoProcAmpProperty.BackLight_Compensation,"Backlight Compensation",0,0,0,0));
            aVideoprocAmp.Add(new VideoProcAmpProperties(VideoProcAmpProperty.Brightness,"Brightness",0,0,0,0));
            aVideoprocAmp.Add(new VideoProcAmpProperties(VideoProcAmpProperty.ColorEnable,"ColorEnable",0,0,0,0));
            aVideoprocAmp.Add(new VideoProcAmpProperties(VideoProcAmpProperty.Contrast,"Contrast",0,0,0,0));
            aVideoprocAmp.Add(new VideoProcAmpProperties(VideoProcAmpProperty.Gain,"Gain",0,0,0,0));
            aVideoprocAmp.Add(new VideoProcAmpProperties(VideoProcAmpProperty.Gamma,"Gamma",0,0,0,0));
            aVideoprocAmp.Add(new VideoProcAmpProperties(VideoProcAmpProperty.Hue,"Hue",0,0,0,0));
            aVideoprocAmp.Add(new VideoProcAmpProperties(VideoProcAmpProperty.Saturation,"Saturation",0,0,0,0));
            aVideoprocAmp.Add(new VideoProcAmpProperties(VideoProcAmpProperty.Sharpness,"Sharpness",0,0,0,0));
            aVideoprocAmp.Add(new VideoProcAmpProperties(VideoProcAmpProperty.WhiteBalance,"White Balance",0,0,0,0));
        }

        //*****************************************************************************
        // Function      : VideoProcAmpControl (Destructor)
        //*****************************************************************************
        ~VideoProcAmpControl() {

            // A second Dispose call finds the list already null and returns at once.
            this.Dispose();
        }

        //*****************************************************************************
        // Function      : Dispose
        //*****************************************************************************
        public void Dispose() {

            // Once cleared and nulled, VideoprocAmp returns null, and the object should not be
            // initialized or reset again.
            if (aVideoprocAmp == null) return;
            aVideoprocAmp.Clear();
            aVideoprocAmp=null;
        }

        //***************************************************************
        // Property Module-Level : VideoprocAmp
        //
        // Description          : Return the complete list of the device video proc amp attributes plus the current settings
        //***************************************************************
        public List<VideoProcAmpProperties> VideoprocAmp {

            get {
                // Returns the live list, not a copy, so callers see the device values Initialize
                // writes into it.
                return aVideoprocAmp;
            }
        }

        //*****************************************************************************
        // Function      : Set
        // Description   : Set a specific setting
        //          Input       Value
        // prop         PropertyID
        // value        PropertyID new value
        //*****************************************************************************
        public void Set(VideoProcAmpProperty prop, int value) {

            // With no interface yet, because Initialize has not run or the device lacks it, the
            // call does nothing.
            if (pVideoprocAmp != null) {
                try {
                    // The Manual flag is passed, and the returned status is discarded and
                    // exceptions are swallowed, so a rejected value goes unreported.
                    pVideoprocAmp.Set(prop, value, VideoProcAmpFlags.Manual);
                } catch {
                }
            }
        }

        //*****************************************************************************
        // Function      : Initialize
        // Description   : Init all setting for the first time
        //          Input       Type         Description
        // device       IBaseFilter  Device
        //*****************************************************************************
        public void Initialize (IBaseFilter device) {

            // An as-cast, so a filter without IAMVideoProcAmp yields null instead of throwing.
            pVideoprocAmp = device as IAMVideoProcAmp;

            if (pVideoprocAmp == null) return;

            for (int i = 0; i < aVideoprocAmp.Count; i++) {
                // Reads Min, Max, SteppingDelta, Default and Flags; hr from this call is
                // overwritten below before anyone looks at it.
                int hr = pVideoprocAmp.GetRange(aVideoprocAmp[i].idprop, out aVideoprocAmp[i].Min, out aVideoprocAmp[i].Max,out aVideoprocAmp[i].SteppingDelta, out aVideoprocAmp[i].Default, out aVideoprocAmp[i].Flags);
                // Value gets the current device setting and Flags is replaced with that reading's
                // flags; Available follows only this call's result being zero (S_OK).
                hr = pVideoprocAmp.Get(aVideoprocAmp[i].idprop, out aVideoprocAmp[i].Value, out aVideoprocAmp[i].Flags);
                aVideoprocAmp[i].Available = hr == 0;

                // Writes the default back, so after Initialize each available property runs
                // manually at its default, while Value keeps the setting read just before.
                if (aVideoprocAmp[i].Available) Set(aVideoprocAmp[i].idprop, aVideoprocAmp[i].Default);
            }
        }

        //*****************************************************************************
        // Function      : Reset
        // Description   : Restore all setting to default value
        //*****************************************************************************
        public void Reset () {

            if (pVideoprocAmp == null) return;

            for (int i = 0; i < aVideoprocAmp.Count; i++) {
                // A property whose Min equals Max offers no range to adjust (as with the zeroed
                // start values), so it is skipped like one marked unavailable.
                if (aVideoprocAmp[i].Min == aVideoprocAmp[i].Max || !aVideoprocAmp[i].Available) continue;
                // Bypasses Set and its try/catch, so an exception from the device leaves Reset and
                // the remaining properties are not restored.
                pVideoprocAmp.Set(aVideoprocAmp[i].idprop, aVideoprocAmp[i].Default, VideoProcAmpFlags.Manual);
            }
        }
    }
}
