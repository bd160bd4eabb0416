using Po.Requests.Abstract;

namespace Po.Requests.Authorization.Objects
{
    /// <summary>
    /// Relay response as the merchant receives it: a relay message, its encrypted form and the
    /// merchant SOAP tag.
    /// </summary>
    public class po_relay_response : XmlNodeBase
    {
        private string __f_relay_message;
        private string __f_crypt_message;
        private string __merchant_SoapTag;

        public string f_relay_message { get => __f_relay_message; set => __f_relay_message = value; }
        public string f_crypt_message { get => __f_crypt_message; set => __f_crypt_message = value; }
        public string merchant_SoapTag { get => __merchant_SoapTag; set => __merchant_SoapTag = value; }
    }
}
