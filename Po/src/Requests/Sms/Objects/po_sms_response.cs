/*
 * Declares the SMS response node, which adds no members beyond XmlNodeBase.
 */
using Po.Requests.Abstract;

namespace Po.Requests.Sms.Objects
{
    public class po_sms_response : XmlNodeBase
    {
    }
}
