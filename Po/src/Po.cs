/*
 * Keeps process-wide gateway settings in static fields that start from built-in values: an
 * endpoint address, merchant credentials and IVs, relay-response options and XML schema locations.
 * It also gives each instance its own set of six request objects. The constructor reads the
 * configuration singleton PoSectionGroup.INSTANCE and overwrites a static field only when the
 * matching configured value is not the empty string, then creates the request objects as its last
 * step. Since the settings are static, the most recent write wins across all instances, whether it
 * came from a constructor or a static setter. The instance properties only hold and swap the
 * request objects and do no work of their own.
 */
using Po.Requests.Authorization;
using Po.Requests.Void;
using Po.Requests.Refund;
using Po.Requests.Settle;
using Po.Requests.Query;
using Po.Requests.Itsn;
using Po.Configuration;

namespace Po
{
    /// <summary>
    /// Entry point that holds the gateway settings in static fields and one object for each request
    /// kind.
    /// </summary>
    public sealed class Po
    {
        #region "Properties"

        /// <summary>
        /// Built-in defaults. The constructor replaces each one with the configured value whenever
        /// that value is non-empty.
        /// </summary>
        private static string _end_point_uri = "https://secure.plationline.ro";
        /// <summary>
        /// These start empty, so a merchant with no configuration sends empty credentials unless
        /// they are set by other means.
        /// </summary>
        private static string _merchant_f_login = "";
        /// <summary>
        /// The key strings are stored exactly as configured or assigned; no code in this class
        /// parses, trims or checks them.
        /// </summary>
        private static string _merchant_publicKey = "";
        private static string _merchant_privateKey = "";
        /// <summary>
        /// The two IVs come from separate configuration entries, IvAuth and IvItsn, and are copied
        /// independently, so one can be set while the other stays empty.
        /// </summary>
        private static string _merchant_ivAuth = "";
        private static string _merchant_ivItsn = "";
        private static string _merchant_relay_response_f_relay_response_url = "";
        /// <summary>
        /// Relay defaults that stay in effect when the config leaves these attributes empty.
        /// </summary>
        private static string _merchant_relay_response_f_relay_method = "PTOR";
        /// <summary>
        /// Post-declined and handshake are kept as the text "1", not as numbers; a configured value
        /// replaces them unchanged, with no parsing or range check.
        /// </summary>
        private static string _merchant_relay_response_f_post_declined = "1";
        private static string _merchant_relay_response_f_relay_handshake = "1";
        private static string _schemas_request = "https://secure2.plationline.ro/xml_validation/po.request.v5.xsd";
        private static string _schemas_authorization_f_message = "https://secure2.plationline.ro/xml_validation/f_message.auth.v5.xsd";
        private static string _schemas_authorization_url_response = "https://secure2.plationline.ro/xml_validation/auth.url.response.v5.xsd";
        private static string _schemas_authorization_response = "https://secure2.plationline.ro/xml_validation/auth.response.v5.xsd";
        /// <summary>
        /// This default uses http while the other schema defaults use https.
        /// </summary>
        private static string _schemas_authorization_soap_response = "http://secure2.plationline.ro/xml_validation/auth.soap.response.v5.xsd";
        private static string _schemas_query_f_message = "https://secure2.plationline.ro/xml_validation/f_message.query.v5.xsd";
        private static string _schemas_query_response = "https://secure2.plationline.ro/xml_validation/query.response.v5.xsd";
        /// <summary>
        /// The query-by-date pair has no built-in location; it stays "" unless the configuration or
        /// a static setter supplies one.
        /// </summary>
        private static string _schemas_query_by_date_f_message = "";
        private static string _schemas_query_by_date_response = "";
        /// <summary>
        /// The constructor never writes the two token schemas, so they change only through their
        /// static setters, and a value set that way survives every later construction.
        /// </summary>
        private static string _schemas_authorization_f_message_token = "";
        private static string _schemas_authorization_response_token = "";
        private static string _schemas_refund_f_message = "https://secure2.plationline.ro/xml_validation/f_message.refund.v5.xsd";
        private static string _schemas_refund_response = "https://secure2.plationline.ro/xml_validation/refund.response.v5.xsd";
        private static string _schemas_settle_f_message = "https://secure2.plationline.ro/xml_validation/f_message.settle.v5.xsd";
        private static string _schemas_settle_response = "https://secure2.plationline.ro/xml_validation/settle.response.v5.xsd";
        private static string _schemas_void_f_message = "https://secure2.plationline.ro/xml_validation/f_message.void.v5.xsd";
        private static string _schemas_void_response = "https://secure2.plationline.ro/xml_validation/void.response.v5.xsd";
        /// <summary>
        /// The ITSN schema is replaced from the itsn attribute of ItsnSchema, the one schema
        /// section here with a single entry instead of an f_message and response pair.
        /// </summary>
        private static string _schemas_itsn = "https://secure2.plationline.ro/xml_validation/itsn.v5.xsd";

        /// <summary>
        /// Each Po instance gets its own request objects, while the settings they share are static.
        /// </summary>
        private Authorization _Authorization;
        /// <summary>
        /// The setter replaces the request object for this instance only; other Po instances and
        /// the other five properties are unaffected, and a null assigned here is returned as is by
        /// the getter.
        /// </summary>
        public Authorization Authorization
        {
            get { return _Authorization; }
            set { _Authorization = value; }
        }

        private Settle _Settle;
        public Settle Settle
        {
            get { return _Settle; }
            set { _Settle = value; }
        }

        private Refund _Refund;
        public Refund Refund
        {
            get { return _Refund; }
            set { _Refund = value; }
        }

        private Void _Void;
        public Void Void
        {
            get { return _Void; }
            set { _Void = value; }
        }

        private Query _Query;
        public Query Query
        {
            get { return _Query; }
            set { _Query = value; }
        }

        /// <summary>
        /// Like the other five, this field is filled at the end of the constructor, so it is
        /// non-null right after construction until a caller assigns something else.
        /// </summary>
        private Itsn _Itsn;

        public Itsn Itsn
        {
            get { return _Itsn; }
            set { _Itsn = value; }
        }

        /// <summary>
        /// Static setters change the value for every Po instance in the process. Constructing a new
        /// Po afterwards can overwrite a value set here with the configured one.
        /// </summary>
        public static string end_point_uri
        {
            get { return _end_point_uri; }
            set { _end_point_uri = value; }
        }

        /// <summary>
        /// A login assigned here survives later constructions only while the configured F_Login
        /// value is empty. Example: assign "a", configure "", call new Po(), and the login stays
        /// "a"; configure "b" instead and it becomes "b".
        /// </summary>
        public static string merchant_f_login
        {
            get { return _merchant_f_login; }
            set { _merchant_f_login = value; }
        }

        public static string merchant_publicKey
        {
            get { return _merchant_publicKey; }
            set { _merchant_publicKey = value; }
        }

        public static string merchant_privateKey
        {
            get { return _merchant_privateKey; }
            set { _merchant_privateKey = value; }
        }

        public static string merchant_ivAuth
        {
            get { return _merchant_ivAuth; }
            set { _merchant_ivAuth = value; }
        }

        public static string merchant_ivItsn
        {
            get { return _merchant_ivItsn; }
            set { _merchant_ivItsn = value; }
        }

        public static string merchant_relay_response_f_relay_response_url
        {
            get { return _merchant_relay_response_f_relay_response_url; }
            set { _merchant_relay_response_f_relay_response_url = value; }
        }

        /// <summary>
        /// With f_relay_method configured as "", this keeps "PTOR" or whatever was last assigned;
        /// any other configured text, even a single space, replaces it on the next construction.
        /// </summary>
        public static string merchant_relay_response_f_relay_method
        {
            get { return _merchant_relay_response_f_relay_method; }
            set { _merchant_relay_response_f_relay_method = value; }
        }

        public static string merchant_relay_response_f_post_declined
        {
            get { return _merchant_relay_response_f_post_declined; }
            set { _merchant_relay_response_f_post_declined = value; }
        }

        public static string merchant_relay_response_f_relay_handshake
        {
            get { return _merchant_relay_response_f_relay_handshake; }
            set { _merchant_relay_response_f_relay_handshake = value; }
        }

        public static string schemas_request
        {
            get { return _schemas_request; }
            set { _schemas_request = value; }
        }

        public static string schemas_authorization_f_message
        {
            get { return _schemas_authorization_f_message; }
            set { _schemas_authorization_f_message = value; }
        }

        public static string schemas_authorization_url_response
        {
            get { return _schemas_authorization_url_response; }
            set { _schemas_authorization_url_response = value; }
        }

        public static string schemas_authorization_response
        {
            get { return _schemas_authorization_response; }
            set { _schemas_authorization_response = value; }
        }

        /// <summary>
        /// Reading this returns the http default until a soap_response value is configured or
        /// assigned.
        /// </summary>
        public static string schemas_authorization_soap_response
        {
            get { return _schemas_authorization_soap_response; }
            set { _schemas_authorization_soap_response = value; }
        }

        public static string schemas_query_f_message
        {
            get { return _schemas_query_f_message; }
            set { _schemas_query_f_message = value; }
        }

        public static string schemas_query_response
        {
            get { return _schemas_query_response; }
            set { _schemas_query_response = value; }
        }

        public static string schemas_query_by_date_f_message
        {
            get { return _schemas_query_by_date_f_message; }
            set { _schemas_query_by_date_f_message = value; }
        }

        public static string schemas_query_by_date_response
        {
            get { return _schemas_query_by_date_response; }
            set { _schemas_query_by_date_response = value; }
        }

        /// <summary>
        /// Reading either token property before any assignment yields "".
        /// </summary>
        public static string schemas_authorization_f_message_token
        {
            get { return _schemas_authorization_f_message_token; }
            set { _schemas_authorization_f_message_token = value; }
        }

        public static string schemas_authorization_response_token
        {
            get { return _schemas_authorization_response_token; }
            set { _schemas_authorization_response_token = value; }
        }

        public static string schemas_refund_f_message
        {
            get { return _schemas_refund_f_message; }
            set { _schemas_refund_f_message = value; }
        }

        public static string schemas_refund_response
        {
            get { return _schemas_refund_response; }
            set { _schemas_refund_response = value; }
        }

        public static string schemas_settle_f_message
        {
            get { return _schemas_settle_f_message; }
            set { _schemas_settle_f_message = value; }
        }

        public static string schemas_settle_response
        {
            get { return _schemas_settle_response; }
            set { _schemas_settle_response = value; }
        }

        public static string schemas_void_f_message
        {
            get { return _schemas_void_f_message; }
            set { _schemas_void_f_message = value; }
        }

        public static string schemas_void_response
        {
            get { return _schemas_void_response; }
            set { _schemas_void_response = value; }
        }

        public static string schemas_itsn
        {
            get { return _schemas_itsn; }
            set { _schemas_itsn = value; }
        }
        #endregion

        /// <summary>
        /// Copies every non-empty configured value over the matching static default. This runs on
        /// every construction, so each new Po reapplies the configuration.
        /// </summary>
        public Po()
        {
            // END POINT
            if (PoSectionGroup.INSTANCE.EndPoint.Uri != "")
            {
                end_point_uri = PoSectionGroup.INSTANCE.EndPoint.Uri;
            }
            // -- END POINT

            // MERCHANTS
            if (PoSectionGroup.INSTANCE.Merchant.F_Login.Value != "")
            {
                merchant_f_login = PoSectionGroup.INSTANCE.Merchant.F_Login.Value;
            }
            if (PoSectionGroup.INSTANCE.Merchant.PublicKey.Value != "")
            {
                merchant_publicKey = PoSectionGroup.INSTANCE.Merchant.PublicKey.Value;
            }
            if (PoSectionGroup.INSTANCE.Merchant.PrivateKey.Value != "")
            {
                merchant_privateKey = PoSectionGroup.INSTANCE.Merchant.PrivateKey.Value;
            }
            if (PoSectionGroup.INSTANCE.Merchant.IvAuth.Value != "")
            {
                merchant_ivAuth = PoSectionGroup.INSTANCE.Merchant.IvAuth.Value;
            }
            if (PoSectionGroup.INSTANCE.Merchant.IvItsn.Value != "")
            {
                merchant_ivItsn = PoSectionGroup.INSTANCE.Merchant.IvItsn.Value;
            }
            // ***** RELAY RESPONSE *****
            if (PoSectionGroup.INSTANCE.Merchant.RelayResponse.f_relay_response_url != "")
            {
                merchant_relay_response_f_relay_response_url = PoSectionGroup.INSTANCE.Merchant.RelayResponse.f_relay_response_url;
            }
            if (PoSectionGroup.INSTANCE.Merchant.RelayResponse.f_relay_method != "")
            {
                merchant_relay_response_f_relay_method = PoSectionGroup.INSTANCE.Merchant.RelayResponse.f_relay_method;
            }
            if (PoSectionGroup.INSTANCE.Merchant.RelayResponse.f_post_declined != "")
            {
                merchant_relay_response_f_post_declined = PoSectionGroup.INSTANCE.Merchant.RelayResponse.f_post_declined;
            }
            if (PoSectionGroup.INSTANCE.Merchant.RelayResponse.f_relay_handshake != "")
            {
                merchant_relay_response_f_relay_handshake = PoSectionGroup.INSTANCE.Merchant.RelayResponse.f_relay_handshake;
            }
            // -- MERCHANT

            // ***** SCHEMAS *****
            if (!string.IsNullOrEmpty(PoSectionGroup.INSTANCE.Schemas.RequestSchema.Value))
            {
                // Only this copy uses string.IsNullOrEmpty, so a null configured request schema
                // keeps the current value instead of writing null.
                schemas_request = PoSectionGroup.INSTANCE.Schemas.RequestSchema.Value;
            }
            // The schema checks below compare with "" only. A null value would pass the check and
            // replace the default with null.
            if (PoSectionGroup.INSTANCE.Schemas.AuthorizationSchema.f_message != "")
            {
                schemas_authorization_f_message = PoSectionGroup.INSTANCE.Schemas.AuthorizationSchema.f_message;
            }
            if (PoSectionGroup.INSTANCE.Schemas.AuthorizationSchema.url_response != "")
            {
                schemas_authorization_url_response = PoSectionGroup.INSTANCE.Schemas.AuthorizationSchema.url_response;
            }
            if (PoSectionGroup.INSTANCE.Schemas.AuthorizationSchema.response != "")
            {
                schemas_authorization_response = PoSectionGroup.INSTANCE.Schemas.AuthorizationSchema.response;
            }
            if (PoSectionGroup.INSTANCE.Schemas.AuthorizationSchema.soap_response != "")
            {
                // Whatever scheme the configured soap_response carries replaces the http default,
                // and that is what the property returns from then on.
                schemas_authorization_soap_response = PoSectionGroup.INSTANCE.Schemas.AuthorizationSchema.soap_response;
            }
            if (PoSectionGroup.INSTANCE.Schemas.QuerySchema.f_message != "")
            {
                schemas_query_f_message = PoSectionGroup.INSTANCE.Schemas.QuerySchema.f_message;
            }
            if (PoSectionGroup.INSTANCE.Schemas.QuerySchema.response != "")
            {
                schemas_query_response = PoSectionGroup.INSTANCE.Schemas.QuerySchema.response;
            }
            // With the query-by-date defaults at "", these two copies are the only constructor
            // path that makes them non-empty.
            if (PoSectionGroup.INSTANCE.Schemas.QueryByDateSchema.f_message != "")
            {
                schemas_query_by_date_f_message = PoSectionGroup.INSTANCE.Schemas.QueryByDateSchema.f_message;
            }
            if (PoSectionGroup.INSTANCE.Schemas.QueryByDateSchema.response != "")
            {
                schemas_query_by_date_response = PoSectionGroup.INSTANCE.Schemas.QueryByDateSchema.response;
            }
            if (PoSectionGroup.INSTANCE.Schemas.RefundSchema.f_message != "")
            {
                schemas_refund_f_message = PoSectionGroup.INSTANCE.Schemas.RefundSchema.f_message;
            }
            if (PoSectionGroup.INSTANCE.Schemas.RefundSchema.response != "")
            {
                schemas_refund_response = PoSectionGroup.INSTANCE.Schemas.RefundSchema.response;
            }
            if (PoSectionGroup.INSTANCE.Schemas.SettleSchema.f_message != "")
            {
                schemas_settle_f_message = PoSectionGroup.INSTANCE.Schemas.SettleSchema.f_message;
            }
            if (PoSectionGroup.INSTANCE.Schemas.SettleSchema.response != "")
            {
                schemas_settle_response = PoSectionGroup.INSTANCE.Schemas.SettleSchema.response;
            }
            if (PoSectionGroup.INSTANCE.Schemas.VoidSchema.f_message != "")
            {
                schemas_void_f_message = PoSectionGroup.INSTANCE.Schemas.VoidSchema.f_message;
            }
            if (PoSectionGroup.INSTANCE.Schemas.VoidSchema.response != "")
            {
                schemas_void_response = PoSectionGroup.INSTANCE.Schemas.VoidSchema.response;
            }
            // A non-empty itsn replaces the default, and an empty one keeps the current value, as
            // with the other schema entries.
            if (PoSectionGroup.INSTANCE.Schemas.ItsnSchema.itsn != "")
            {
                schemas_itsn = PoSectionGroup.INSTANCE.Schemas.ItsnSchema.itsn;
            }
            // -- SCHEMAS

            // The request objects read the static settings when they are made: make them now.
            _Authorization = new Authorization();
            // Each request object is built with no arguments and stored only in this instance's
            // fields, so construction never hands one object to two Po instances.
            _Settle = new Settle();
            _Refund = new Refund();
            _Void = new Void();
            _Query = new Query();
            // If any earlier step in this constructor throws, the static values copied before it
            // remain changed even though no instance is returned.
            _Itsn = new Itsn();
        }
    }
}
