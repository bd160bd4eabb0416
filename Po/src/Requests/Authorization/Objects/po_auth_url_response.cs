namespace Po.Requests.Authorization.Objects
{
    /// <summary>
    /// Date primite de la PO ca urmare a cererii de autorizare (Iniţierea plății – se primeşte de la bancă un URL pentru plata)
    /// </summary>
    public class po_auth_url_response : Abstract.XmlNodeBase
    {
        private string _po_error_code = "";
        private string _po_error_reason = "";
        private string _po_redirect_url = "";

        public string po_error_code { get { return _po_error_code; } set { _po_error_code = value; } }
        public string po_error_reason { get { return _po_error_reason; } set { _po_error_reason = value; } }
        public string po_redirect_url { get { return _po_redirect_url; } set { _po_redirect_url = value; } }
        public string x_trans_id { get; set; }
    }
}
