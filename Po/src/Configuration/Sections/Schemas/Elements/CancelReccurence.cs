/*
 * Holds the f_message and response attributes as strings; SchemasSection types cancel_reccurence
 * as VoidSchemaElement, so this class is not reached from there.
 */
using System.Configuration;
using Po.Configuration.Abstract;

namespace Po.Configuration.Sections.Schemas.Elements
{
    public class CancelReccurence : ConfigurationElement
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
