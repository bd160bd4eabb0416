/*
 * Holds a timestamp and a code as strings that both start as empty strings, not null, so reading
 * them before assignment yields "".
 */
using Po.Requests.Abstract;

namespace Po.Requests.Query.Objects
{
    public class status : XmlNodeBase
    {
        private string _timestamp = "";
        public string timestamp
        {
            get { return _timestamp; }
            set { this._timestamp = value; }
        }

        private string _code = "";
        public string code
        {
            get { return _code; }
            set { this._code = value; }
        }
    }
}
