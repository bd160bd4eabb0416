using Po.Requests.Abstract;

namespace Po.Requests.Authorization.Objects
{
    /// <summary>
    /// Shipping destination. Contact and address nodes are created up front so nested fields can be
    /// set directly.
    /// </summary>
    public class shipping_info : XmlNodeBase
    {
        /// <summary>
        /// Stays null unless set.
        /// </summary>
        private string __same_info_as;
        public string same_info_as { get => __same_info_as; set => __same_info_as = value; }

        private contact _contact = new contact();
        public contact contact
        {
            get { return _contact; }
            set { _contact = value; }
        }

        private address _address = new address();
        public address address
        {
            get { return _address; }
            set { _address = value; }
        }


    }
}
