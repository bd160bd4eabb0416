/*
 * Reads the po/endpoint section and exposes its uri attribute as a string; a missing section
 * yields a new empty one, so Uri returns the default.
 */
using System.Configuration;

namespace Po.Configuration.Sections.EndPoint
{
    public class EndPointSection : ConfigurationSection
    {
        public static EndPointSection Configuration
        {
            get
            {
                return (EndPointSection)ConfigurationManager.GetSection("po/endpoint") ?? new EndPointSection();
            }
        }

        [ConfigurationProperty("uri")]
        public string Uri
        {
            get
            {
                return this["uri"] as string;
            }
        }
    }
}
