/*
 * Holds the f_message and response attributes as strings; SchemasSection uses this type for both
 * its void and cancel_reccurence entries.
 */
using System.Configuration;
using Po.Configuration.Abstract;

namespace Po.Configuration.Sections.Schemas.Elements
{
    public class VoidSchemaElement : ConfigurationElement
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
