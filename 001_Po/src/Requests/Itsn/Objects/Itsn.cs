/*
 * Defines the decrypted notification content, po_itsn, as plain string fields, and the reply
 * object, po_itsn_response. The reply's constructor stamps the current local time with its offset,
 * so a reply carries a server timestamp even when the caller sets nothing.
 */
using Po.Requests.Abstract;
using System;
using System.Xml.Serialization;

namespace Po.Requests.Itsn.Objects
{
    public class po_itsn : XmlNodeBase
    {
        public string f_login { get; set; }
        public string f_website { get; set; }
        public string f_order_number { get; set; }
        public string f_amount { get; set; }
        public string f_currency { get; set; }
        public string x_trans_id { get; set; }
    }

    public class po_itsn_response : XmlNodeBase
    {
        public string f_response_code { get; set; }
        public string merchServerStamp { get; set; }
        public string x_trans_id { get; set; }

        public po_itsn_response()
        {
            merchServerStamp = DateTime.Now.ToString("yyyy-MM-ddThh:mm:sszzz");
        }
    }
}
