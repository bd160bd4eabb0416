/*
 * Holds the fields of an authorization response as string properties on an XmlNodeBase node. Each
 * property reads and writes its own private backing field with no checks or conversion. The f_
 * properties carry order data such as login, website, timestamp, order number, action, amount and
 * currency, and the x_ properties carry response codes, reason text, authorization code and
 * transaction id. Every backing field starts as an empty string, so an unset property reads as ""
 * rather than null.
 */
using Po.Requests.Abstract;

namespace Po.Requests.Authorization.Objects
{
    public partial class po_auth_response : XmlNodeBase
    {

        /// <summary>
        /// Starting at "" means a caller reading f_login before it is set gets an empty string; the
        /// setter stores whatever it is given, so null can still be assigned later.
        /// </summary>
        private string _f_login = "";
        public string f_login
        {
            get { return _f_login; }
            set { this._f_login = value; }
        }

        private string _f_website = "";
        public string f_website
        {
            get { return _f_website; }
            set { this._f_website = value; }
        }

        private string _f_test_request = "";
        public string f_test_request
        {
            get { return _f_test_request; }
            set { this._f_test_request = value; }
        }

        private string _f_timestamp = "";
        public string f_timestamp
        {
            get { return _f_timestamp; }
            set { this._f_timestamp = value; }
        }

        private string _f_order_number = "";
        public string f_order_number
        {
            get { return _f_order_number; }
            set { this._f_order_number = value; }
        }

        private string _f_action = "";
        public string f_action
        {
            get { return _f_action; }
            set { this._f_action = value; }
        }

        /// <summary>
        /// The amount is stored as text exactly as set, with no numeric parsing, format check or
        /// range check.
        /// </summary>
        private string _f_amount = "";
        public string f_amount
        {
            get { return _f_amount; }
            set { this._f_amount = value; }
        }

        private string _f_currency = "";
        public string f_currency
        {
            get { return _f_currency; }
            set { this._f_currency = value; }
        }

        /// <summary>
        /// The response fields below hold codes and text as plain strings; no set of allowed codes
        /// is enforced here.
        /// </summary>
        private string _x_response_code = "";
        public string x_response_code
        {
            get { return _x_response_code; }
            set { this._x_response_code = value; }
        }

        private string _x_response_reason_code = "";
        public string x_response_reason_code
        {
            get { return _x_response_reason_code; }
            set { this._x_response_reason_code = value; }
        }

        private string _x_response_reason_text = "";
        public string x_response_reason_text
        {
            get { return _x_response_reason_text; }
            set { this._x_response_reason_text = value; }
        }

        private string _x_auth_code = "";
        public string x_auth_code
        {
            get { return _x_auth_code; }
            set { this._x_auth_code = value; }
        }

        private string _x_action_code = "";
        public string x_action_code
        {
            get { return _x_action_code; }
            set { this._x_action_code = value; }
        }

        /// <summary>
        /// Like the other fields, the transaction id stays a string and defaults to "".
        /// </summary>
        private string _x_trans_id = "";
        public string x_trans_id
        {
            get { return _x_trans_id; }
            set { this._x_trans_id = value; }
        }
    }
}
