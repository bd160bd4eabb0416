/*
 * Holds a person's contact details and name parts as plain strings. f_send_sms is also text rather
 * than a boolean, and unset fields are null.
 */
using Po.Requests.Abstract;
using System.Xml.Serialization;

namespace Po.Requests.Authorization.Objects
{
	public class contact : XmlNodeBase
	{
		public string f_email { get; set; }
        public string f_phone { get; set; }
        public string f_mobile_number { get; set; }
        public string f_send_sms { get; set; }
        public string f_first_name { get; set; }
        public string f_last_name { get; set; }
        public string f_middle_name { get; set; }
    }
}
