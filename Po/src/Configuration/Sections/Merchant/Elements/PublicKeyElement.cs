/*
 * Holds the public key setting in its inherited value attribute.
 */
using System.Configuration;
using Po.Configuration.Abstract;

namespace Po.Configuration.Sections.Merchant.Elements
{
    public class PublicKeyElement : ValueElementBase
    {
        
    }
}
