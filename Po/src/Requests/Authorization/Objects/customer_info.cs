/*
 * Holds a contact and an invoice together as one customer_info object derived from XmlNodeBase.
 */
using Po.Requests.Abstract;

namespace Po.Requests.Authorization.Objects
{
    public class customer_info:XmlNodeBase
	{
        public contact contact
        {
            get { return _contact; }
            set { _contact = value; }
        }
        public invoice invoice
        {
            get { return _invoice; }
            set { _invoice = value; }
        }
        /// <summary>
        /// Both fields start as new instances, so reads before any assignment return objects, not
        /// null.
        /// </summary>
        private contact _contact = new contact();
        private invoice _invoice = new invoice();
	}
}
