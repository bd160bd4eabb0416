/*
 * Reads the po/merchant section: the f_login, publicKey, privateKey, ivAuth and ivItsn value
 * elements, plus the relay_response settings.
 */
using System.Configuration;
using Po.Configuration.Sections.Merchant.Elements;
using Po.Configuration.Sections.Merchants.Elements;

namespace Po.Configuration.Sections.Merchant
{
    public class MerchantSection : ConfigurationSection
    {
        public static MerchantSection Configuration
        {
            get
            {
                // Looks the section up on every call; a missing section yields a new empty one, so
                // callers get default values instead of null.
                return (MerchantSection)ConfigurationManager.GetSection("po/merchant") ?? new MerchantSection();
            }
        }

        [ConfigurationProperty("f_login")]
        public F_LoginElement F_Login
        {
            get
            {
                // The as-cast yields null rather than throwing if the stored object is not an
                // F_LoginElement; the same pattern repeats for the properties below.
                return this["f_login"] as F_LoginElement;
            }
        }

        [ConfigurationProperty("publicKey")]
        public PublicKeyElement PublicKey
        {
            get
            {
                return this["publicKey"] as PublicKeyElement;
            }
        }

        [ConfigurationProperty("privateKey")]
        public PrivateKeyElement PrivateKey
        {
            get
            {
                return this["privateKey"] as PrivateKeyElement;
            }
        }

        [ConfigurationProperty("ivAuth")]
        public IvAuthElement IvAuth
        {
            get
            {
                return this["ivAuth"] as IvAuthElement;
            }
        }

        [ConfigurationProperty("ivItsn")]
        public IvItsnElement IvItsn
        {
            get
            {
                return this["ivItsn"] as IvItsnElement;
            }
        }

        /// <summary>
        /// Relay settings come from RelayResponseSchemaElement in the Merchants namespace.
        /// </summary>
        [ConfigurationProperty("relay_response")]
        public RelayResponseSchemaElement RelayResponse
        {
            get
            {
                return this["relay_response"] as RelayResponseSchemaElement;
            }
        }

    }
}
