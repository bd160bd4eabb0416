/*
 * Holds four string attributes for the authorization schemas: f_message, url_response, response
 * and soap_response. Each getter returns the configured value, or the default when unset.
 */
using System.Configuration;
using Po.Configuration.Abstract;

namespace Po.Configuration.Sections.Schemas.Elements
{
    /// <summary>
    /// Unlike the other schema elements it adds url_response and soap_response.
    /// </summary>
    public class AuthorizationSchemaElement : ConfigurationElement
    {
        [ConfigurationProperty("f_message")]
        public string f_message
        {
            get { 
                return this["f_message"] as string;
            }
        }

        [ConfigurationProperty("url_response")]
        public string url_response
        {
            get
            {
                return this["url_response"] as string;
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

        [ConfigurationProperty("soap_response")]
        public string soap_response
        {
            get
            {
                return this["soap_response"] as string;
            }
        }
    }
}
