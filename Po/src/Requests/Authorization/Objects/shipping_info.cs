namespace Po.Requests.Authorization.Objects
{
    public class shipping_info : Abstract.XmlNodeBase
    {
        private contact _contact = new Objects.contact();
        private address _address = new Objects.address();
        private string _same_info_as = "0";

        /// <summary>
        /// Daca datele adresei de livrare sunt identice cu cele ale facturarii
        /// 0 sau 1 (implicit 0)
        /// </summary>
        public string same_info_as
        {
            get { return _same_info_as; }
            set { _same_info_as = value; }
        }

        /// <summary>
        /// Informatii legate de persoana care receptioneaza serviciile/produsele cumparete
        /// </summary>
        public contact contact
        {
            get { return _contact; }
            set { _contact = value; }
        }

        /// <summary>
        /// Informatii legate de adresa unde se vor livra serviciile/produsele
        /// </summary>
        public address address
        {
            get { return _address; }
            set { _address = value; }
        }
    }
}
