namespace Po.Requests.Authorization.Objects
{
    /// <summary>
    /// date legate de relay returl
    /// </summary>
    public partial class transaction_relay_response : Abstract.XmlNodeBase
    {
        /// <summary>
        /// URL-ul de returl
        /// </summary>
        public string f_relay_response_url { get; set; }

        /// <summary>
        /// "post" | "get"
        /// </summary>
        public string f_relay_method { get; set; }

        public string f_post_declined { get; set; }
        public string f_relay_handshake { get; set; }
    }
}
