using Po.Configuration.Sections.Schemas.Elements;
using System.Configuration;

namespace Po.Configuration.Sections.Schemas
{
    /// <summary>
    /// Schema section read from "po/schemas", with one child element per request kind.
    /// </summary>
    public class SchemasSection : ConfigurationSection
    {
        public static SchemasSection Configuration
        {
            get
            {
                // Falls back to an empty section when "po/schemas" is not registered, so the
                // schema getters still have an instance to read from.
                return (SchemasSection)ConfigurationManager.GetSection("po/schemas") ?? new SchemasSection();
            }
        }

        [ConfigurationProperty("request")]
        public RequestSchemaElement RequestSchema
        {
            get { return this["request"] as RequestSchemaElement; }
        }

        [ConfigurationProperty("authorization")]
        public AuthorizationSchemaElement AuthorizationSchema
        {
            get { return this["authorization"] as AuthorizationSchemaElement; }
        }

        [ConfigurationProperty("query")]
        public QuerySchemaElement QuerySchema
        {
            get { return this["query"] as QuerySchemaElement; }
        }

        [ConfigurationProperty("refund")]
        public RefundSchemaElement RefundSchema
        {
            get { return this["refund"] as RefundSchemaElement; }
        }

        [ConfigurationProperty("settle")]
        public SettleSchemaElement SettleSchema
        {
            get { return this["settle"] as SettleSchemaElement; }
        }

        [ConfigurationProperty("void")]
        public VoidSchemaElement VoidSchema
        {
            get { return this["void"] as VoidSchemaElement; }
        }

        [ConfigurationProperty("itsn")]
        public ItsnSchemaElement ItsnSchema
        {
            get { return this["itsn"] as ItsnSchemaElement; }
        }
    }
}
