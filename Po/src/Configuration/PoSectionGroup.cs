/*
 * Groups the merchant, schemas and endpoint sections; each property returns the section read from
 * po/merchant, po/schemas or po/endpoint, not state held by the group.
 */
using Po.Configuration.Sections.Merchant;
using Po.Configuration.Sections.Schemas;
using Po.Configuration.Sections.EndPoint;
using System.Configuration;

namespace Po.Configuration
{
    public class PoSectionGroup : ConfigurationSectionGroup
    {
        [ConfigurationProperty("merchant")]
        public MerchantSection Merchant
        {
            get { return MerchantSection.Configuration; }
        }

        [ConfigurationProperty("schemas")]
        public SchemasSection Schemas
        {
            get { return SchemasSection.Configuration; }
        }

        [ConfigurationProperty("endpoint")]
        public EndPointSection EndPoint
        {
            get { return EndPointSection.Configuration; }
        }

        /// <summary>
        /// Created directly, not loaded from configuration; it works only because every property
        /// reads a static section getter.
        /// </summary>
        public static PoSectionGroup INSTANCE = new PoSectionGroup();
    }
}
