using Po.Requests.Abstract;

namespace Po.Requests.Query.Objects
{
    /// <summary>
    /// Transaction details from a query reply: id, time stamp, IP and five status nodes.
    /// </summary>
    public class tranzaction : XmlNodeBase
    {
        private string _x_trans_id;
        private string _x_time_stamp;
        private string _f_ip;
        /// <summary>
        /// All five status nodes are created up front, so reading status_x.code never hits null; a
        /// status missing from the reply shows as "".
        /// </summary>
        private status_fin1 _status_fin1 = new status_fin1();
        private status_fin2 _status_fin2 = new status_fin2();
        private status_cc _status_cc = new status_cc();
        private status_security _status_security = new status_security();
        private status_sc _status_sc = new status_sc();

        /// <summary>
        /// Id, time stamp and IP have no default and stay null when absent.
        /// </summary>
        public string x_trans_id { get => _x_trans_id; set => _x_trans_id = value; }
        public string x_time_stamp { get => _x_time_stamp; set => _x_time_stamp = value; }
        public string f_ip { get => _f_ip; set => _f_ip = value; }
        public status_fin1 status_fin1 { get => _status_fin1; set => _status_fin1 = value; }
        public status_fin2 status_fin2 { get => _status_fin2; set => _status_fin2 = value; }
        public status_cc status_cc { get => _status_cc; set => _status_cc = value; }
        public status_security status_security { get => _status_security; set => _status_security = value; }
        public status_sc status_sc { get => _status_sc; set => _status_sc = value; }
    }
}
