using Po.Configuration.Abstract;
using Po.Configuration.Sections.Merchant.Elements;
using Po.Configuration.Sections.Merchants.Elements;
using System.Configuration;

namespace Po.Configuration.Sections.Merchant
{
    /// <summary>
    /// Merchant section read from "po/merchant", with child elements for the login, the keys, the
    /// IVs and the relay-response options.
    /// </summary>
    public class MerchantSection : ConfigurationSection
    {
        public static MerchantSection Configuration
        {
            get
            {
                // Falls back to an empty section when "po/merchant" is not registered, so the
                // child element getters below still have an instance to read from.
                return (MerchantSection)ConfigurationManager.GetSection("po/merchant") ?? new MerchantSection();
            }
        }

        [ConfigurationProperty("f_login")]
        public F_LoginElement F_Login
        {
            get
            {
                // The "as" cast yields null if the stored object has a different type, and Po
                // would then throw on its .Value access.
                var v = this["f_login"];
                return v as F_LoginElement;
            }
        }

        [ConfigurationProperty("publicKey")]
        public PublicKeyElement PublicKey
        {
            get
            {
                var v = this["publicKey"];
                return v as PublicKeyElement;
            }
        }

        [ConfigurationProperty("privateKey")]
        public PrivateKeyElement PrivateKey
        {
            get
            {
                var v = this["privateKey"];
                return v as PrivateKeyElement;
            }
        }

        [ConfigurationProperty("ivAuth")]
        public IvAuthElement IvAuth
        {
            get
            {
                var v = this["ivAuth"];
                return v as IvAuthElement;
            }
        }

        [ConfigurationProperty("ivItsn")]
        public IvItsnElement IvItsn
        {
            get
            {
                var v = this["ivItsn"];
                return v as IvItsnElement;
            }
        }

        [ConfigurationProperty("relay_response")]
        public RelayResponseSchemaElement RelayResponse
        {
            get { return this["relay_response"] as RelayResponseSchemaElement; }
        }
    }
}
