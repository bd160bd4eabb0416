using Po.Configuration.Abstract;

namespace Po.Configuration.Sections.Merchant.Elements
{
    /// <summary>
    /// Holds the ivItsn value under the inherited "value" attribute.
    /// </summary>
    public class IvItsnElement : ValueElementBase
    {
    }
}
