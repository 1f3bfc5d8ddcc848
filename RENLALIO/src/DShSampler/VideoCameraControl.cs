/*
 * Keeps one record for each DirectShow camera-control property (exposure, focus, iris, pan, roll,
 * tilt, zoom) and drives them through a capture device's IAMCameraControl interface. The
 * constructor builds the records with zeroed ranges. Initialize must then receive the device
 * filter: it reads each range, default and current value into the records and writes the default
 * back. Set and Reset do nothing to the device until Initialize has found the interface.
 */
namespace DShSampler {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using DShowNET;

    //***************************************************************
    // Class Module-Level : VideoCameraControl
    //
    // Description          : Object for Video Cameral Control
    //
    //*******************************************************
    internal class VideoCameraControl : IDisposable {

        /// <summary>
        /// Ordered list of the seven records; Initialize writes into each entry's fields through
        /// out arguments, so entries are changed in place, not replaced.
        /// </summary>
        private List<VideoCameraControlProperties> aVideoCamControl;

        // DShow Interface for CameraControl
        protected IAMCameraControl pCameraControl = null;

        //***************************************************************
        // Function Module-Level : VideoCameraControl
        //
        // Description          : Constructor
        //
        //***************************************************************
        public VideoCameraControl() {

            // Initialize the list for all possible CameraControl property
            aVideoCamControl = new List<VideoCameraControlProperties>();

            // Ranges stay zero until Initialize reads them from the device; the string is the
            // label kept with the property.
            aVideoCamControl.Add(new VideoCameraControlProperties(CameraControlProperty.Exposure, "Exposure", 0, 0, 0, 0));
            aVideoCamControl.Add(new VideoCameraControlProperties(CameraControlProperty.Focus, "Focus", 0, 0, 0, 0));
            aVideoCamControl.Add(new VideoCameraControlProperties(CameraControlProperty.Iris, "Iris", 0, 0, 0, 0));
            aVideoCamControl.Add(new VideoCameraControlProperties(CameraControlProperty.Pan, "Pan", 0, 0, 0, 0));
            aVideoCamControl.Add(new VideoCameraControlProperties(CameraControlProperty.Roll, "Roll", 0, 0, 0, 0));
            aVideoCamControl.Add(new VideoCameraControlProperties(CameraControlProperty.Tilt, "Tilt", 0, 0, 0, 0));
            aVideoCamControl.Add(new VideoCameraControlProperties(CameraControlProperty.Zoom, "Zoom", 0, 0, 0, 0));
        }

        //***************************************************************
        // Function Module-Level : ~VideoCameraControl
        //
        // Description          : Destructor
        //
        //***************************************************************
        ~VideoCameraControl () {

            // Dispose checks for a null list, so running it again here after an explicit Dispose
            // does nothing more.
            this.Dispose();
        }

        //***************************************************************
        // Function Module-Level : Dispose
        //
        // Description          : Delete ressources
        //
        //***************************************************************
        public void Dispose () {

            // Afterwards the list is null, so VideoCamControl returns null and the object should
            // not be initialized or reset again.
            if (aVideoCamControl == null) return;
            aVideoCamControl.Clear();
            aVideoCamControl = null;
        }

        //***************************************************************
        // Property Module-Level : VideoCamControl
        //
        // Description          : Return the complete list of the device camera control attributes plus the current settings
        //***************************************************************
        public List<VideoCameraControlProperties> VideoCamControl {

            get {
                // Hands out the live list rather than a copy, so a reference taken before
                // Initialize sees the values it fills in.
                return aVideoCamControl;
            }
        }

        //*****************************************************************************
        // Function      : Set
        // Description   : Set a specific setting
        //          Input       Value
        // prop         PropertyID
        // value        PropertyID new value
        //*****************************************************************************
        public void Set (CameraControlProperty prop, Int32 value) {

            // Before Initialize, or when the device lacks the interface, the write is skipped
            // without notice.
            if (pCameraControl != null) {
                try {
                    // Writes with the Manual flag; the status code and any exception are dropped,
                    // so the caller cannot tell whether the device took the value.
                    Int32 hr = pCameraControl.Set(prop, value, CameraControlFlags.Manual);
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

            // The as-cast gives null when the filter does not expose IAMCameraControl, which
            // leaves Set and Reset inert.
            pCameraControl = device as IAMCameraControl;

            if (pCameraControl == null) return;

            for (int i = 0; i < aVideoCamControl.Count; i++) {
                // Fills Min, Max, SteppingDelta, Default and Flags from the device; this status
                // code is replaced on the next line unchecked.
                Int32 hr = pCameraControl.GetRange(aVideoCamControl[i].idprop, out aVideoCamControl[i].Min, out aVideoCamControl[i].Max, out aVideoCamControl[i].SteppingDelta, out aVideoCamControl[i].Default, out aVideoCamControl[i].Flags);
                // Reads the current setting into Value and overwrites Flags with the flags of that
                // reading; only this call's zero result (S_OK) decides Available.
                hr = pCameraControl.Get (aVideoCamControl[i].idprop, out aVideoCamControl[i].Value, out aVideoCamControl[i].Flags);
                aVideoCamControl[i].Available = hr == 0;

                // Applies the device default through Set, so every available property ends in
                // manual mode at its default while Value still holds the earlier reading.
                if (aVideoCamControl[i].Available) Set(aVideoCamControl[i].idprop, aVideoCamControl[i].Default);
            }
        }

        //*****************************************************************************
        // Function      : Reset
        // Description   : Restore all setting to default value
        //*****************************************************************************
        public void Reset () {

            if (pCameraControl == null) return;

            for (int i = 0; i < aVideoCamControl.Count; i++) {
                // Skips properties without a range (Min equal to Max, e.g. both 0) and those
                // Initialize marked unavailable.
                if (aVideoCamControl[i].Min == aVideoCamControl[i].Max || !aVideoCamControl[i].Available) continue;
                // Calls the interface directly rather than Set, so no try/catch guards it and a
                // failing write throws out of Reset, ending the loop.
                pCameraControl.Set(aVideoCamControl[i].idprop, aVideoCamControl[i].Default, CameraControlFlags.Manual);
            }
        }
    }
}
