using System;

namespace Po.Requests.Authorization.Objects
{
    /// <summary>
    /// Informatii ref la serviciile de livrare a produselor
    /// </summary>
    public class shipping : Abstract.XmlNodeBase
    {
        private string _name;

        /// <summary>
        /// Denumirea serviciului ex: Posta, Fan-Curier, etc
        /// </summary>
        public string name
        {
            get { return _name; }
            set { _name = value.Substring(0, Math.Min(249, value.Length)); }
        }

        /// <summary>
        /// Pretul serviciului
        /// </summary>
        public string price { get; set; }

        /// <summary>
        /// Imaginea serviciului
        /// </summary>
        public string pimg { get; set; }

        /// <summary>
        /// TVA asociat perviciului
        /// </summary>
        public string vat { get; set; }
    }
}
