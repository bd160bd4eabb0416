using Po.Configuration.Sections.EndPoint;
using Po.Configuration.Sections.Merchant;
using Po.Configuration.Sections.Schemas;
using System.Configuration;

namespace Po.Configuration
{
    public class PoSectionGroup : ConfigurationSectionGroup
    {
        /// <summary>
        /// Shared instance used by Po. It is a public, non-readonly field, so any caller can
        /// replace it.
        /// </summary>
        public static PoSectionGroup INSTANCE = new PoSectionGroup();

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
    }
}
