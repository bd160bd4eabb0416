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
		public string f_login { get; set; }
		public string f_website { get; set; }
		public string f_action { get; set; }
		public string f_timestamp { get; set; }
		public string f_order_number { get; set; }
		public string x_trans_id { get; set; }
		public string f_amount { get; set; }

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
