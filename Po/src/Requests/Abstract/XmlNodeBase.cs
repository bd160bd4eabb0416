/*
 * Abstract class that derives from XmlBase and declares no members of its own.
 */
namespace Po.Requests.Abstract
{
    public abstract class XmlNodeBase : XmlBase
    {

    }
}
