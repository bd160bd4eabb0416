using System.Configuration;

namespace Po.Configuration.Sections.Schemas.Elements
{
    /// <summary>
    /// Holds the schema location for the itsn message in its "itsn" attribute.
    /// </summary>
    public class ItsnSchemaElement : ConfigurationElement
    {
        [ConfigurationProperty("itsn")]
        public string itsn
        {
            get { return this["itsn"] as string; }
        }
    }
}
