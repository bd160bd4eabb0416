/*
 * Holds the f_message and response attributes of the refund schema element as strings, each read
 * through the configuration indexer with an as-cast.
 */
using System.Configuration;
using Po.Configuration.Abstract;

namespace Po.Configuration.Sections.Schemas.Elements
{
    public class RefundSchemaElement : ConfigurationElement
    {
        [ConfigurationProperty("f_message")]
        public string f_message
        {
            get
            {
                return this["f_message"] as string;
            }
        }

        [ConfigurationProperty("response")]
        public string response
        {
            get
            {
                return this["response"] as string;
            }
        }
    }
}
