/*
 * Fills a camera list and a guider list once, at construction, so devices attached later appear
 * only in a new manager. Cameras go in as two fixed ids followed by each DirectShow video input by
 * name, with the device kept under that name for CreateCamera. Guiders are keyed by name with a
 * description, and the iNova entry is added only when its detection call returns a non-empty
 * string. CreateCamera turns an id back into a camera and connects it.
 */
using System.Collections;
using System.Collections.Generic;
using RENLALIO.Camera.Drivers;
using RENLALIO.Camera.Interfaces;

namespace RENLALIO.Devices
{
    /// <summary>
    /// The cameras and guiders the program can choose from, and the cameras made from them.
    /// </summary>
    public class DevicesManager
    {
        public const string FromDiskId = "From disk";
        public const string SimCamId = "SimCam";
        public const string MountGuider = "Mount";
        public const string ST4ParallelGuider = "ST-4 parallel port";
        public const string INovaST4Guider = "iNova ST-4 port";

        private List<CameraConnectionInfo> cameraList = new List<CameraConnectionInfo>();
        private SortedList guiderList = new SortedList();
        private SortedList dxDevices = new SortedList();

        public DevicesManager()
        {
            cameraList.Add(new CameraConnectionInfo(FromDiskId));
            cameraList.Add(new CameraConnectionInfo(SimCamId));
            // The DirectShow cameras, by their names.
            foreach (DShowNET.Device.DsDevice device in DShowNET.Device.DsDevice.VideoInputDevices)
            {
                cameraList.Add(new CameraConnectionInfo(device.Name));
                // The indexer replaces an earlier device of the same name, while cameraList still
                // gets an entry for each.
                dxDevices[device.Name] = device;
            }
            guiderList.Add(SimCamId, "The simulator camera guides its own field");
            guiderList.Add(MountGuider, "Pulse guiding of the connected mount");
            guiderList.Add(ST4ParallelGuider, "ST-4 port on the parallel port");
            using (CommUSB.PLX inova = new CommUSB.PLX())
                if (inova.DetecteCamera(0) != "") guiderList.Add(INovaST4Guider, "ST-4 port of the iNova camera");
        }

        public List<CameraConnectionInfo> CameraList { get { return cameraList; } }
        /// <summary>Guiding devices by name, with what each is.</summary>
        public SortedList GuiderList { get { return guiderList; } }

        /// <summary>A camera of the list, connected; null for an id the list hasn't.</summary>
        public CameraInterface CreateCamera(string id)
        {
            CameraInterface camera = null;
            // The fixed ids are tested first, so a DirectShow device with one of those names
            // yields the built-in camera.
            if (id == FromDiskId) camera = new FromDisk();
            else if (id == SimCamId) camera = new SimCam();
            else if (dxDevices.Contains(id)) camera = new DXCam((DShowNET.Device.DsDevice)dxDevices[id]);
            if (camera != null) camera.Connect();
            return camera;
        }
    }
}
