using Po.Configuration.Abstract;

namespace Po.Configuration.Sections.Merchant.Elements
{
    /// <summary>
    /// Holds the private key under the inherited "value" attribute.
    /// </summary>
    public class PrivateKeyElement : ValueElementBase
    {
    }
}
