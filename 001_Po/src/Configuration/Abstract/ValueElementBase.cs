/*
 * Base for elements whose single setting sits in a value attribute, read as a string.
 */
using System.Configuration;

namespace Po.Configuration.Abstract
{
    public class ValueElementBase : ConfigurationElement
    {
        [ConfigurationProperty("value")]
        public string Value
        {
            get { return this["value"] as string; }
        }
    }
}
