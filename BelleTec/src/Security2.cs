/*
 * Configures one shared Security object in the constructor and prints what its Encrypt returns for
 * a fixed string, with each call taken under a private lock.
 */
using System;
namespace BelleTec
{
    public class Security2
    {
       private object _lock;
        private Security _security;
        public Security2()
        {
           _lock = new object();
            _security = new Security();
            _security.HmacSha512Key = "<HMAC_SHA512_KEY>";
            _security.HexEncode = true;
            _security.Algorithm = "hmacsha-512";
        }
        /// <summary>
        /// One instance is built when the class is first used, and every caller shares it.
        /// </summary>
        public static Security2 INSTANCE = new Security2();
        public void Encrypt()
        {
            // The lock keeps concurrent callers of the shared instance from using its one Security
            // object at the same time.
            lock(_lock)
            {
                Console.WriteLine("crypt:>>"+_security.Encrypt("PO WWW.SHOP.EXAMPLE"));
            }
        }
    }
}
