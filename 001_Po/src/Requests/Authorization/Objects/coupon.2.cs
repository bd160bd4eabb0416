using Po.Requests.Abstract;

namespace Po.Requests.Authorization.Objects
{
    /// <summary>
    /// A cart coupon; each property maps to a child element with the same name.
    /// </summary>
    public class coupon:XmlNodeBase
	{
        public string key { get; set; }
        public string value { get; set; }
        public string percent { get; set; }
        public string workingname { get; set; }
        public string type { get; set; }
        public string scop { get; set; }
        public string vat { get; set; }
    }
}
