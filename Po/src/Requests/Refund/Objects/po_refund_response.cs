/*
 * Holds the fields of a refund response: error code and reason, response code, transaction id and
 * amount. Every property wraps a private field set to an empty string, so a field that is never
 * assigned reads as empty, not null, and callers can compare it without a null check.
 */
using Po.Requests.Abstract;
using System.Xml.Serialization;

namespace Po.Requests.Refund.Objects
{
    public class po_refund_response : XmlNodeBase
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

        /// <summary>
        /// The amount is kept as a string, and nothing here parses it or checks it as a number.
        /// </summary>
        private string _f_amount = "";

        public string f_amount
        {
            get
            {
                return _f_amount;
            }
            set
            {
                _f_amount = value;
            }
        }
    }
}
