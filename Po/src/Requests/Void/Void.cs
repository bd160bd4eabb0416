/*
 * Builds a void request on RequestBase. The constructor presets the login, website, timestamp,
 * action, schemas and SOAP and node names, callers add the order number and transaction id, and
 * Response maps the relayed XML node to a po_void_response.
 */
using Po.Requests.Abstract;
using Po.Requests.Void.Objects;
using System;
using System.Xml;

namespace Po.Requests.Void
{
    public class Void : RequestBase
    {
        #region Properties
        public string f_login { get; set; }
        public string f_website { get; set; }
        public string f_action { get; set; }
        public string f_timestamp { get; set; }
        public string f_order_number { get; set; }
        public string x_trans_id { get; set; }
        #endregion


        public Void()
        {
            f_login = Po.merchant_f_login;
            ValidationF_MessageSchemaUrl = Po.schemas_void_f_message; 
            ValidationResponseSchemaUrl = Po.schemas_void_response;
            f_timestamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
            f_action = "7";
            SoapAction = "void";
            XmlNodeName = "po_void";
            // Must follow the f_login assignment, or f_website would copy null.
            f_website = f_login;
        }

        protected override XmlNodeBase Response(XmlNode f_relay_message)
        {
            po_void_response po_void_response = new po_void_response();
            // FromXml gets the new object and the node, and that same object is returned.
            po_void_response.FromXml(po_void_response, f_relay_message);
            return po_void_response;
        }
    }
}
