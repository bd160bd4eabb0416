/*
 * Reads a configuration element's "value" attribute as a read-only string.
 */
using System.Configuration;

namespace Po.Configuration.Abstract
{
    public class ValueElementBase : ConfigurationElement
    {
        [ConfigurationProperty("value")]
        public string Value
        {
            // The indexer returns object, so "as" yields null rather than throwing for
            // non-strings.
            get { return this["value"] as string; }
        }
    }
}
