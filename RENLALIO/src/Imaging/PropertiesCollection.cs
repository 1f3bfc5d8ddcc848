using System.Collections.Generic;

namespace RENLALIO.Imaging
{
    /// <summary>
    /// The named parameters of a process. Each value keeps the type it was added with, as the
    /// processes read it back with a cast.
    /// </summary>
    public class PropertiesCollection
    {
        private Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>Adds a parameter; min and max give the range a user may choose from.</summary>
        public void Add(string name, float min, float max, float value) { values[name] = value; }
        public void Add(string name, int min, int max, int value) { values[name] = value; }
        public void Add(string name, object value) { values[name] = value; }

        public object this[string name]
        {
            get { return values[name]; }
            set { values[name] = value; }
        }
    }
}
