using Po.Configuration.Abstract;

namespace Po.Configuration.Sections.Merchant.Elements
{
    /// <summary>
    /// Holds the public key under the inherited "value" attribute.
    /// </summary>
    public class PublicKeyElement : ValueElementBase
    {
    }
}
