/*
 * Marker base; direct subclasses become nested elements in ToXml and FromXml.
 */
namespace Po.Requests.Abstract
{
    public abstract class XmlNodeBase : XmlBase
    {

    }
}
