/*
 * Pairs an order number string with a tranzaction object. The tranzaction starts as a new
 * instance, so its members can be reached without a null check unless a caller assigns null.
 */
using Po.Requests.Abstract;

namespace Po.Requests.Query.Objects
{
    public class order : XmlNodeBase
    {
        private string _f_order_number;
        public string f_order_number
        {
            get { return _f_order_number; }
            set { this._f_order_number = value; }
        }

        private tranzaction _tranzaction = new tranzaction();

        public tranzaction tranzaction
        {
            get { return _tranzaction; }
            set { this._tranzaction = value; }
        }
    }
}
