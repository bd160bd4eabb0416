using Po.Requests.Abstract;

namespace Po.Requests.Authorization.Objects
{
    /// <summary>
    /// Address block; properties that are left null are omitted from the XML.
    /// </summary>
    public class address : XmlNodeBase
	{
        public string f_company { get; set; }
        public string f_zip { get; set; }
        public string f_country { get; set; }
        public string f_state { get; set; }
        public string f_city { get; set; }
        public string f_address { get; set; }
	}
}
