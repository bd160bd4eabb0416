using System;
using System.Xml;
using Po.Requests.Abstract;
using Po.Requests.Authorization.Objects;

namespace Po.Requests.Authorization
{
    /// <summary>
    /// Authorization-only request; the constructor fills defaults from the Po settings, and callers
    /// set order, amount and nested details before calling Request.
    /// </summary>
    public class Authorization : RequestBase
    {
        public string f_sequence { get; set; }
        public string f_login { get; set; }
        public string f_website { get; set; }
        public string f_test_request { get; set; }
        public string f_timestamp { get; set; }
        public string f_action { get; set; }
        public string f_order_number { get; set; }
        public string f_amount { get; set; }
        public string f_currency { get; set; }
        public string f_auth_minutes { get; set; }
        public string f_language { get; set; }
        public string f_rate { get; set; }
        public string f_customer_ip { get; set; }
        public string f_order_string { get; set; }
        public card_holder_info card_holder_info
        {
            get { return _card_holder_info; }
            set { _card_holder_info = value; }
        }
        public customer_info customer_info
        {
            get { return _customer_info; }
            set { _customer_info = value; }
        }
        public f_order_cart f_order_cart
        {
            get { return _f_order_cart; }
            set { _f_order_cart = value; }
        }
        public shipping_info shipping_info
        {
            get { return _shipping_info; }
            set { _shipping_info = value; }
        }
        public transaction_relay_response transaction_relay_response
        {
            get { return _transaction_relay_response; }
            set { _transaction_relay_response = value; }
        }
        public merchants_fields merchants_fields
        {
            get { return _merchants_fields; }
            set { _merchants_fields = value; }
        }
        private customer_info _customer_info = new customer_info();
        private card_holder_info _card_holder_info = new card_holder_info();
        private f_order_cart _f_order_cart = new f_order_cart();
        private shipping_info _shipping_info = new shipping_info();
        private transaction_relay_response _transaction_relay_response = new transaction_relay_response();
        private merchants_fields _merchants_fields = new merchants_fields();

        public Authorization()
        {
            f_login = Po.merchant_f_login;
            ValidationF_MessageSchemaUrl = Po.schemas_authorization_f_message;
            ValidationResponseSchemaUrl = Po.schemas_authorization_response;
            ValidationResponseSchemaUrlAuth = Po.schemas_authorization_url_response;
            ValidationSoapResponseSchemaUrl = Po.schemas_authorization_soap_response;
            // Action 2 selects authorization only, matching the "auth-only" SOAP action.
            f_action = "2";//Only autorization
            XmlNodeName = "po_auth_request";
            SoapAction = "auth-only";
            // Returns a value in [1, 999] because the upper bound of Random.Next is exclusive;
            // each call seeds a new Random, so quick successive calls can repeat.
            f_sequence = rand(1, 1000);
            f_website = f_login;
            // The timestamp is taken at construction using the local time and offset, for example
            // 2024-01-31T14:05:09+02:00.
            f_timestamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
        }

        public string rand(int min, int max)
        {
            Random random = new Random();
            return random.Next(min, max).ToString();
        }
        protected override XmlNodeBase Response(XmlNode f_relay_message)
        {

            po_auth_response response = new po_auth_response();
            response.FromXml(response, f_relay_message);
            return response;
        }
        /// <summary>
        /// Parses the gateway's relayed SOAP reply into po_relay_response after validating it
        /// against the SOAP response schema.
        /// </summary>
        public po_relay_response SoapResponse(string XmlString)
        {
 
            XmlDocument response = new XmlDocument();
            response.XmlResolver = null;
            response.LoadXml(removeCdata(XmlString));
            po_relay_response response_ = new po_relay_response();
            response_.ValidareXML(response, this.ValidationSoapResponseSchemaUrl);
            response_.FromXml(response_, response.DocumentElement);
            return response_;
        }
    }
}
