/*
 * Holds the content of an order cart: a list of item entries, a list of coupon entries and one
 * shipping object. All three start as fresh empty instances, so callers can add to item or coupon
 * or set shipping fields without creating them first.
 */
using Po.Requests.Abstract;
using System.Collections.Generic;

namespace Po.Requests.Authorization.Objects
{
    public class f_order_cart : XmlNodeBase
    {
        private List<item> _item = new List<item>();
        public List<item> item
        {
            get { return _item; }
            // The setter stores whatever it is given, null included, so a caller that assigns null
            // here must not later rely on the empty list default.
            set { _item = value; }
        }

        private List<coupon> _coupon = new List<coupon>();
        public List<coupon> coupon
        {
            get { return _coupon; }
            set { _coupon = value; }
        }

        private shipping _shipping = new shipping();
        public shipping shipping
        {
            get { return _shipping; }
            set { _shipping = value; }
        }
    }
}
