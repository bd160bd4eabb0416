/*
 * Holds the ivAuth setting in its inherited value attribute.
 */
using System.Configuration;
using Po.Configuration.Abstract;

namespace Po.Configuration.Sections.Merchant.Elements
{
    public class IvAuthElement : ValueElementBase
    {
        
    }
}
