/*
 * Has the same two members and defaults as status: timestamp and code, both starting as empty
 * strings rather than null.
 */
using Po.Requests.Abstract;

namespace Po.Requests.Query.Objects
{
    public class status_sc : XmlNodeBase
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
