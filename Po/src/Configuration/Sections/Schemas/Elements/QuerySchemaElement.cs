/*
 * Holds the f_message and response attributes as strings; SchemasSection uses this type for both
 * its query and query_by_date entries.
 */
using System.Configuration;
using Po.Configuration.Abstract;

namespace Po.Configuration.Sections.Schemas.Elements
{
    public class QuerySchemaElement : ConfigurationElement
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
