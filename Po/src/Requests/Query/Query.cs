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
		[Required]
		public string f_login { get; set; }

		public string f_website { get; set; }
		public string f_action { get; set; }
		public string f_timestamp { get; set; }
		public string f_order_number { get; set; }
		public string x_trans_id { get; set; }

		[Range(1, 2)]
		public long x_request_payment_token { get; set; }

        /// <summary>
        /// The schemas for the outgoing f_message and for the reply come from Po.
        /// </summary>
        public Query() : base()
        {
            f_login = Po.merchant_f_login;
            ValidationF_MessageSchemaUrl = Po.schemas_query_f_message;
            ValidationResponseSchemaUrl = Po.schemas_query_response;

            // Local time with offset, fixed when the object is built; a reused instance keeps its
            // first timestamp.
            f_timestamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");

            // Action "0" marks a query; Refund uses "1".
            f_action = "0";
            SoapAction = "query";
            XmlNodeName = "po_query";
            x_request_payment_token = 0;
            // Assigned last, so the website mirrors the configured login.
            f_website = f_login;
        }

		protected override XmlNodeBase Response(XmlNode f_relay_message)
		{
			throw new NotImplementedException();
		}

		public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
		{
			yield break;
		}
	}
}
