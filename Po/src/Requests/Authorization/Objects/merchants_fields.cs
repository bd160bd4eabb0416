/*
 * Carries three free-form strings, GetQueryString, PostQueryString and SoapTags, through plain
 * get/set properties. None has a default, so each reads as null until set.
 */
using Po.Requests.Abstract;

namespace Po.Requests.Authorization.Objects
{
    public class merchants_fields : XmlNodeBase
    {
        private string __GetQueryString;
        private string __PostQueryString;
        private string __SoapTags;

        public string GetQueryString { get => __GetQueryString; set => __GetQueryString = value; }
        public string PostQueryString { get => __PostQueryString; set => __PostQueryString = value; }
        public string SoapTags { get => __SoapTags; set => __SoapTags = value; }

    }
}
