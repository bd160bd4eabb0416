/*
 * Builds a settle request on RequestBase. The constructor presets the login, website, timestamp,
 * action, schemas and node and SOAP names, callers set the order, transaction and shipping fields,
 * and Response maps the relayed XML node to a po_settle_response.
 */
using Po.Requests.Abstract;
using Po.Requests.Settle.Objects;
using System;
using System.Xml;

namespace Po.Requests.Settle
{
    public class Settle : RequestBase
    {

        #region Properties
        public string f_login { get; set; }
        public string f_website { get; set; }
        public string f_action { get; set; }
        public string f_timestamp { get; set; }
        public string f_order_number { get; set; }
        public string x_trans_id { get; set; }
        public string f_shipping_company { get; set; }
        public string f_awb { get; set; }
        #endregion

        public Settle()
        {
            f_login = Po.merchant_f_login;
            ValidationF_MessageSchemaUrl = Po.schemas_settle_f_message;
            ValidationResponseSchemaUrl = Po.schemas_settle_response;
            // Local time with its UTC offset (the zzz part, such as +02:00), taken once when the
            // object is created.
            f_timestamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
            f_action = "7";
            XmlNodeName = "po_settle";
            SoapAction = "settle";
            // Copies f_login, so it must come after f_login is assigned or f_website would stay
            // null.
            f_website = f_login;
        }

        protected override XmlNodeBase Response(XmlNode f_relay_message)
        {
            po_settle_response po_settle_response = new po_settle_response();
            po_settle_response.FromXml(po_settle_response, f_relay_message);
            return po_settle_response;
        }

    }
}
