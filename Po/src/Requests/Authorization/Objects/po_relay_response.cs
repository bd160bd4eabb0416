namespace Po.Requests.Authorization.Objects
{
    /// <summary>
    /// Date primite de comerciant la returl
    /// </summary>
    public class po_relay_response : Abstract.XmlNodeBase
    {
        /// <summary>
        /// Encripat
        /// </summary>
        public string f_relay_message { get; set; }

        /// <summary>
        /// Decriptat
        /// </summary>
        public string f_crypt_message { get; set; }

        /// <summary>
        /// Parametrii comerciantului pu care a negociat sa ii primeasca
        /// </summary>
        public string merchant_SoapTag { get; set; }
    }
}
