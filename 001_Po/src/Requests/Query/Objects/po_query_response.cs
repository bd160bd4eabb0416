using Po.Requests.Abstract;

namespace Po.Requests.Query.Objects
{
    /// <summary>
    /// Query reply. The error fields default to "", and the order node is created up front so
    /// callers can navigate into it without null checks.
    /// </summary>
    public class po_query_response : XmlNodeBase
    {
        private string _po_error_code = "";
        public string po_error_code
        {
            get { return _po_error_code; }
            set { this._po_error_code = value; }
        }

        private string _po_error_reaseon = "";
        public string po_error_reason
        {
            get { return _po_error_reaseon; }
            set { this._po_error_reaseon = value; }
        }

        private order _order = new order();
        public order order
        {
            get { return _order; }
            set { this._order = value; }
        }
    }
}
