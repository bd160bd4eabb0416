/*
 * Holds a response code, a server stamp and x_trans_id. Building an instance fills
 * merchServerStamp with the current local time, and the other two stay null until set.
 */
using Po.Requests.Abstract;
using System;

namespace Po.Requests.Itsn.Objects
{
    public class po_itsn_response : XmlNodeBase
    {
        private string _f_response_code;
        private string _merchServerStamp;
        private string _x_trans_id;

        public string f_response_code { get => _f_response_code; set => _f_response_code = value; }
        public string merchServerStamp { get => _merchServerStamp; set => _merchServerStamp = value; }
        public string x_trans_id { get => _x_trans_id; set => _x_trans_id = value; }

        public po_itsn_response()
        {
            // In the pattern the T is copied literally, HH gives a 24-hour clock and zzz adds the
            // local offset in hours and minutes, such as +02:00. Assigning merchServerStamp later
            // replaces this value.
            merchServerStamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
        }
    }
}
