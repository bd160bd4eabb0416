/*
 * Mirrors two SslProtocols members; SystemDefault here is a SecurityProtocolType value, not an
 * SslProtocols one.
 */
using System.Security.Authentication;

namespace System.Net
{
    public static class SslProtocolsExtensions
    {
        public const SslProtocols Tls12 = SslProtocols.Tls12;
        public const SslProtocols Tls11 = SslProtocols.Tls11;
        public const SecurityProtocolType SystemDefault = SecurityProtocolType.SystemDefault;
    }
}
