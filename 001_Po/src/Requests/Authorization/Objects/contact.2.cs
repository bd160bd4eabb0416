using Po.Requests.Abstract;

namespace Po.Requests.Authorization.Objects
{
    /// <summary>
    /// Contact details shared by the card holder and customer blocks; all fields are strings.
    /// </summary>
    public class contact:XmlNodeBase
	{
        public string f_email { get; set; }
        public string f_phone { get; set; }
        public string f_mobile_number { get; set; }
        public string f_send_sms { get; set; }
        public string f_first_name { get; set; }
        public string f_last_name { get; set; }
    }
}
