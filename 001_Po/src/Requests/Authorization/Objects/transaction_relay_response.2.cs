using Po.Requests.Abstract;

namespace Po.Requests.Authorization.Objects
{
    /// <summary>
    /// Relay settings for an authorization.
    /// </summary>
    public class transaction_relay_response : XmlNodeBase
    {
        private string __f_relay_response_url;
        private string __f_relay_method;
        private string __f_post_declined;
        private string __f_relay_handshake;

        public string f_relay_response_url { get => __f_relay_response_url; set => __f_relay_response_url = value; }
        public string f_relay_method { get => __f_relay_method; set => __f_relay_method = value; }
        public string f_post_declined { get => __f_post_declined; set => __f_post_declined = value; }
        public string f_relay_handshake { get => __f_relay_handshake; set => __f_relay_handshake = value; }

        /// <summary>
        /// Every field is taken from the merchant values on Po when the object is built; a later
        /// change on Po does not update instances that already exist.
        /// </summary>
        public transaction_relay_response()
        {
            this.f_relay_response_url = Po.merchant_relay_response_f_relay_response_url;
            this.f_relay_method = Po.merchant_relay_response_f_relay_method;
            this.f_post_declined = Po.merchant_relay_response_f_post_declined;
            this.f_relay_handshake = Po.merchant_relay_response_f_relay_handshake;
        }

    }
}
