using Po.Requests.Abstract;

namespace Po.Requests.Authorization.Objects
{
    /// <summary>
    /// The contact and address objects are created eagerly, so they are never null unless replaced;
    /// empty ones are dropped during serialization.
    /// </summary>
    public class card_holder_info:XmlNodeBase
	{
        public string same_info_as { get; set; }
        public contact contact
        {
            get { return _contact; }
            set { _contact = value; }
        }
        public address address
        {
            get { return _address; }
            set { _address = value; }
        }
        private contact _contact = new contact();
        private address _address = new address();
    }
}
