/*
 * Keeps nine invoice strings, from f_company to f_address, each behind a plain get/set over its
 * own private backing field. Nothing is checked, trimmed or defaulted, so every value stays null
 * until a caller assigns it.
 */
using Po.Requests.Abstract;

namespace Po.Requests.Authorization.Objects
{
    public class invoice : XmlNodeBase
    {
        /// <summary>
        /// Backing fields have no initializer, so reading any property before setting it returns
        /// null rather than an empty string.
        /// </summary>
        private string __f_company;
        private string __f_cui;
        private string __f_reg_com;
        private string __f_cnp;
        private string __f_zip;
        private string __f_country;
        private string __f_state;
        private string __f_city;
        private string __f_address;

        /// <summary>
        /// The setters accept any string as is, including empty or null, and never check the format
        /// of the value.
        /// </summary>
        public string f_company { get => __f_company; set => __f_company = value; }
        public string f_cui { get => __f_cui; set => __f_cui = value; }
        public string f_reg_com { get => __f_reg_com; set => __f_reg_com = value; }
        public string f_cnp { get => __f_cnp; set => __f_cnp = value; }
        public string f_zip { get => __f_zip; set => __f_zip = value; }
        public string f_country { get => __f_country; set => __f_country = value; }
        public string f_state { get => __f_state; set => __f_state = value; }
        public string f_city { get => __f_city; set => __f_city = value; }
        public string f_address { get => __f_address; set => __f_address = value; }
    }
}
