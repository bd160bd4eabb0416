using System;
using Po.Requests.Abstract;

namespace Po.Requests.Query
{
    /// <summary>
    /// Transaction status query sent as po_query, using SOAP action "query".
    /// </summary>
    public class Query : RequestBase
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
            // Assigned last, so the website mirrors the configured login.
            f_website = f_login;
        }
    }
}
