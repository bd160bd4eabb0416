/*
 * Sets up a query for the payments of the date held as text in f_date. The constructor selects the
 * query-by-date message and response schemas and stamps the current local time with its offset. It
 * sets action code "0", SOAP action "query-by-date" and the same XmlNodeName value as the single
 * query.
 */
using Po.Requests.Abstract;
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml;

namespace Po.Requests.QueryByDate
{
    public class QueryByDate : RequestBase
    {
        public string f_login { get; set; }

        public string f_website { get; set; }
        public string f_action { get; set; }
        public string f_timestamp { get; set; }
        public string f_date { get; set; }

        public QueryByDate() : base()
        {
			this.ValidationF_MessageSchemaUrl = Po.schemas_query_by_date_f_message;
			this.ValidationResponseSchemaUrl = Po.schemas_query_by_date_response;
            f_timestamp = System.DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
            f_action = "0";
            SoapAction = "query-by-date";
            XmlNodeName = "po_query";
        }

        protected override XmlNodeBase Response(XmlNode f_relay_message)
        {
            throw new NotImplementedException();
        }
    }
}
