namespace Po.Requests.Authorization.Objects
{
    public class merchants_fields : Abstract.XmlNodeBase
    {
        /// <summary>
        /// Data care vrea sa fie transmisa in URL bank printr-un request GET ex ?id=1&amp;a=true
        /// </summary>
        public string GetQueryString { get; set; }

        /// <summary>
        /// Data care vrea sa fie transmisa in URL bank printr-un request POST ex ?id=1&amp;a=true
        /// </summary>
        public string PostQueryString { get; set; }

        /// <summary>
        /// Optional
        /// </summary>
        public string SoapTags { get; set; }
    }
}
