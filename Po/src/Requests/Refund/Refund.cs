/*
 * Sets up a refund request. The constructor selects the refund message and response schemas and
 * stamps the current local time with its UTC offset. It also fixes the action code to "1" and sets
 * SoapAction and XmlNodeName for the call.
 */
using Po.Requests.Abstract;
using System;
using System.Xml;

namespace Po.Requests.Refund
{
	public class Refund : RequestBase
	{
        private string _f_login;
        private string _f_website;
        private string _f_action;
        private string _f_timestamp;
        private string _f_order_number;
        private string _x_trans_id;
        private string _f_amount;

        public string f_login { get => _f_login; set => _f_login = value; }
        public string f_website { get => _f_website; set => _f_website = value; }
        public string f_action { get => _f_action; set => _f_action = value; }
        public string f_timestamp { get => _f_timestamp; set => _f_timestamp = value; }
        public string f_order_number { get => _f_order_number; set => _f_order_number = value; }
        public string x_trans_id { get => _x_trans_id; set => _x_trans_id = value; }
        public string f_amount { get => _f_amount; set => _f_amount = value; }

        /// <summary>
        /// Login, schemas and timestamp are set when the object is built; the timestamp stays fixed
        /// while the instance is reused.
        /// </summary>
        public Refund() : base()
        {
            f_login = Po.merchant_f_login;
            ValidationF_MessageSchemaUrl = Po.schemas_refund_f_message;
            ValidationResponseSchemaUrl = Po.schemas_refund_response;
            f_timestamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");

            // Action "1" marks a refund; Query uses "0".
            f_action = "1";
            SoapAction = "refund";
            XmlNodeName = "po_refund";
            // The website defaults to the login.
            f_website = f_login;

        }

		protected override XmlNodeBase Response(XmlNode f_relay_message)
		{
			throw new NotImplementedException();
		}
	}
}
