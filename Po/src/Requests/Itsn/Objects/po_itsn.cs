/*
 * Holds the six string values of a po_itsn node, with each property a direct pass-through to its
 * backing field. Unset values are null, and nothing validates or converts them.
 */
using Po.Requests.Abstract;

namespace Po.Requests.Itsn.Objects
{
    public class po_itsn : XmlNodeBase
    {
        private string _f_login;
        private string _f_website;
        private string _f_order_number;
        private string _f_amount;
        private string _f_currency;
        private string _x_trans_id;

        public string f_login { get => _f_login; set => _f_login = value; }
        public string f_website { get => _f_website; set => _f_website = value; }
        public string f_order_number { get => _f_order_number; set => _f_order_number = value; }
        /// <summary>
        /// The amount is kept as text, so any numeric parsing, rounding or currency check must
        /// happen wherever it is read.
        /// </summary>
        public string f_amount { get => _f_amount; set => _f_amount = value; }
        public string f_currency { get => _f_currency; set => _f_currency = value; }
        /// <summary>
        /// The same x_trans_id member also appears on po_itsn_response, so a caller can copy it
        /// from one object to the other.
        /// </summary>
        public string x_trans_id { get => _x_trans_id; set => _x_trans_id = value; }
    }
}
