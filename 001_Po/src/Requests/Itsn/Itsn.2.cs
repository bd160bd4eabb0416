using Po.Requests.Abstract;
using Po.Requests.Itsn.Objects;
using System;
using System.Xml;

namespace Po.Requests.Itsn
{
    /// <summary>
    /// Handles instant transaction status notifications: it parses the gateway message into po_itsn
    /// and builds the merchant acknowledgement.
    /// </summary>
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

        /// <summary>
        /// Converts the relay message node into a po_itsn; fields missing from the node stay null.
        /// </summary>
        protected override XmlNodeBase Response(XmlNode f_relay_message)
        {
            po_itsn response = new po_itsn();
            response.FromXml(response, f_relay_message);
            return response;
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
