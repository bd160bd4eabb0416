/*
 * Prepares a transaction relay response node whose four relay settings start from static merchant
 * configuration values on Po.
 */
using Po.Requests.Abstract;

namespace Po.Requests.Authorization.Objects
{
    public partial class transaction_relay_response : XmlNodeBase
    {
        /// <summary>
        /// Each new instance copies the current Po values, so changing those statics later does not
        /// affect objects that already exist.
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
