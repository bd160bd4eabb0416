/*
 * Holds the private key setting in its inherited value attribute.
 */
using System.Configuration;
using Po.Configuration.Abstract;

namespace Po.Configuration.Sections.Merchant.Elements
{
    public class PrivateKeyElement : ValueElementBase
    {

    }
}
