/*
 * Builds a card authorization request and reads its results. The constructor sets four schema
 * locations, action 2, XmlNodeName, the SOAP action, a random sequence number and the current
 * timestamp; nested sections start as empty objects. Response(string, string) decrypts the relayed
 * result in the same steps as the notification handler: RSA for the AES key in f_crypt_message,
 * then AES with that key and the configured IV, then removeCdata, parsing, schema validation and
 * mapping to po_auth_response. SoapResponse validates a SOAP reply against its own schema and maps
 * it to po_relay_response.
 */
using BelleTec;
using Po.Requests.Abstract;
using Po.Requests.Authorization.Objects;
using Po.Requests.Query.Objects;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Po.Requests.Authorization
{
    public class Authorization : RequestBase
    {
        /// <summary>
        /// All nested sections are created with the request, so callers can fill their members
        /// directly without creating them first.
        /// </summary>
        private customer_info _customer_info = new customer_info();
        private card_holder_info _card_holder_info = new card_holder_info();
        private f_order_cart _f_order_cart = new f_order_cart();
        private shipping_info _shipping_info = new shipping_info();
        private transaction_relay_response _transaction_relay_response = new transaction_relay_response();
        private merchants_fields _merchants_fields = new merchants_fields();

        public string f_sequence { get; set; }
        public string f_login { get; set; }
        public string f_website { get; set; }
        public string f_test_request { get; set; }
        public string f_timestamp { get; set; }
        /// <summary>
        /// The action is an int here, while the query classes keep it as a string.
        /// </summary>
        public int f_action { get; set; }
        public string f_order_number { get; set; }
        public string f_amount { get; set; }
        public string f_currency { get; set; }
        /// <summary>
        /// f_auth_minutes stays 0 unless a caller sets it, since the constructor never assigns it.
        /// </summary>
        public int f_auth_minutes { get; set; }
        public string f_language { get; set; }
        public customer_info customer_info
        {
            get
            {
                return _customer_info;
            }
            set
            {
                _customer_info = value;
            }
        }

        public shipping_info shipping_info
        {
            get
            {
                return _shipping_info;
            }
            set
            {
                _shipping_info = value;
            }
        }

        public card_holder_info card_holder_info
        {
            get
            {
                return _card_holder_info;
            }
            set
            {
                _card_holder_info = value;
            }
        }

        public transaction_relay_response transaction_relay_response
        {
            get
            {
                return _transaction_relay_response;
            }
            set
            {
                _transaction_relay_response = value;
            }
        }

        public string tracking_script { get; set; }
        public string f_order_string { get; set; }
        public f_order_cart f_order_cart
        {
            get
            {
                return _f_order_cart;
            }
            set
            {
                _f_order_cart = value;
            }
        }

        public string f_rate { get; set; }
        public string f_customer_ip { get; set; }
        public merchants_fields merchants_fields
        {
            get
            {
                return _merchants_fields;
            }
            set
            {
                _merchants_fields = value;
            }
        }

        /// <summary>
        /// Nullable, so an absent value can be told apart from 0 or a default date; the constructor
        /// leaves both null.
        /// </summary>
        public int? f_recurring_frequency { get; set; }
        public DateTime? f_recurring_expiration_date { get; set; }
        public string paylink { get; set; }
        public string oauth_payment_token { get; set; }
        public string x_payment_token { get; set; }

        public Authorization() : base()
        {
			f_login = Po.merchant_f_login;
			this.ValidationF_MessageSchemaUrl = Po.schemas_authorization_f_message;
			this.ValidationResponseSchemaUrl = Po.schemas_authorization_response;
			this.ValidationResponseSchemaUrlAuth = Po.schemas_authorization_url_response;
			this.ValidationSoapResponseSchemaUrl = Po.schemas_authorization_soap_response;
			f_action = 2;
			XmlNodeName = "po_auth_request";
			SoapAction = "auth-only";
			// rand(1, 1000) returns a value from 1 to 999 as text, because Random.Next excludes
			// the upper bound.
			f_sequence = rand(1, 1000);
			f_website = f_login;
			f_timestamp = System.DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
			f_recurring_frequency = null;
			f_recurring_expiration_date = null;
		}

		/// <summary>
		/// Creates a new Random on each call and returns Next(min, max) as a string, a value from
		/// min up to max - 1. Example: rand(1, 3) gives "1" or "2". With min equal to max it
		/// returns min; with min greater than max, Next throws ArgumentOutOfRangeException.
		/// </summary>
		public string rand(int min, int max)
        {
            Random rand = new Random();
            return rand.Next(min, max).ToString();
        }

        protected override XmlNodeBase Response(XmlNode f_relay_message)
        {
            // Fills a new po_auth_response from the given node; the string overload calls it with
            // the validated root element.
            po_auth_response po_auth_response = new po_auth_response();
            po_auth_response.FromXml(po_auth_response, f_relay_message);
            return po_auth_response;
        }

        public override XmlNodeBase Response(string f_relay_message, string f_crypt_message)
        {
            // Set first, so the Log calls below run under this action.
            log_action = "authorization_response";

            // A missing relay or key message ends processing before anything is logged or
            // decrypted.
            if (string.IsNullOrEmpty(f_relay_message))
                throw new Exception("Decriptare raspuns - nu se primeste [f_relay_message]");

            if (string.IsNullOrEmpty(f_crypt_message))
                throw new Exception("Decriptare raspuns - nu se primeste [f_crypt_message]");

            Log("f_relay_message", f_relay_message);
            Log("f_crypt_message", f_crypt_message);
            

            BelleTec.Security securityClass = new BelleTec.Security();
            securityClass.Algorithm = "rsa";
            securityClass.RsaPrivateKey = merchant_privateKey;
            Log("merchant_privateKey", "***");

            if (string.IsNullOrEmpty(securityClass.RsaPrivateKey))
                throw new Exception("Completati  Web.config/configuration/po/merchant/privateKey sau Po.merchant_privateKey");

            // Recovers the AES key that the next step needs to decrypt f_relay_message.
            string rand_aes_key = securityClass.Decrypt(f_crypt_message);
            Log("rand_aes_key", "***");

            BelleTec.Security aesClass = new BelleTec.Security();
            aesClass.Algorithm = "rijndael-128";
            aesClass.AesKey = rand_aes_key;
            aesClass.Iv = merchant_ivItsn;
            Log("merchant_ivItsn", merchant_ivItsn);
            aesClass.HexEncode = true;

            // The IV is checked after assignment, so an unset value gives the configuration
            // message before Decrypt runs.
            if (string.IsNullOrEmpty(aesClass.Iv))
                throw new Exception("Completati  Web.config/configuration/po/merchant/ivItsn sau Po.merchant_ivItsn");

            string f_relay_message_decrypt = aesClass.Decrypt(f_relay_message);
            Log("f_relay_message_decrypt", f_relay_message_decrypt);

            XmlDocument XmlDoc = new XmlDocument();
            try
            {
                XmlDoc.LoadXml(removeCdata(f_relay_message_decrypt));
            }
            catch(Exception e)
            {
                throw e;
            }

            if (string.IsNullOrEmpty(ValidationResponseSchemaUrl))
                throw new Exception("Completati Web.config/configuration/po/schemas/actiune_efectuata/response sau Po.schemas_actiune_response");

            // Mapping happens only after ValidareXML has returned for the response schema.
            this.ValidareXML(XmlDoc, ValidationResponseSchemaUrl);
            Log("f_relay_message_decrypt_validation", "true");
            return Response(XmlDoc.DocumentElement);
        }

        public po_relay_response SoapResponse(string XmlString)
        {
            XmlDocument XmlDoc = new XmlDocument();
            // Unlike Response, the SOAP reply is not decrypted; it only goes through removeCdata
            // before parsing.
            XmlDoc.LoadXml(removeCdata(XmlString));

            po_relay_response po_relay_response = new po_relay_response();
            // Validation is called on the new object with the SOAP response schema set in the
            // constructor, and then the same object is filled from the root element.
            po_relay_response.ValidareXML(XmlDoc, ValidationSoapResponseSchemaUrl);
            po_relay_response.FromXml(po_relay_response, XmlDoc.DocumentElement);
            return po_relay_response;
        }
    }
}
