using System.Configuration;

namespace Po.Configuration.Sections.Schemas.Elements
{
    /// <summary>
    /// Schema locations for the settle message and its response.
    /// </summary>
    public class SettleSchemaElement : ConfigurationElement
    {
        [ConfigurationProperty("f_message")]
        public string f_message
        {
            get { return this["f_message"] as string; }
        }

        [ConfigurationProperty("response")]
        public string response
        {
            get { return this["response"] as string; }
        }
    }
}
