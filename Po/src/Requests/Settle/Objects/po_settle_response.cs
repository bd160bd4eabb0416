/*
 * Holds the fields of a settle response: an error code and reason, a response code and a
 * transaction id. Each string property wraps a private field that starts as an empty string, so a
 * value never assigned reads back as empty rather than null. As an XmlNodeBase it can be filled
 * through FromXml like the other response objects.
 */
using Po.Requests.Abstract;
using System.Xml.Serialization;

namespace Po.Requests.Settle.Objects
{
    public class po_settle_response : XmlNodeBase
    {
        private string _po_error_code = "";
        public string po_error_code
        {
            get
            {
                return _po_error_code;
            }
            set
            {
                _po_error_code = value;
            }
        }

        private string _po_error_reason = "";
        public string po_error_reason
        {
            get
            {
                return _po_error_reason;
            }
            set
            {
                _po_error_reason = value;
            }
        }

        private string _x_response_code = "";
        public string x_response_code
        {
            get
            {
                return _x_response_code;
            }
            set
            {
                _x_response_code = value;
            }
        }

        private string _x_trans_id = "";
        public string x_trans_id
        {
            get
            {
                return _x_trans_id;
            }
            set
            {
                _x_trans_id = value;
            }
        }
    }
}
