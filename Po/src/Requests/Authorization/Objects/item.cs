using System;
using System.ComponentModel.DataAnnotations;

namespace Po.Requests.Authorization.Objects
{
    /// <summary>
    /// Un element (produs) din cosul de cumparaturi
    /// </summary>
    public class item : Abstract.XmlNodeBase
    {
        private string _description = null;
        private string _name = null;

        /// <summary>
        /// Cod in PO a produsului vandut
        /// </summary>
        public string prodid { get; set; }

        /// <summary>
        /// Denumirea produsului (maxim 249 caractere)
        /// </summary>
        public string name
        {
            get { return _name; }
            set { _name = value?.Substring(0, Math.Min(249, value.Length)); }
        }

        /// <summary>
        /// Descrierea produsului, valoare optionala (maxim 249 caractere)
        /// </summary>
        public string description
        {
            get { return _description; }
            set { _description = value?.Substring(0, Math.Min(249, value.Length)); }
        }

        /// <summary>
        /// Cantitatea cumparata
        /// </summary>
        public string qty { get; set; }

        /// <summary>
        /// Pretul produsului
        /// </summary>
        public string itemprice { get; set; }

        /// <summary>
        /// Valoare TVA pentru produsul / serviciul respectiv
        /// </summary>
        public string vat { get; set; }

        /// <summary>
        /// Valoare timbru
        /// </summary>
        public string stamp { get; set; }

        /// <summary>
        /// ID Tip produs
        /// </summary>
        public string prodtype_id { get; set; }

        /// <summary>
        /// ID categorie de cumparaturi
        /// - maxim 250 caractere
        /// </summary>
        [StringLength(250)]
        public string categ_id { get; set; }

        /// <summary>
        /// Valoare optionala: CUI-ul comerciantului care vinde produsul respectiv
        /// </summary>
        [StringLength(250)]
        public string cui { get; set; }
    }
}
