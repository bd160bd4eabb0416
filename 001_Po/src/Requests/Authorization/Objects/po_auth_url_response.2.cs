using Po.Requests.Abstract;

namespace Po.Requests.Authorization.Objects
{
    /// <summary>
    /// Reply to an authorization that returns a redirect URL or an error code and reason; all three
    /// default to "".
    /// </summary>
    public class po_auth_url_response : XmlNodeBase
    {
        private string _po_error_code = "";
        public string po_error_code
        {
            get { return _po_error_code; }
            set { this._po_error_code = value; }
        }

        /// <summary>
        /// The backing field name is misspelled, but the public property name is the one that
        /// counts for the message.
        /// </summary>
        private string _po_error_reaseon = "";
        public string po_error_reason
        {
            get { return _po_error_reaseon; }
            set { this._po_error_reaseon = value; }
        }

        private string _po_redirect_url = "";
        public string po_redirect_url
        {
            get { return _po_redirect_url; }
            set { this._po_redirect_url = value; }
        }
    }
}
