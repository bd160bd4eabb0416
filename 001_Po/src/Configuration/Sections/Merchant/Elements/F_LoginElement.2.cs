using Po.Configuration.Abstract;

namespace Po.Configuration.Sections.Merchant.Elements
{
    /// <summary>
    /// Holds the merchant login under the "value" attribute inherited from ValueElementBase.
    /// </summary>
    public class F_LoginElement : ValueElementBase
    {
    }
}
