/*
 * Holds the parts of a void response: an error code and reason, a response code and a transaction
 * id, all as strings.
 */
using Po.Requests.Abstract;
using System;

namespace Po.Requests.Void.Objects
{
    public class po_void_response : XmlNodeBase
    {
        #region Properties
        /// <summary>
        /// Each backing field starts empty, so unset values read as "" rather than null.
        /// </summary>
        private string _po_error_code = "";
        private string _po_error_reason = "";
        private string _x_response_code = "";
        private string _x_trans_id = "";
        public string po_error_code { get => _po_error_code; set => _po_error_code = value; }
        public string po_error_reason { get => _po_error_reason; set => _po_error_reason = value; }
        public string x_response_code { get => _x_response_code; set => _x_response_code = value; }
        public string x_trans_id { get => _x_trans_id; set => _x_trans_id = value; }
        #endregion
    }
}
