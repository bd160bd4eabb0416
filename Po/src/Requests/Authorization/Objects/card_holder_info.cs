/*
 * Groups card holder details: a contact and an address, both created with the object so they are
 * never null unless replaced, plus same_info_as kept as text.
 */
using Po.Requests.Abstract;
using System.Xml.Serialization;

namespace Po.Requests.Authorization.Objects
{
	public class card_holder_info : XmlNodeBase
	{
		public string same_info_as { get; set; }

		private contact _contact = new contact();
		private address _address = new address();

		public contact contact
		{
			get
			{
				return _contact;
			}
			set
			{
				_contact = value;
			}
		}

		public address address
		{
			get
			{
				return _address;
			}
			set
			{
				_address = value;
			}
		}
	}
}
