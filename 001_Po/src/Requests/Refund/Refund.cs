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

		public Refund() : base()
		{
			this.ValidationF_MessageSchemaUrl = Po.schemas_refund_f_message;
			this.ValidationResponseSchemaUrl = Po.schemas_refund_response;
			f_timestamp = System.DateTime.Now.ToString("yyyy-MM-ddThh:mm:sszzz");
			f_action = "1";
			SoapAction = "refund";
			XmlNodeName = "po_refund";
		}

		protected override XmlNodeBase Response(XmlNode f_relay_message)
		{
			throw new NotImplementedException();
		}
	}
}
