using System.Configuration;

namespace Po.Configuration.Sections.Schemas.Elements
{
    /// <summary>
    /// Authorization schema locations read as strings from attributes. An empty string leaves Po's
    /// built-in default in place.
    /// </summary>
    public class AuthorizationSchemaElement : ConfigurationElement
    {
        [ConfigurationProperty("f_message")]
        public string f_message
        {
            get { return this["f_message"] as string; }
        }

        [ConfigurationProperty("url_response")]
        public string url_response
        {
            get { return this["url_response"] as string; }
        }

        [ConfigurationProperty("response")]
        public string response
        {
            get { return this["response"] as string; }
        }

        [ConfigurationProperty("soap_response")]
        public string soap_response
        {
            get { return this["soap_response"] as string; }
        }
    }
}
