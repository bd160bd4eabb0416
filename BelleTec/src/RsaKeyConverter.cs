using System.Security.Cryptography;

namespace BelleTec
{
    /// <summary>
    /// Turns a PEM RSA key, public or private, into the XML key string that FromXmlString takes.
    /// </summary>
    public static class RsaKeyConverter
    {
        public static string PemToXml(string pem)
        {
            using (var rsa = RSA.Create())
            {
                rsa.ImportFromPem(pem);
                return rsa.ToXmlString(pem.Contains("PRIVATE KEY"));
            }
        }
    }
}
