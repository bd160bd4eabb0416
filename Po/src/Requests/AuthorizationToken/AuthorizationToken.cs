using System;
using System.ComponentModel.DataAnnotations;
using System.Xml;
using Po.Requests.Abstract;
using Po.Requests.AuthorizationToken.Objects;

namespace Po.Requests.AuthorizationToken
{
    public class AuthorizationToken : RequestBase
    {
        /// <summary>
        /// login account
        /// - ID: Identificator al contului spre care se vor trimite platile. ID-ul se transmite obligatoriu prin f_login sau x_login.
        /// </summary>
        [Required]
        public string f_login { get; set; }

        /// <summary>
        /// website
        /// - Site web: Locatia magazinului online
        /// </summary>
        [Required]
        public string f_website { get; set; }

        /// <summary>
        /// Action code
        /// -Tipul de tranzactie: 25 - plata pe baza de token
        /// </summary>
        [Required]
        [Range(25,25)]
        public int f_action { get; set; }

        /// <summary>
        /// Timestamp
        /// - Timestamp: Data si ora de cand s-a initializat plata. Timestamp:yyyy-mm-ddThh:mm:ss
        /// </summary>
        [Required]
        public string f_timestamp { get; set; }

        /// <summary>
        /// Order String or Order number
        /// - Numar de comanda: E recomandat ca in acest string sa fie salvate informatii despre locul unde a fost achitata comanda (descriere tranzactie)
        /// </summary>
        [Required]
        [StringLength(250)]
        public string f_order_string { get; set; }

        /// <summary>
        /// new v8
        /// Identificator unic al tranzactiei.
        /// </summary>
        [Required]
        public string f_order_number { get; set; }

        /// <summary>
        /// new v8
        ///  Referință de plată sau ID tranzacție unic de la bancă.
        /// </summary>
        [Required]
        public long x_trans_id { get; set; }

        /// <summary>
        /// Amount - Valoarea tranzactiei
        /// </summary>
        [Required]
        [RegularExpression(@"\d+(\.\d{1,2})?")]
        public string f_amount { get; set; }

        /// <summary>
        /// - Moneda: RON - moneda nationala, EUR, USD
        /// </summary>
        [Required]
        [RegularExpression(@"((R|r)(O|o)(N|n))|((U|u)(S|s)(D|d))|((E|e)(U|u)(R|r))")]
        public string f_currency { get; set; }

        /// <summary>
        /// Limba: ro, en, hu, it, fr, de, es
        /// </summary>
        [Required]
        [RegularExpression(@"((E|e)(N|n))|((R|r)(O|o))|((H|h)(U|u))|((I|i)(T|t))|((F|f)(R|r))|((D|d)(E|e))|((E|e)(S|s))")]
        public string f_language { get; set; }

        /// <summary>
        /// (optional)
        /// Se trimite IP-ul clientului
        /// -IP client: IP-ul de pe care se face plata
        /// </summary>
        public string f_customer_ip { get; set; }

        /// <summary>
        /// Daca se face testul platilor sau daca e tranzactie reala
        /// 1 - TEST
        /// 0 - LIVE
        /// </summary>
        [Required]
        [Range(0, 1)]
        public int f_test_request { get; set; }

        /// <summary>
        /// Token asociat cardului, cu scopul de a obtine o autorizare pe baza de token, diferita de autorizarea pe baza de date carduri introduse de cumparator
        /// </summary>
        [Required]
        [StringLength(1500)]
        public string x_payment_token { get; set; }

        public AuthorizationToken()
        {
            ValidationF_MessageSchemaUrl = Po.schemas_authorization_f_message_token;
            ValidationResponseSchemaUrl = Po.schemas_authorization_response_token;
            XmlNodeName = "po_payment_sale_by_token";
            SoapAction = "sale-by-token";
            f_action = 25;
            f_timestamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
            f_currency = "RON";
            f_language = "ro";
            f_test_request = 1;
        }

        protected override XmlNodeBase Response(XmlNode f_relay_message)
        {
            Objects.po_auth_by_token_response po_response = new Objects.po_auth_by_token_response();
            po_response.FromXml(po_response, f_relay_message);
            return po_response;
        }

        public override XmlNodeBase Response(string f_relay_message, string f_crypt_message)
        {
            log_action = "authorization_response";
            if (string.IsNullOrEmpty(f_relay_message))
            {
                throw new Exception("Decriptare raspuns - nu se primeste [f_relay_message]");
            }

            if (string.IsNullOrEmpty(f_crypt_message))
            {
                throw new Exception("Decriptare raspuns - nu se primeste [f_crypt_message]");
            }

            Log("f_relay_message", f_relay_message);
            Log("f_crypt_message", f_crypt_message);

            ////DECRYPT RESPONSE
            BelleTec.Security decrypt_rsa = new BelleTec.Security();
            decrypt_rsa.Algorithm = "rsa";
            decrypt_rsa.RsaPrivateKey = merchant_privateKey;

            if (string.IsNullOrEmpty(decrypt_rsa.RsaPrivateKey))
            {
                throw new Exception("Completati  Web.config/configuration/po/merchant/privateKey sau Po.merchant_privateKey");
            }

            string rand_aes_key = decrypt_rsa.Decrypt(f_crypt_message);
            //// END 

            //// DECODE RESPONSE
            BelleTec.Security decrypt_aes = new BelleTec.Security();
            decrypt_aes.Algorithm = "rijndael-128";
            decrypt_aes.AesKey = rand_aes_key;
            decrypt_aes.Iv = merchant_ivItsn;
            Log("merchant_ivItsn", merchant_ivItsn);
            decrypt_aes.HexEncode = true;

            if (string.IsNullOrEmpty(decrypt_aes.Iv))
            {
                throw new Exception("Completati  Web.config/configuration/po/merchant/ivItsn sau Po.merchant_ivItsn");
            }

            string f_relay_message_decrypt = decrypt_aes.Decrypt(f_relay_message);
            Log("f_relay_message_decrypt", f_relay_message_decrypt);

            XmlDocument po_message = new XmlDocument();
            try
            {
                po_message.LoadXml(removeCdata(f_relay_message_decrypt));
            }
            catch (Exception ex)
            {
                throw ex;
            }

            if (string.IsNullOrEmpty(ValidationResponseSchemaUrl))
            {
                throw new Exception("Completati Web.config/configuration/po/schemas/actiune_efectuata/response sau Po.schemas_actiune_response");
            }

            ValidareXML(po_message, ValidationResponseSchemaUrl);
            Log("f_relay_message_decrypt_validation", "true");
            //// END DECODE RESPONSE

            return Response(po_message.DocumentElement);
        }
    }
}
