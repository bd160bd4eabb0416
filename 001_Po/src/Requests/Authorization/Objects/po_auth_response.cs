namespace Po.Requests.Authorization.Objects
{
    /// <summary>
    /// Rezultatul unei trazactii autorizate decriptat
    /// </summary>
    public class po_auth_response : Abstract.XmlNodeBase
    {
        private string _f_login = "";
        private string _f_website = "";
        private string _f_test_request = "";
        private string _f_timestamp = "";
        private string _f_order_number = "";
        private string _f_action = "";
        private string _f_amount = "";
        private string _f_currency = "";
        private string _x_response_code = "";
        private string _x_response_reason_code = "";
        private string _x_response_reason_text = "";
        private string _x_auth_code = "";
        private string _x_action_code = "";
        private string _x_trans_id = "";
        private int _promotionid = 0;
        private shipping_info _shipping_info = new Objects.shipping_info() { };
        private customer_info _customer_info = new Objects.customer_info() { };

        public string f_login { get { return _f_login; } set { _f_login = value; } }
        public string f_website { get { return _f_website; } set { _f_website = value; } }
        public string f_test_request { get { return _f_test_request; } set { _f_test_request = value; } }
        public string f_timestamp { get { return _f_timestamp; } set { _f_timestamp = value; } }
        public string f_order_number { get { return _f_order_number; } set { _f_order_number = value; } }
        public string f_action { get { return _f_action; } set { _f_action = value; } }
        public string f_amount { get { return _f_amount; } set { _f_amount = value; } }
        public string f_currency { get { return _f_currency; } set { _f_currency = value; } }
        public string x_response_code { get { return _x_response_code; } set { _x_response_code = value; } }
        public string x_response_reason_code { get { return _x_response_reason_code; } set { _x_response_reason_code = value; } }
        public string x_response_reason_text { get { return _x_response_reason_text; } set { _x_response_reason_text = value; } }
        public string x_auth_code { get { return _x_auth_code; } set { _x_auth_code = value; } }
        public string x_action_code { get { return _x_action_code; } set { _x_action_code = value; } }
        public string x_trans_id { get { return _x_trans_id; } set { _x_trans_id = value; } }
        public int promotionid { get { return _promotionid; } set { _promotionid = value; } }

        public shipping_info shipping_info { get { return _shipping_info; } set { _shipping_info = value; } }
        public customer_info customer_info { get { return _customer_info; } set { _customer_info = value; } }
    }
}
