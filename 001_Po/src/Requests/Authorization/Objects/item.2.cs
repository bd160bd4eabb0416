using Po.Requests.Abstract;

namespace Po.Requests.Authorization.Objects
{
    /// <summary>
    /// One cart line. Quantity, price and VAT are kept as strings, so no numeric check or rounding
    /// happens here; callers must format them as the gateway expects.
    /// </summary>
    public class item : XmlNodeBase
    {
        private string __prodid;
        private string __name;
        private string __description;
        private string __qty;
        private string __itemprice;
        private string __vat;
        private string __stamp;
        private string __prodtype_id;

        /// <summary>
        /// Unset fields remain null.
        /// </summary>
        public string prodid { get => __prodid; set => __prodid = value; }
        public string name { get => __name; set => __name = value; }
        public string description { get => __description; set => __description = value; }
        public string qty { get => __qty; set => __qty = value; }
        public string itemprice { get => __itemprice; set => __itemprice = value; }
        public string vat { get => __vat; set => __vat = value; }
        public string stamp { get => __stamp; set => __stamp = value; }
        public string prodtype_id { get => __prodtype_id; set => __prodtype_id = value; }
    }
}
