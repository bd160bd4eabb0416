namespace Po.Requests.Authorization.Objects
{
    public class invoice : Abstract.XmlNodeBase
    {
        public string f_company { get; set; }
        public string f_cui { get; set; }
        public string f_reg_com { get; set; }
        public string f_cnp { get; set; }
        public string f_zip { get; set; }
        public string f_country { get; set; }
        public string f_state { get; set; }
        public string f_city { get; set; }
        public string f_address { get; set; }
    }
}
