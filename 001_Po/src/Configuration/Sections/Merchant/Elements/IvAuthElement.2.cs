using Po.Configuration.Abstract;

namespace Po.Configuration.Sections.Merchant.Elements
{
    /// <summary>
    /// Holds the ivAuth value under the inherited "value" attribute.
    /// </summary>
    public class IvAuthElement : ValueElementBase
    {
    }
}
