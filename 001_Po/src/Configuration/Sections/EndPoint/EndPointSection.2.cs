using System.Configuration;

namespace Po.Configuration.Sections.EndPoint
{
    public class EndPointSection : ConfigurationSection
    {
        public static EndPointSection Configuration
        {
            get
            {
                // Falls back to an empty section when "po/endpoint" is not registered, so callers
                // never get null from this property.
                return (EndPointSection)ConfigurationManager.GetSection("po/endpoint") ?? new EndPointSection();
            }
        }

        [ConfigurationProperty("uri")]
        public string Uri
        {
            get { return this["uri"] as string; }
        }
    }
}
