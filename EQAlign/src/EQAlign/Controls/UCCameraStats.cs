/*
 * A status panel that fills labels with the state of the main camera and telescope, the filter
 * wheel, the guider scope and device, and the guider camera. All values come from the devicesInfo
 * snapshot. SetUILanguage swaps the captions and the status words for localized text. UpdateStats
 * then repaints every value label from devicesInfo, using CameraState to turn a camera status into
 * one of those words. Because UpdateStats reads devicesInfo directly, it must be assigned before
 * the first update.
 */
using RENLALIONetworking;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EQAlign.Controls
{
    public partial class UCCameraStats : UserControl
    {
        public UCCameraStats()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The snapshot UpdateStats reads on each call; assigning it does not repaint anything
        /// until UpdateStats runs.
        /// </summary>
        public EAQDevicesInfo devicesInfo { get; set; }

        /// <summary>
        /// English defaults for the status words, used until SetUILanguage replaces them.
        /// CameraState reads them at call time, so a language change shows on the next UpdateStats.
        /// </summary>
        string strDownloading="Downloading";
        string strExposing= "Exposing";
        string strReading= "Reading";
        string strError= "Error";
        string strNotConnected= "Not connected";
        string strConected= "Conected";

        /// <summary>
        /// Replaces each caption with its translation plus a colon. Both telescope captions share
        /// one key, as do both status captions and both resolution captions. It does not touch
        /// value labels, so the current values stay until the next UpdateStats.
        /// </summary>
        public void SetUILanguage(MessageServer messages)
        {
            labelMainCamName.Text = messages.getString("_viewMainCam") + ":";
            labelMainTelescope.Text = messages.getString("_ftw_telescope_scope") + ":";
            labelMainCamStatus.Text = messages.getString("camstatus") + ":";
            labelResolucion.Text = messages.getString("camresolution") + ":";
            labelFilterWheelPos.Text = messages.getString("filterwheel") + ":";
            labelMainCamExp.Text = messages.getString("remainexp") + ":";

            labelGuiderCamName.Text = messages.getString("_viewGuiderCam") + ":";
            labelGuiderTelescope.Text  = messages.getString("_ftw_telescope_scope") + ":";
            labelGuiderDevice.Text = messages.getString("guiderdev") + ":";
            labelGuiderSatus.Text = messages.getString("camstatus") + ":";
            labelGuiderResolucion.Text = messages.getString("camresolution") + ":";
            labelGuiderPFS.Text = messages.getString("samplingrate") + ":";
            labelGuiderTExp.Text = messages.getString("samplingtime") + ":";
            labelGuiderTProc.Text = messages.getString("processingtime") + ":";

            strDownloading = messages.getString("statdownloading");
            strExposing = messages.getString("statexposing");
            strReading = messages.getString("statreading");
            strError = messages.getString("staterror");
            strNotConnected = messages.getString("statnotconnected");
            strConected = messages.getString("statconnected");
           
        }
        /// <summary>
        /// Repaints all value labels. Both telescope lines, the filter wheel, the guider resolution
        /// and the guider device are written whatever the camera state. The f-ratio is focal length
        /// divided by diameter: 1000 and 200 give "F:5.00".
        /// </summary>
        public void UpdateStats()
        {
            // Cam Main
            if (devicesInfo.MainCamera)
            {
                labelMainCamName.ForeColor =  Color.FromKnownColor(KnownColor.DeepSkyBlue);
                lMainCamName.ForeColor = Color.FromKnownColor(KnownColor.DeepSkyBlue);
                lMainCamStatus.ForeColor = Color.FromKnownColor(KnownColor.DeepSkyBlue);

                lMainCamName.Text = devicesInfo.MainCamId;
                lMainCamStatus.Text = CameraState(devicesInfo.MainCamStatus);

                // The cast truncates, so 12.7 shows as "12 s". Zero or a negative value shows "-".
                lMainCamExp.Text = devicesInfo.MainCamRemainingTime > 0 ? $"{(int)devicesInfo.MainCamRemainingTime} s" : "-";
                // A single value is shown when the X and Y scales match: 1.23 and 1.23 give 1.23
                // "/px. If they differ, both are shown in parentheses, such as (1.23 "/px, 1.50
                // "/px).
                if (devicesInfo.MainArcSecPerPixelX != devicesInfo.MainArcSecPerPixelY)
                    lResolucion.Text = String.Format("({0:0.00} \"/px, {1:0.00} \"/px)",
                        devicesInfo.MainArcSecPerPixelX, devicesInfo.MainArcSecPerPixelY);
                else
                    lResolucion.Text = String.Format("{0:0.00} \"/px", devicesInfo.MainArcSecPerPixelX);
            }
            else
            {
                // Restores the disconnected look from the designer: a Snow caption with IndianRed
                // values.
                labelMainCamName.ForeColor = Color.FromKnownColor(KnownColor.Snow);
                lMainCamName.ForeColor = Color.FromKnownColor(KnownColor.IndianRed);
                lMainCamStatus.ForeColor = Color.FromKnownColor(KnownColor.IndianRed);

                lMainCamName.Text = strNotConnected;
                lMainCamStatus.Text = strNotConnected;
                lMainCamExp.Text = "-";
                lResolucion.Text = "-";
            }
            // Telescopio Main
            lMainTelescope.Text = String.Format("{0} F:{1:0.00}",
                devicesInfo.MainScopeId,
                (float)devicesInfo.MainScopeFocalLenght / (float)devicesInfo.MainScopeDiameter);

            // FilterWheel
            if (devicesInfo.FilterWheel)
                lFilterWheelPos.Text = devicesInfo.FilterWheelPosition;
            else
                lFilterWheelPos.Text = "-";

            // Telescopio Guider
            lGuiderTelescope.Text = String.Format("{0} F:{1:0.00}",
                devicesInfo.GuiderScopeId,
                (float)devicesInfo.GuiderScopeFocalLenght / (float)devicesInfo.GuiderScopeDiameter);

            // Unlike the main camera's resolution, this is computed even when the guider camera is
            // not connected.
            if (devicesInfo.GuiderCamArcSecPerPixelX != devicesInfo.GuiderCamArcSecPerPixelY)
                lGuiderResolucion.Text = String.Format("({0:0.00} \"/px, {1:0.00} \"/px)",
                    devicesInfo.GuiderCamArcSecPerPixelX, devicesInfo.GuiderCamArcSecPerPixelY);
            else
                lGuiderResolucion.Text = String.Format("{0:0.00} \"/px", devicesInfo.GuiderCamArcSecPerPixelX);

            // Written on every call, whether or not the guider camera is connected.
            lGuiderDevice.Text = devicesInfo.GuiderId;

            // CAm Guider
            if (devicesInfo.GuiderCamera)
            {
                labelGuiderCamName.ForeColor = Color.FromKnownColor(KnownColor.DeepSkyBlue);
                lGuiderCamName.ForeColor = Color.FromKnownColor(KnownColor.DeepSkyBlue);
                lGuiderStatus.ForeColor = Color.FromKnownColor(KnownColor.DeepSkyBlue);

                lGuiderCamName.Text = devicesInfo.GuiderCamId;
                lGuiderStatus.Text = CameraState(devicesInfo.GuiderCamStatus);

                // Both times are truncated to whole milliseconds for display.
                lGuiderTExp.Text = $"{(int)devicesInfo.GuiderCamFrameTime} ms";
                lGuiderTProc.Text = $"{(int)devicesInfo.GuiderCamProcessingTime} ms";

                // The rate is the inverse of the frame time: a frame time of 250 ms gives 4.0 fps.
                double FPS = 1000d / devicesInfo.GuiderCamFrameTime;
                lGuiderFPS.Text = $"{FPS:0.0} fps";
             }
            else
            {
                labelGuiderCamName.ForeColor = Color.FromKnownColor(KnownColor.Snow);
                lGuiderCamName.ForeColor = Color.FromKnownColor(KnownColor.IndianRed);
                lGuiderStatus.ForeColor = Color.FromKnownColor(KnownColor.IndianRed);

                lGuiderCamName.Text = strNotConnected;
                lGuiderStatus.Text = strNotConnected;
                lGuiderFPS.Text = "-";
                lGuiderTExp.Text = "-";
                lGuiderTProc.Text = "-";
            }

        }

        /// <summary>
        /// Maps a camera status to its localized word. Waiting shows the same word as exposing, and
        /// idle shows the connected word. Any status not listed returns an empty string.
        /// </summary>
        private string CameraState(eCamStatus state)
        {
            var str = "";
            switch (state)
            {
                case eCamStatus.CameraDownload:
                    str =  strDownloading; break;
                case eCamStatus.CameraExposing:
                    str = strExposing; break;
                case eCamStatus.CameraReading:
                    str = strReading; break;
                case eCamStatus.CameraWaiting:
                    str = strExposing; break;
                case eCamStatus.CameraError:
                    str = strError; break;
                case eCamStatus.NotConnected:
                    str = strNotConnected; break;
                case eCamStatus.CameraIdle:
                    str = strConected; break;
            }
            return str;
        }
    }
}
