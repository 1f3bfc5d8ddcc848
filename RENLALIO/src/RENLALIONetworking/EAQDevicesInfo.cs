/*
 * Holds one snapshot of the main and guiding telescopes and cameras, the mount, the guiding device
 * and the filter wheel, and turns it into an XML text rooted at info and back. ToXml builds the
 * text by string concatenation in a fixed element order. FromXml parses it with XmlDocument and
 * fills the properties by matching child element names without regard to case. Connection flags
 * are carried by the text itself: cameras by whether an id element came back, the mount and
 * guiding device by a status of "idle", and the filter wheel by a status of "connected". Floating
 * values are written and read with en-US formatting, so both ends agree on the decimal point.
 */
using System;
using System.Globalization;
using System.Xml;

namespace RENLALIONetworking
{
    public class EAQDevicesInfo
    {
        private static NumberFormatInfo nf = new CultureInfo("en-US", false).NumberFormat;
        /// <summary>
        /// Every double goes through this provider in both ToXml and FromXml, so 3.5 travels as
        /// "3.5" and not as "3,5" on a machine whose own culture uses a comma.
        /// </summary>
        private static IFormatProvider culture = new CultureInfo("en-US", true);

        /// <summary>
        /// Telescope names and sizes are written and read whatever the camera and mount flags say.
        /// </summary>
        public string MainScopeId { get; set; }
        public int MainScopeFocalLenght { get; set; }
        public int MainScopeDiameter { get; set; }

        /// <summary>
        /// Written as the choice between the full camera block and a bare not-connected status;
        /// FromXml sets it from whether an id arrived.
        /// </summary>
        public bool MainCamera { get; set; }
        public string MainCamId { get; set; }
        /// <summary>
        /// ToXml writes the literal "idle" instead of this value, and FromXml sets CameraIdle from
        /// any status element.
        /// </summary>
        public eCamStatus MainCamStatus { get; set; }
        public double MainCamRemainingTime { get; set; }
        public int MainCamWidth { get; set; }
        public int MainCamHeight { get; set; }
        public double MainCamPixelSizeX { get; set; }
        public double MainCamPixelSizeY { get; set; }

        public double MainArcSecPerPixelX { get; set; }
        public double MainArcSecPerPixelY { get; set; }

        public string GuiderScopeId { get; set; }
        public int GuiderScopeFocalLenght { get; set; }
        public int GuiderScopeDiameter { get; set; }

        public bool GuiderCamera { get; set; }
        public string GuiderCamId { get; set; }
        public eCamStatus GuiderCamStatus { get; set; }
        /// <summary>
        /// Travels under the element name FrameRate, both out and back.
        /// </summary>
        public double GuiderCamFrameTime { get; set; }
        public double GuiderCamProcessingTime { get; set; }
        public int GuiderCamWidth { get; set; }
        public int GuiderCamHeight { get; set; }
        public double GuiderCamPixelSizeX { get; set; }
        public double GuiderCamPixelSizeY { get; set; }

        public double GuiderCamArcSecPerPixelX { get; set; }
        public double GuiderCamArcSecPerPixelY { get; set; }

        /// <summary>
        /// FromXml sets this only from a mount status element, true when its text is exactly
        /// "idle".
        /// </summary>
        public bool Mount { get; set; }
        public string MountId { get; set; }
        public double MountRightAscension { get; set; }
        public double MountDeclination { get; set; }

        public bool Guider { get; set; }
        public string GuiderId { get; set; }

        public bool FilterWheel { get; set; }
        public string FilterWheelId { get; set; }
        /// <summary>
        /// Kept as text, so whatever the filter element holds comes back unchanged.
        /// </summary>
        public string FilterWheelPosition { get; set; }

        /// <summary>
        /// Builds the text in this order: main telescope, main camera, guiding camera, guiding
        /// telescope, mount, guiding device, filter wheel. Values go in unescaped, as they stand.
        /// </summary>
        public string ToXml()
        {
            string ret = "<info>";
            ret += String.Format("<maintelescope><name>{0}</name><focallenght>{1}</focallenght><diameter>{2}</diameter></maintelescope>", MainScopeId, MainScopeFocalLenght, MainScopeDiameter);
            ret += "<maincamera>";
            // A disconnected camera gets only a status element, so its id, size and timing values
            // are not sent.
            if (MainCamera)
            {
                ret += String.Format("<id>{0}</id>", MainCamId);
                ret += "<status>idle</status>";
                ret += String.Format("<width>{0}</width>", MainCamWidth);
                ret += String.Format("<height>{0}</height>", MainCamHeight);
                ret += String.Format(culture, "<pixelsizex>{0}</pixelsizex>", MainCamPixelSizeX);
                ret += String.Format(culture, "<pixelsizey>{0}</pixelsizey>", MainCamPixelSizeY);
                ret += String.Format(culture, "<ArcSecPerPixelX>{0}</ArcSecPerPixelX>", MainArcSecPerPixelX);
                ret += String.Format(culture, "<ArcSecPerPixelY>{0}</ArcSecPerPixelY>", MainArcSecPerPixelY);
                // The remaining time is written last inside the camera block; FromXml reads the
                // children in any order.
                ret += String.Format(culture, "<RemainingTime>{0}</RemainingTime>", MainCamRemainingTime);
            }
            else
                ret += "<status>not connected</status>";
            ret += "</maincamera>";
            ret += "<guidingcamera>";
            if (GuiderCamera)
            {
                ret += String.Format("<id>{0}</id>", GuiderCamId);
                ret += "<status>idle</status>";
                ret += String.Format("<width>{0}</width>", GuiderCamWidth);
                ret += String.Format("<height>{0}</height>", GuiderCamHeight);
                ret += String.Format(culture, "<pixelsizex>{0}</pixelsizex>", GuiderCamPixelSizeX);
                ret += String.Format(culture, "<pixelsizey>{0}</pixelsizey>", GuiderCamPixelSizeY);
                ret += String.Format(culture, "<ArcSecPerPixelX>{0}</ArcSecPerPixelX>", GuiderCamArcSecPerPixelX);
                ret += String.Format(culture, "<ArcSecPerPixelY>{0}</ArcSecPerPixelY>", GuiderCamArcSecPerPixelY);
                // GuiderCamFrameTime is written under the element name FrameRate, which FromXml
                // maps back to the same property.
                ret += String.Format(culture, "<FrameRate>{0}</FrameRate>", GuiderCamFrameTime);
                ret += String.Format(culture, "<ProcessTime>{0}</ProcessTime>", GuiderCamProcessingTime);
            }
            else
                ret += "<status>not connected</status>";
            ret += "</guidingcamera>";
            ret += String.Format("<guidingtelescope><name>{0}</name><focallenght>{1}</focallenght><diameter>{2}</diameter></guidingtelescope>", GuiderScopeId, GuiderScopeFocalLenght, GuiderScopeDiameter);
            ret += "<mount>";
            // A disconnected mount gets an empty mount element, with no status at all, unlike the
            // other devices.
            if (Mount)
            {
                ret += String.Format("<id>{0}</id>", MountId);
                ret += "<status>idle</status>";
                // RA and Dec sit in a nested target element, which FromXml walks separately.
                ret += String.Format(culture, "<target><ra>{0}</ra><dec>{1}</dec></target>", MountRightAscension, MountDeclination);
            }
            ret += "</mount>";
            ret += "<guidingdevice>";
            if (Guider)
            {
                ret += String.Format("<id>{0}</id>", GuiderId);
                ret += "<status>idle</status>";
            }
            else
                ret += "<status>not connected</status>";
            ret += "</guidingdevice>";
            ret += "<filterwheel>";
            if (FilterWheel)
            {
                ret += String.Format("<id>{0}</id>", FilterWheelId);
                // The filter wheel uses "connected" where the other devices use "idle", and
                // FromXml checks for that exact word.
                ret += "<status>connected</status>";
                ret += String.Format("<filter>{0}</filter>", FilterWheelPosition);
            }
            else
                ret += "<status>not connected</status>";
            ret += "</filterwheel>";
            ret += "</info>";
            return ret;
        }

        /// <summary>
        /// Fills this instance from text made by ToXml. Properties whose elements are absent, or
        /// whose numbers fail to parse, keep their current values. Any exception, including
        /// malformed XML, is swallowed: the method returns false and keeps whatever was assigned
        /// before the failure.
        /// </summary>
        public bool FromXml(string xml)
        {
            try
            {
                int i;
                double d;
                XmlDocument doc = new XmlDocument();
                // With no resolver, the parser fetches no external DTDs or entities named in the
                // text.
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                XmlNode scope = doc.SelectSingleNode("/info/maintelescope");
                // The two telescope sections and the mount section are optional; a missing one is
                // skipped.
                if (scope != null)
                    foreach (XmlNode node in scope)
                    {
                        // Names are lowered before the switch, so "ArcSecPerPixelX" as written by
                        // ToXml matches the lower-case cases.
                        switch (node.Name.ToLower())
                        {
                            case "name":
                                this.MainScopeId = node.InnerText;
                                break;
                            case "focallenght":
                                // On a failed parse, such as "12.5" or an empty text, the property
                                // keeps its old value.
                                if (Int32.TryParse(node.InnerText, out i))
                                    this.MainScopeFocalLenght = i;
                                break;
                            case "diameter":
                                if (Int32.TryParse(node.InnerText, out i))
                                    this.MainScopeDiameter = i;
                                break;
                        }
                    }
                XmlNode camera = doc.SelectSingleNode("/info/maincamera");
                // The camera section has no null check: without a maincamera element, enumerating
                // null throws, and FromXml returns false before any later section is read.
                foreach (XmlNode node in camera)
                {
                    switch (node.Name.ToLower())
                    {
                        case "id":
                            this.MainCamId = node.InnerText;
                            break;
                        case "status":
                            // The status text is not examined, so "not connected" also yields
                            // CameraIdle.
                            this.MainCamStatus = eCamStatus.CameraIdle;
                            break;
                        case "width":
                            if (Int32.TryParse(node.InnerText, out i))
                                this.MainCamWidth = i;
                            break;
                        case "height":
                            if (Int32.TryParse(node.InnerText, out i))
                                this.MainCamHeight = i;
                            break;
                        case "pixelsizex":
                            // NumberStyles.Any also accepts thousands separators, a currency
                            // symbol and an exponent, so "1,234.5" parses as 1234.5.
                            if (Double.TryParse(node.InnerText, NumberStyles.Any, culture, out d))
                                this.MainCamPixelSizeX = d;
                            break;
                        case "pixelsizey":
                            if (Double.TryParse(node.InnerText, NumberStyles.Any, culture, out d))
                                this.MainCamPixelSizeY = d;
                            break;
                        case "arcsecperpixelx":
                            if (Double.TryParse(node.InnerText, NumberStyles.Any, culture, out d))
                                this.MainArcSecPerPixelX = d;
                            break;
                        case "arcsecperpixely":
                            if (Double.TryParse(node.InnerText, NumberStyles.Any, culture, out d))
                                this.MainArcSecPerPixelY = d;
                            break;
                        case "remainingtime":
                            if (Double.TryParse(node.InnerText, NumberStyles.Any, culture, out d))
                                this.MainCamRemainingTime = d;
                            break;
                    }
                }
                // Connection is inferred from the id alone: an id left over from an earlier call
                // keeps this true even when the new text carries none.
                this.MainCamera = !string.IsNullOrEmpty(MainCamId);
                XmlNode gscope = doc.SelectSingleNode("/info/guidingtelescope");
                if (gscope != null)
                    foreach (XmlNode node in gscope)
                    {
                        switch (node.Name.ToLower())
                        {
                            case "name":
                                this.GuiderScopeId = node.InnerText;
                                break;
                            case "focallenght":
                                if (Int32.TryParse(node.InnerText, out i))
                                    this.GuiderScopeFocalLenght = i;
                                break;
                            case "diameter":
                                if (Int32.TryParse(node.InnerText, out i))
                                    this.GuiderScopeDiameter = i;
                                break;
                        }
                    }
                XmlNode gcamera = doc.SelectSingleNode("/info/guidingcamera");
                // Like the main camera, a missing guidingcamera element throws here, and FromXml
                // returns false.
                foreach (XmlNode node in gcamera)
                {
                    switch (node.Name.ToLower())
                    {
                        case "id":
                            this.GuiderCamId = node.InnerText;
                            break;
                        case "status":
                            this.GuiderCamStatus = eCamStatus.CameraIdle;
                            break;
                        case "width":
                            if (Int32.TryParse(node.InnerText, out i))
                                this.GuiderCamWidth = i;
                            break;
                        case "height":
                            if (Int32.TryParse(node.InnerText, out i))
                                this.GuiderCamHeight = i;
                            break;
                        case "pixelsizex":
                            if (Double.TryParse(node.InnerText, NumberStyles.Any, culture, out d))
                                this.GuiderCamPixelSizeX = d;
                            break;
                        case "pixelsizey":
                            if (Double.TryParse(node.InnerText, NumberStyles.Any, culture, out d))
                                this.GuiderCamPixelSizeY = d;
                            break;
                        case "arcsecperpixelx":
                            if (Double.TryParse(node.InnerText, NumberStyles.Any, culture, out d))
                                this.GuiderCamArcSecPerPixelX = d;
                            break;
                        case "arcsecperpixely":
                            if (Double.TryParse(node.InnerText, NumberStyles.Any, culture, out d))
                                this.GuiderCamArcSecPerPixelY = d;
                            break;
                        case "framerate":
                            if (Double.TryParse(node.InnerText, NumberStyles.Any, culture, out d))
                                this.GuiderCamFrameTime = d;
                            break;
                        case "processtime":
                            if (Double.TryParse(node.InnerText, NumberStyles.Any, culture, out d))
                                this.GuiderCamProcessingTime = d;
                            break;
                    }
                }
                // Set the same way as MainCamera, from whether an id is present.
                this.GuiderCamera = !string.IsNullOrEmpty(GuiderCamId);

                XmlNode mount = doc.SelectSingleNode("/info/mount");
                if (mount != null)
                    foreach (XmlNode node in mount)
                    {
                        switch (node.Name.ToLower())
                        {
                            case "id":
                                this.MountId = node.InnerText;
                                break;
                            case "status":
                                // Only a status of exactly "idle" gives true; ToXml writes no
                                // status for a disconnected mount, so then the flag keeps its
                                // earlier value.
                                this.Mount = node.InnerText == "idle";
                                break;
                            case "target":
                                foreach (XmlNode child in node.ChildNodes)
                                {
                                    // Child names are compared with their case intact, unlike the
                                    // outer switch, so only lower-case "ra" and "dec" are read.
                                    if (child.Name == "ra")
                                    {
                                        if (Double.TryParse(child.InnerText, NumberStyles.Any, culture, out d))
                                            this.MountRightAscension = d;
                                    }
                                    else if (child.Name == "dec")
                                    {
                                        if (Double.TryParse(child.InnerText, NumberStyles.Any, culture, out d))
                                            this.MountDeclination = d;
                                    }
                                }
                                    
                                break;
                        }
                    }

                XmlNode guider = doc.SelectSingleNode("/info/guidingdevice");

                // Also required: without the element the loop throws, and the filter wheel section
                // is not reached.
                foreach (XmlNode node in guider)
                {
                    switch (node.Name.ToLower())
                    {
                        case "id":
                            this.GuiderId = node.InnerText;
                            break;
                        case "status":
                            this.Guider = node.InnerText == "idle";
                            break;
                    }
                }

                XmlNode wheel = doc.SelectSingleNode("/info/filterwheel");
                foreach (XmlNode node in wheel)
                {
                    switch (node.Name.ToLower())
                    {
                        case "id":
                            this.FilterWheelId = node.InnerText;
                            break;
                        case "status":
                            // Matches ToXml, which writes "connected" for a wheel that is present.
                            this.FilterWheel = node.InnerText == "connected";
                            break;
                        case "filter":
                            this.FilterWheelPosition = node.InnerText;
                            break;
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
