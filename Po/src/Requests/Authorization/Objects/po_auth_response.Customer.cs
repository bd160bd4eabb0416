/*
 * Adds a promotion id and shipping and customer sections to the authorization response; both
 * sections exist from construction, so their members read without null checks unless a setter
 * assigns null.
 */
namespace Po.Requests.Authorization.Objects
{
    /// <summary>
    /// Rezultatul unei trazactii autorizate decriptat
    /// </summary>
    public partial class po_auth_response : Abstract.XmlNodeBase
    {
        /// <summary>
        /// Stays 0 unless a value is set, since nothing here assigns it.
        /// </summary>
        private int _promotionid = 0;
        private shipping_info _shipping_info = new Objects.shipping_info() { };
        private customer_info _customer_info = new Objects.customer_info() { };

        public int promotionid { get { return _promotionid; } set { _promotionid = value; } }

        public shipping_info shipping_info { get { return _shipping_info; } set { _shipping_info = value; } }
        public customer_info customer_info { get { return _customer_info; } set { _customer_info = value; } }
    }
}
