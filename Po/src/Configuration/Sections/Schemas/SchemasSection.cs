/*
 * Reads the po/schemas section, which holds one child element per request kind, each carrying
 * schema addresses as string attributes.
 */
using System.Configuration;
using Po.Configuration.Sections.Schemas.Elements;

namespace Po.Configuration.Sections.Schemas
{
    public class SchemasSection : ConfigurationSection
    {
        public static SchemasSection Configuration
        {
            get
            {
                // Looks the section up on every call; when it is absent from the configuration
                // file a new empty section is returned, so callers never get null but read default
                // values.
                return (SchemasSection)ConfigurationManager.GetSection("po/schemas") ?? new SchemasSection();
            }
        }

        /// <summary>
        /// Each getter uses an as-cast, which gives null instead of throwing if the stored element
        /// has another type.
        /// </summary>
        [ConfigurationProperty("request")]
        public RequestSchemaElement RequestSchema
        {
            get
            {
                return this["request"] as RequestSchemaElement;
            }
        }

        [ConfigurationProperty("authorization")]
        public AuthorizationSchemaElement AuthorizationSchema
        {
            get
            {
                return this["authorization"] as AuthorizationSchemaElement;
            }
        }

        [ConfigurationProperty("query")]
        public QuerySchemaElement QuerySchema
        {
            get
            {
                return this["query"] as QuerySchemaElement;
            }
        }

        /// <summary>
        /// Uses the same element type as query, so it offers f_message and response;
        /// QueryByDateSchemaElement is not used here.
        /// </summary>
        [ConfigurationProperty("query_by_date")]
        public QuerySchemaElement QueryByDateSchema
        {
            get
            {
                return this["query_by_date"] as QuerySchemaElement;
            }
        }

        [ConfigurationProperty("refund")]
        public RefundSchemaElement RefundSchema
        {
            get
            {
                return this["refund"] as RefundSchemaElement;
            }
        }

        [ConfigurationProperty("settle")]
        public SettleSchemaElement SettleSchema
        {
            get
            {
                return this["settle"] as SettleSchemaElement;
            }
        }

        [ConfigurationProperty("void")]
        public VoidSchemaElement VoidSchema
        {
            get
            {
                return this["void"] as VoidSchemaElement;
            }
        }

        [ConfigurationProperty("itsn")]
        public ItsnSchemaElement ItsnSchema
        {
            get
            {
                return this["itsn"] as ItsnSchemaElement;
            }
        }

        [ConfigurationProperty("sms")]
        public SmsSchemaElement SmsSchema
        {
            get
            {
                return this["sms"] as SmsSchemaElement;
            }
        }

        /// <summary>
        /// Typed as VoidSchemaElement, so it offers f_message and response; the CancelReccurence
        /// class is not used here.
        /// </summary>
        [ConfigurationProperty("cancel_reccurence")]
        public VoidSchemaElement CancelReccurence
        {
            get
            {
                return this["cancel_reccurence"] as VoidSchemaElement;
            }
        }

    }
}
