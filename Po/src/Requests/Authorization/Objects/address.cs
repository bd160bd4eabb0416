/*
 * Holds one postal address as plain string fields; nothing here checks or formats them, and an
 * unset field stays null.
 */
using Po.Requests.Abstract;
using System.Xml.Serialization;

namespace Po.Requests.Authorization.Objects
{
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
