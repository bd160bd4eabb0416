/*
 * Sets up a payment status query. The constructor selects the query message and response schemas
 * and stamps the current local time with its offset. It sets the action code "0", the SOAP action
 * and XmlNodeName, and starts with x_request_payment_token at 0. The class also declares
 * IValidatableObject, so a DataAnnotations validator will call Validate on it.
 */
using Po.Requests.Abstract;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Xml;

namespace Po.Requests.Query
{
	public class Query : RequestBase, IValidatableObject
	{
		[Range(1, 2)]
		public string f_login { get; set; }

		public string f_website { get; set; }
		public string f_action { get; set; }
		public string f_timestamp { get; set; }
		public string f_order_number { get; set; }
		public string x_trans_id { get; set; }

		[Range(1, 2)]
		public long x_request_payment_token { get; set; }

		public Query() : base()
		{
			this.ValidationF_MessageSchemaUrl = Po.schemas_query_f_message;
			this.ValidationResponseSchemaUrl = Po.schemas_query_response;
			f_timestamp = System.DateTime.Now.ToString("yyyy-MM-ddThh:mm:sszzz");
			f_action = "0";
			SoapAction = "query";
			XmlNodeName = "po_query";
			x_request_payment_token = 0;
		}

		protected override XmlNodeBase Response(XmlNode f_relay_message)
		{
			throw new NotImplementedException();
		}

		public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
		{
			throw new NotImplementedException();
		}
	}
}
