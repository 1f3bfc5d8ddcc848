/*
 * Declares data holders for the projection code. RootMW, JSMWRegions and JSMWGeom are
 * Newtonsoft.Json binding classes: the root's "features" array becomes Items, each feature has a
 * type, id and geometry, and each geometry has a type and four-level nested coordinate arrays.
 * PStar holds one sky object's identity, J2000 and of-date coordinates, horizontal position,
 * magnitude and phase. It is filled field by field, built from a TCometData record, or copied with
 * Clone. Constellation pairs an id and name with a position.
 */
using System;
using System.Collections.Generic;
using RENLALIO.Astronomy;
using System.Drawing.Imaging;
using RENLALIO.Astronomy.Ephemerids;

namespace RENLALIO.Projection
{
    public class RootMW
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "type")]
        public string type { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "features")]
        public IEnumerable<JSMWRegions> Items { get; set; }
    }
    
    public class JSMWRegions
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "type")]
        public string type { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "id")]
        public string id { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "geometry")]
        public JSMWGeom geometry { get; set; }
    }

    public class JSMWGeom
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "type")]
        public string type { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "coordinates")]
        public double[][][][] coordinates { get; set; }
    }

    public class PStar
    {
        /// <summary>
        /// Sets every string to empty and every number to zero, so a new PStar has no null text. bv
        /// and Phase get their zero from the field initializers.
        /// </summary>
        public PStar()
        {
            ipla = -1;
            Id = Name = Designation = Constellation = Catalog =  Type = Dimensions = "";
            RA = DC = DateRA = DateDC = Distance = Magnitud = Azimut = Altitude = HourAngle = 0;
            visible = false;
        }

        /// <summary>
        /// Copies each field by value. Every field is a number, a bool or an immutable string, so
        /// the clone shares nothing that later edits to the original could change. A new field must
        /// be added here, or clones will carry its default.
        /// </summary>
        public PStar Clone()
        {
            PStar newItem = new PStar();
            newItem.Id = this.Id;
            newItem.ipla = this.ipla;
            newItem.Name = this.Name;
            newItem.Designation = this.Designation;
            newItem.Constellation = this.Constellation;
            newItem.RA = this.RA;
            newItem.DC = this.DC;
            newItem.DateRA = this.DateRA;
            newItem.DateDC = this.DateDC;
            newItem.Distance = this.Distance;
            newItem.Magnitud = this.Magnitud;
            newItem.Azimut = this.Azimut;
            newItem.Altitude = this.Altitude;
            newItem.HourAngle = this.HourAngle;
            newItem.Type = this.Type;
            newItem.Dimensions = this.Dimensions;
            newItem.Catalog = this.Catalog;
            newItem.visible = this.visible;
            newItem.bv = this.bv;
            newItem.Phase = this.Phase;
            return newItem;
        }

        public PStar(TCometData data )
        {
            Name = data.Name;
            Id = data.Name;
            // An ObjetType of "c" or "C" gives "cmt"; any other value gives "ast".
            Type = data.ObjetType.ToUpper() == "C" ? "cmt" : "ast";
            RA = data.alphaJ2000;
            DC = data.deltaJ2000;
            // RA and DC take the J2000 pair, while DateRA and DateDC take the plain alpha and
            // delta.
            DateRA = data.alpha; 
            DateDC = data.delta;     
            Distance = data.distance;
            Altitude = data.altitude;
            Azimut = data.azimut;
            HourAngle = data.hourangle;
            Magnitud = data.magnitude;
            Phase = data.phase;
        }

        public string Id = "";
        public int ipla = -1;
        public string Name = "";
        public string Designation = "";
        public string Constellation = "";
        public string Catalog = "";
        /// <summary>
        /// Type and Dimensions have no initializer. The TCometData constructor sets only Type, so
        /// Dimensions stays null there, unlike the empty string the parameterless constructor
        /// gives.
        /// </summary>
        public string Type;
        public string Dimensions;
        public double RA = 0;
        public double DC = 0;
        public double DateRA = 0;
        public double DateDC = 0;
        public double Distance = 0;
        public double Magnitud = 0;
        public double Azimut = 0;
        public double Altitude = 0;
        public double HourAngle = 0;
        public bool visible = false;
        public double bv = 0;
        public double Phase = 0;
    }
    public class Constellation
    {
        public string id = "";
        public string name = "";
        public double RA = 0;
        public double DC = 0;
    }
}
