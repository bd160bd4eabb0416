/*
 * Wraps one Error string, which stays null until it is assigned.
 */
using Po.Requests.Abstract;

namespace Po.Requests
{
    public class po_error : XmlNodeBase
    {
        private string __Error;
        public string Error { get => __Error; set => __Error = value; }
    }
}
