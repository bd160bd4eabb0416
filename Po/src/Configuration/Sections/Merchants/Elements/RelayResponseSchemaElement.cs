/*
 * Holds the merchant relay response settings as four string attributes: f_relay_response_url,
 * f_relay_method, f_post_declined and f_relay_handshake. Values are returned exactly as
 * configured, with no parsing or checks, so consumers interpret their format. The class lives in
 * the Merchants namespace, which MerchantSection imports alongside Merchant.
 */
using System.Configuration;
using Po.Configuration.Abstract;

namespace Po.Configuration.Sections.Merchants.Elements
{
    public class RelayResponseSchemaElement : ConfigurationElement
    {
        [ConfigurationProperty("f_relay_response_url")]
        public string f_relay_response_url
        {
            get
            {
                return this["f_relay_response_url"] as string;
            }
        }

        [ConfigurationProperty("f_relay_method")]
        public string f_relay_method
        {
            get
            {
                return this["f_relay_method"] as string;
            }
        }

        [ConfigurationProperty("f_post_declined")]
        public string f_post_declined
        {
            get
            {
                return this["f_post_declined"] as string;
            }
        }

        [ConfigurationProperty("f_relay_handshake")]
        public string f_relay_handshake
        {
            get
            {
                return this["f_relay_handshake"] as string;
            }
        }
    }
}
