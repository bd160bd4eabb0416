using System.Configuration;

namespace Po.Configuration.Sections.Merchants.Elements
{
    /// <summary>
    /// Relay-response options read as raw strings from attributes of the relay_response element.
    /// </summary>
    public class RelayResponseSchemaElement : ConfigurationElement
    {
        /// <summary>
        /// Each getter returns the attribute as a string, and the Po constructor keeps its own
        /// default when the result is the empty string.
        /// </summary>
        [ConfigurationProperty("f_relay_response_url")]
        public string f_relay_response_url
        {
            get { return this["f_relay_response_url"] as string; }
        }

        [ConfigurationProperty("f_relay_method")]
        public string f_relay_method
        {
            get { return this["f_relay_method"] as string; }
        }

        [ConfigurationProperty("f_post_declined")]
        public string f_post_declined
        {
            get { return this["f_post_declined"] as string; }
        }

        [ConfigurationProperty("f_relay_handshake")]
        public string f_relay_handshake
        {
            get { return this["f_relay_handshake"] as string; }
        }

    }
}
