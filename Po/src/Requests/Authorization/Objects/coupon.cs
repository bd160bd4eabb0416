/*
 * Describes one coupon. key and workingname cut any assigned text longer than 249 characters to
 * its first 249, so a 300-character key is stored as 249 characters. Assigning null to either
 * throws NullReferenceException because Length is read first. The other fields are stored as
 * given.
 */
using Po.Requests.Abstract;
using Po.Requests.Authorization.Objects;
using System.Xml.Serialization;

namespace Po.Requests.Authorization.Objects
{
    public class coupon : XmlNodeBase
    {
        private string _key;
        public string key { get { return _key; } set { _key = ((value.Length > 249) ? value.Substring(0, 249) : value); } }

        private string _workingname;
        public string workingname { get { return _workingname; } set { _workingname = ((value.Length > 249) ? value.Substring(0, 249) : value); } }

        public string value { get; set; }
        public string percent { get; set; }
        public string type { get; set; }
        public string scop { get; set; }
        public string vat { get; set; }
    }
}
