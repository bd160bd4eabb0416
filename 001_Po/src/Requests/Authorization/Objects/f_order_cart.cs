using System.Collections.Generic;

namespace Po.Requests.Authorization.Objects
{
    public class f_order_cart : Abstract.XmlNodeBase
    {
        private List<item> _item = new List<item>();
        private List<coupon> _coupon = new List<Objects.coupon>();
        private shipping _shipping = new Objects.shipping();

        /// <summary>
        /// Toate produsele care se cumpara (cumparate sunt continut in cosul de cumparaturi)
        /// </summary>
        public List<item> item
        {
            get { return _item; }
            set { _item = value; }
        }

        public List<coupon> coupon
        {
            get { return _coupon; }
            set { _coupon = value; }
        }

        /// <summary>
        /// Informatii de posta
        /// </summary>
        public shipping shipping
        {
            get { return _shipping; }
            set { _shipping = value; }
        }
    }
}
