/*
 * Exposes the itsn attribute of the itsn schema element as a string.
 */
using System.Configuration;
using Po.Configuration.Abstract;

namespace Po.Configuration.Sections.Schemas.Elements
{
    public class ItsnSchemaElement : ConfigurationElement
    {
        [ConfigurationProperty("itsn")]
        public string itsn
        {
            get { return this["itsn"] as string; }
        }
    }
}
