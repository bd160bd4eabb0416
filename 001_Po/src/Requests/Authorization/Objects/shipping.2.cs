using Po.Requests.Abstract;

namespace Po.Requests.Authorization.Objects
{
    /// <summary>
    /// Shipping charge shown in the cart; price and VAT are kept as unparsed strings.
    /// </summary>
    public class shipping : XmlNodeBase
    {
        private string __name;
        private string __price;
        private string __pimg;
        private string __vat;

        public string name { get => __name; set => __name = value; }
        public string price { get => __price; set => __price = value; }
        public string pimg { get => __pimg; set => __pimg = value; }
        public string vat { get => __vat; set => __vat = value; }
    }
}
