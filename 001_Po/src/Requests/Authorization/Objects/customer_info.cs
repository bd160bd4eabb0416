namespace Po.Requests.Authorization.Objects
{
    /// <summary>
    /// Informatii legate de cumparator
    /// </summary>
    public class customer_info : Abstract.XmlNodeBase
    {
        private contact _contact = new Objects.contact();
        private invoice _invoice = new Objects.invoice();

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
    }
}
