/*
 * Handles an incoming transaction notification and builds the reply. Response(string, string)
 * RSA-decrypts f_crypt_message with the merchant private key to recover an AES key. It then
 * decrypts f_relay_message with that key and the configured IV, passes the result through
 * removeCdata, parses it, validates it against the notification schema and maps the root element
 * into po_itsn. ItsnResponse builds the acknowledgement document. The key must be recovered before
 * the body can be decrypted.
 */
using Po.Requests.Abstract;
using Po.Requests.Itsn.Objects;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Po.Requests.Itsn
{
    public class Itsn : RequestBase
    {
        private string _f_login;
        private string _f_website;
        private string _f_action;
        private string _f_timestamp;
        private string _f_order_number;
        private string _x_trans_id;

        public string f_login { get => _f_login; set => _f_login = value; }
        public string f_website { get => _f_website; set => _f_website = value; }
        public string f_action { get => _f_action; set => _f_action = value; }
        public string f_timestamp { get => _f_timestamp; set => _f_timestamp = value; }
        public string f_order_number { get => _f_order_number; set => _f_order_number = value; }
        public string x_trans_id { get => _x_trans_id; set => _x_trans_id = value; }

        /// <summary>
        /// The timestamp is the local time with its UTC offset, e.g. 2020-01-31T14:05:09+02:00,
        /// fixed when the object is built.
        /// </summary>
        public Itsn() : base()
        {
            f_login = Po.merchant_f_login;
            ValidationResponseSchemaUrl = Po.schemas_itsn;
            f_timestamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
            XmlNodeName = "po_query";
            // Set after f_login, so the website starts equal to the login.
            f_website = f_login;

        }

        protected override XmlNodeBase Response(XmlNode f_relay_message)
        {
            po_itsn po_itsn = new po_itsn();
            po_itsn.FromXml(po_itsn, f_relay_message);
            return po_itsn;
        }

        public override XmlNodeBase Response(string f_relay_message, string f_crypt_message)
        {
            log_action = "itsn";

            // Both inputs are required; a null or empty value stops processing before any logging
            // or decryption.
            if (string.IsNullOrEmpty(f_relay_message))
                throw new Exception("Decriptare raspuns - nu se primeste [f_itsn_message]");

            if (string.IsNullOrEmpty(f_crypt_message))
                throw new Exception("Decriptare raspuns - nu se primeste [f_crypt_message]");

            Log("f_relay_message", f_relay_message);
            Log("f_crypt_message", f_crypt_message);

            BelleTec.Security securityClass = new BelleTec.Security();
            securityClass.Algorithm = "rsa";
            securityClass.RsaPrivateKey = merchant_privateKey;
            Log("merchant_privateKey", "***");

            // Checked after assignment, so a missing configured key fails with a message naming
            // the configuration path instead of failing inside Decrypt.
            if (string.IsNullOrEmpty(securityClass.RsaPrivateKey))
                throw new Exception("Completati  Web.config/configuration/po/merchant/privateKey sau Po.merchant_privateKey");

            // f_crypt_message carries the AES key for this message, encrypted to the merchant RSA
            // key.
            string rand_aes_key = securityClass.Decrypt(f_crypt_message);
            Log("rand_aes_key", "***");

            BelleTec.Security aesClass = new BelleTec.Security();
            aesClass.Algorithm = "rijndael-128";
            aesClass.AesKey = rand_aes_key;
            aesClass.Iv = merchant_ivItsn;
            Log("merchant_ivItsn", merchant_ivItsn);
            aesClass.HexEncode = true;

            // The IV must be configured; it is checked before Decrypt, so a missing value gives
            // the configuration message.
            if (string.IsNullOrEmpty(aesClass.Iv))
                throw new Exception("Completati  Web.config/configuration/po/merchant/ivItsn sau Po.merchant_ivItsn");

            string f_itsn_message_decrypt = aesClass.Decrypt(f_relay_message);
            Log("f_relay_message_decrypt", f_itsn_message_decrypt);

            XmlDocument XmlDoc = new XmlDocument();
            try
            {
                // A parse failure is logged with its message and rethrown to the caller.
                XmlDoc.LoadXml(removeCdata(f_itsn_message_decrypt));
            }
            catch(Exception e)
            {
                Log("Error", e.Message);
                throw e;
            }

            if (string.IsNullOrEmpty(ValidationResponseSchemaUrl))
                throw new Exception("Completati Web.config/configuration/po/schemas/actiune_efectuata/response sau Po.schemas_actiune_response");

            this.ValidareXML(XmlDoc, ValidationResponseSchemaUrl);
            Log("f_relay_message_decrypt_validation", "true");
            // Calls the XmlNode overload, which fills a new po_itsn from the root element.
            return Response(XmlDoc.DocumentElement);
        }

        /// <summary>
        /// Builds the acknowledgement document: a UTF-8 standalone declaration followed by a
        /// po_itsn_response root.
        /// </summary>
        public XmlDocument ItsnResponse(string f_response_code, string x_trans_id)
        {
            po_itsn_response itsn = new po_itsn_response();

            itsn.f_response_code = f_response_code;
            // Overwrites the stamp taken in the constructor, so it records the time this reply is
            // built.
            itsn.merchServerStamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
            itsn.x_trans_id = x_trans_id;

            XmlDocument xml = new XmlDocument();
            XmlNode node = itsn.ToXml(itsn, xml);
            // The declaration must be appended before the root element, because XmlDocument
            // requires it to come first.
            xml.AppendChild(xml.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
            xml.AppendChild(node);


            return xml;
        }
    }
}
