/*
 * Declares Newtonsoft.Json binding classes for a record whose geometry holds a type string and a
 * three-level nested array of coordinate numbers.
 */
namespace RENLALIO.Database
{
    class JSConstLines
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "geometry")]
        public JSConstLinesGeom geometry { get; set; }
    }

    public class JSConstLinesGeom
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "type")]
        public string type { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "coordinates")]
        public double[][][] coordinates { get; set; }
    }
}
