using Po.Requests.Abstract;

namespace Po.Requests.Refund.Objects
{
    /// <summary>
    /// Reply to a refund request; like the settle and void replies, but also carries the amount.
    /// Every field starts as an empty string, so an absent element reads as "" rather than null.
    /// </summary>
    public class po_refund_response : XmlNodeBase
    {
        #region Properties
        private string _po_error_code = "";
        private string _po_error_reaseon = "";
        private string _x_response_code = "";
        private string _x_trans_id = "";
        private string _f_amount = "";
        public string po_error_code { get => _po_error_code; set => _po_error_code = value; }
        public string po_error_reason { get => _po_error_reaseon; set => _po_error_reaseon = value; }
        public string x_response_code { get => _x_response_code; set => _x_response_code = value; }
        public string x_trans_id { get => _x_trans_id; set => _x_trans_id = value; }
        public string f_amount { get => _f_amount; set => _f_amount = value; }
        #endregion
    }
}
