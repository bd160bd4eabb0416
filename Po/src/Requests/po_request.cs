/*
 * Holds f_login, f_message and f_crypt_message as plain strings that read as null until set. It
 * derives from XmlBase, while every other class shown here derives from XmlNodeBase.
 */
using Po.Requests.Abstract;

namespace Po.Requests
{
    public class po_request : XmlBase
    {
        private string __f_login;
        private string __f_message;
        private string __f_crypt_message;

        public string f_login { get => __f_login; set => __f_login = value; }
        public string f_message { get => __f_message; set => __f_message = value; }
        public string f_crypt_message { get => __f_crypt_message; set => __f_crypt_message = value; }
    }
}
