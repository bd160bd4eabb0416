/*
 * Provides a COM-callable encryption helper. Callers set keys, Iv, Salt and Algorithm as
 * properties, then call Encrypt or Decrypt, which pick an AES, Rijndael, RSA, hybrid RSA plus AES,
 * hash or HMAC routine from the lower-cased algorithm name. In the hybrid scheme, Encrypt
 * generates a fresh AES key into AesKey, encrypts the text with it, RSA-wraps that key and stores
 * it in SecureAesKey, optionally with Salt spliced in. Decrypt reverses this: it strips Salt,
 * RSA-unwraps the key into AesKey and then AES-decrypts. The routines read and write the
 * instance's property state, so a hybrid call overwrites AesKey. Output is hex or Base64 according
 * to HexEncode, and the decoders detect either form from the text itself.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;

namespace BelleTec
{
    /// <summary>
    /// Dispatch-only interface seen by late-bound COM clients; the Guid and the DispId values
    /// identify the interface and its members to those clients, so changing any of them changes
    /// what existing callers bind to.
    /// </summary>
    [System.Runtime.InteropServices.Guid("870E3FAC-08F4-4CC5-83D5-DEABE7A6EE34")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISecurity
    {
        [DispId(1)]
        string Iv { get; set; }
        [DispId(2)]
        string Salt { get; set; }
        [DispId(3)]
        string RsaPrivateKey { get; set; }
        [DispId(4)]
        string RsaPublicKey { get; set; }
        [DispId(5)]
        string AesKey { get; set; }
        [DispId(6)]
        string SecureAesKey { get; set; }
        [DispId(7)]
        string Algorithm { get; set; }
        [DispId(8)]
        bool HexEncode { get; set; }
        [DispId(9)]
        string Encrypt(string text);
        [DispId(10)]
        string Decrypt(string encrypted);
        [DispId(11)]
        byte[] HexStringToAscii(string text);
        [DispId(12)]
        string ToBase64(string text);
        /// <summary>
        /// Chooses whether the hybrid scheme reads RsaPublicKey and RsaPrivateKey as XML key
        /// strings instead of PEM text.
        /// </summary>
        [DispId(13)]
        bool IsXmlRsaKeyInfo { get; set; }
        [DispId(14)]
        string HmacSha512Key { get; set; }
        [DispId(15)]
        string HmacSha256Key { get; set; }

    }

    /// <summary>
    /// No class interface is generated for this type, so COM clients reach it through the ISecurity
    /// dispatch interface.
    /// </summary>
    [System.Runtime.InteropServices.Guid("014ADF91-D319-43ED-85DC-C72333747449")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class Security : ISecurity
    {
        /// <summary>
        /// Names that CheckAlgoritm accepts, matched exactly against the lower-cased Algorithm;
        /// Decrypt has cases only for rsa, aes-256, rijndael-128 and rsa-aes-256.
        /// </summary>
        private const string supported_algorithms = "rsa;aes-256;rsa-aes-256;rijndael-128;sha-512;hmacsha-512;md5;hmacsha-256";
        /// <summary>
        /// Returned by Algorithm when nothing is set, and also used as a switch case label, so it
        /// must stay equal to the hybrid scheme's name.
        /// </summary>
        private const string default_algoritm = "rsa-aes-256";

        private string RandomAesKey
        {
            get
            {
                // 22 random bytes Base64-encode to 32 characters (ceil(22/3) = 8 groups of 4).
                // Those ASCII characters UTF-8 encode to 32 bytes, which is the 256-bit key that
                // EncryptAES needs.
                byte[] buffer = new byte[22];
                var csp = new RNGCryptoServiceProvider();

                csp.GetBytes(buffer);
                return Convert.ToBase64String(buffer);
            }
        }
        
        public Security()
        {
            _lock = this;
            // UseMachineKeyStore is a static, process-wide setting, so constructing any Security
            // affects every RSACryptoServiceProvider created after it.
            RSACryptoServiceProvider.UseMachineKeyStore = true;
        }

        /// <summary>
        /// Iv is UTF-8 encoded before use, so it must be 16 single-byte characters to form the
        /// 16-byte AES IV; this default has 16 characters.
        /// </summary>
        private string _iv = "0000000000000000";
        /// <summary>
        /// While Salt is empty, the wrapped AES key is stored and read back without any splicing.
        /// </summary>
        private string _salt = "";
        private string _rsaprvkey = "";
        private string _rsapublickey = "";
        private string _aeskey = "";
        /// <summary>
        /// Receives the RSA-wrapped, possibly salted AES key from the hybrid Encrypt, and is read
        /// back by the hybrid Decrypt.
        /// </summary>
        private string _secureaeskey = "";
        /// <summary>
        /// Empty means the default algorithm. Setting null leaves this null, which makes Encrypt
        /// and Decrypt return an empty string.
        /// </summary>
        private string _algorithm = "";
        private bool _hex = false;
        private bool _xmlRsaKeyInfo = false;
        private string _hmacsha512Key = "";
        private string _hmacsha256Key = "";
        /// <summary>
        /// While this is empty, Log writes nothing.
        /// </summary>
        private string _logPath = "";
        private Security _lock;

        [ComVisible(true)]
        public string Iv
        {
            get { return _iv; }
            set { _iv = value; }
        }

        [ComVisible(true)]
        public string Salt
        {
            get { return _salt; }
            set { _salt = value; }
        }

        [ComVisible(true)]
        public string RsaPrivateKey
        {
            get { return _rsaprvkey; }
            set { _rsaprvkey = value; }
        }

        [ComVisible(true)]
        public string RsaPublicKey
        {
            get { return _rsapublickey; }
            set { _rsapublickey = value; }
        }

        [ComVisible(true)]
        public string AesKey
        {
            get { return _aeskey; }
            set { _aeskey = value; }
        }

        [ComVisible(true)]
        public string SecureAesKey
        {
            get { return _secureaeskey; }
            set { _secureaeskey = value; }
        }

        [ComVisible(true)]
        public string Algorithm
        {
            // An empty stored value reads back as rsa-aes-256; a null stored value reads back as
            // null.
            get { if (_algorithm == string.Empty) return default_algoritm; else return _algorithm; }
            // Lower-casing here lets callers pass any case; for example "AES-256" matches the
            // lower-case switch labels.
            set { _algorithm = value?.ToLower(); }
        }

        [ComVisible(true)]
        public bool HexEncode
        {
            get { return _hex; }
            set { _hex = value; }
        }

        [ComVisible(true)]
        public bool IsXmlRsaKeyInfo
        {
            get { return _xmlRsaKeyInfo; }
            set { _xmlRsaKeyInfo = value; }
        }

        [ComVisible(true)]
        public string HmacSha512Key
        {
            get { return _hmacsha512Key; }
            set { _hmacsha512Key = value; }
        }

        [ComVisible(true)]
        public string HmacSha256Key
        {
            get { return _hmacsha256Key; }
            set { _hmacsha256Key = value; }
        }

        [ComVisible(true)]
        public string logPath
        {
            get { return _logPath; }
            set { _logPath = value; }
        }

        [ComVisible(true)]
        public string Encrypt(string text)
        {
            try
            {
                // A null Algorithm skips all work and yields an empty string. A name not in
                // supported_algorithms fails CheckAlgoritm and also yields an empty string.
                if (!string.IsNullOrEmpty(Algorithm))
                {
                    if (CheckAlgoritm())
                    {
                        switch (Algorithm)
                        {
                            case "rsa":
                                return EncryptRSA(text);
                            case "aes-256":
                                // Two arguments bind to the two-parameter EncryptAES overload,
                                // because C# prefers the candidate that needs no omitted optional
                                // arguments; its hex output is the raw ciphertext in hex.
                                return EncryptAES(text, HexEncode);
                            case "rijndael-128":
                                // Three arguments select the RijndaelManaged overload, whose hex
                                // output is the hex of the Base64 text rather than of the raw
                                // bytes.
                                return EncryptAES(text, this.HexEncode, true);
                            case default_algoritm:
                                // Returns only the AES ciphertext. The wrapped key is left in
                                // SecureAesKey, and the caller must carry it along for Decrypt.
                                if (!IsXmlRsaKeyInfo) return EncryptRSAAES(text);
                                else return this.EncryptRSAAES(text, true);
                            case "sha-512":
                                return HashSha512(text, HexEncode);
                            case "hmacsha-512":
                                // HmacSha512Key is UTF-8 encoded as the key, whereas HmacSha256
                                // may read its key as hex.
                                return HmacSha512(text, HmacSha512Key, HexEncode);
                            case "hmacsha-256":
                                return HmacSha256(text, HmacSha256Key, HexEncode);
                            case "md5":
                                return HashMd5(text, HexEncode);
                        }
                    }
                }

                // Reached when Algorithm is null or not in the supported list.
                return "";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [ComVisible(true)]
        public string Decrypt(string encrypted)
        {
            try
            {
                if (!string.IsNullOrEmpty(Algorithm))
                {
                    if (CheckAlgoritm())
                    {
                        switch (Algorithm)
                        {
                            case "rsa":
                                return DecryptRSA(encrypted);
                            case "aes-256":
                                return DecryptAES(encrypted, HexEncode);
                            case "rijndael-128":
                                return DecryptAES(encrypted, this.HexEncode, true);
                            // Needs SecureAesKey, Salt and the matching private key to be set as
                            // they were after the hybrid Encrypt.
                            case default_algoritm:
                                if (this.IsXmlRsaKeyInfo) return this.DecryptRSAAES(encrypted, true);
                                else return DecryptRSAAES(encrypted);
                        }
                    }
                }

                // Also reached for the hash and HMAC names: they pass CheckAlgoritm but have no
                // decrypt case.
                return "";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private string EncryptRSAAES(string text, bool useXmlRsaKeyInfo = false)
        {
            try
            {
                // Replaces AesKey with a fresh random key, so each hybrid call uses a new key and
                // any AesKey the caller set is overwritten.
                _aeskey = RandomAesKey;

                // Binds to the two-parameter EncryptAES, so in hex mode the output is the raw
                // ciphertext in hex.
                string StringEncrypted = EncryptAES(text, HexEncode);
                string AesKeyEncrypted = "";
                // The 32-character key text is RSA-encrypted with RsaPublicKey, read as PEM by
                // default or as an XML key string when the XML flag is set.
                if (!useXmlRsaKeyInfo) AesKeyEncrypted = EncryptRSA(_aeskey);
                else AesKeyEncrypted = EncryptRSA(_aeskey, RsaPublicKey, true);

                // EnforceConfidentiality splices Salt in at a random point; DecryptRSAAES removes
                // it again with Replace.
                if (!string.IsNullOrEmpty(Salt)) SecureAesKey = EnforceConfidentiality(AesKeyEncrypted, Salt);
                else SecureAesKey = AesKeyEncrypted;


                return StringEncrypted;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uses AES-256-CBC with PKCS7 padding. AesKey and Iv are UTF-8 encoded, so they must give
        /// exactly 32 and 16 bytes, or the key or IV is rejected.
        /// </summary>
        private string EncryptAES(string text, bool hex = true)
        {
            try
            {

                using System.Security.Cryptography.AesCryptoServiceProvider crypt = new System.Security.Cryptography.AesCryptoServiceProvider();
                crypt.KeySize = 256;
                crypt.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
                crypt.Mode = System.Security.Cryptography.CipherMode.CBC;
                var iAesKey = Encoding.UTF8.GetBytes(AesKey);
                using System.Security.Cryptography.ICryptoTransform encryptor = crypt.CreateEncryptor(iAesKey, Encoding.UTF8.GetBytes(Iv));

                using (var msEncrypt = new System.IO.MemoryStream())
                {
                    var iData = Encoding.UTF8.GetBytes(text);
                    // The CryptoStream is disposed before ToArray so that the final padded block
                    // is flushed into the MemoryStream; reading earlier would lose that block.
                    using (var csEncrypt = new System.Security.Cryptography.CryptoStream(msEncrypt, encryptor,
                                        System.Security.Cryptography.CryptoStreamMode.Write))
                    {
                        csEncrypt.Write(iData, 0, iData.Length);
                    }
                    var btArray = msEncrypt.ToArray();

                    if (hex)
                    {
                        // BitConverter gives text such as "0A-FF" and Replace turns it into
                        // "0AFF": two uppercase digits per byte, so a 32-byte ciphertext gives 64
                        // characters.
                        var hexencoded = BitConverter.ToString(btArray).Replace("-", "");
                        return hexencoded;

                    }
                    else
                    {
                        string decrypted = System.Convert.ToBase64String(btArray);
                        return decrypted;
                    }
                }
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Same cipher, mode and padding as the AES overload, built with RijndaelManaged; the key
        /// and IV are assigned in the initializer and passed back to CreateEncryptor.
        /// </summary>
        private string EncryptAES(string text, bool hex = true, bool phpInterop = true)
        {
            try
            {
                using (var cryptoProvider = new RijndaelManaged
                {
                    KeySize = 256,
                    Padding = PaddingMode.PKCS7,
                    Mode = CipherMode.CBC,
                    Key = Encoding.UTF8.GetBytes(AesKey),
                    IV = Encoding.UTF8.GetBytes(Iv)
                })
                {
                    ICryptoTransform transform = cryptoProvider.CreateEncryptor(cryptoProvider.Key, cryptoProvider.IV);

                    using (MemoryStream ms = new MemoryStream())
                    {
                        var DataToEncrypt = Encoding.UTF8.GetBytes(text);
                        // Disposing the stream before reading ms flushes the final padded block,
                        // as in the other overload.
                        using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
                        {
                            cs.Write(DataToEncrypt, 0, DataToEncrypt.Length);
                        }

                        var encrypted_bytes = ms.ToArray();

                        if (hex)
                        {
                            // Hex mode encodes the Base64 text: ciphertext bytes, then Base64,
                            // then UTF-8, then hex. So 16 ciphertext bytes become 24 Base64
                            // characters and 48 hex digits. GetDecoded_PHP_interop undoes exactly
                            // this chain.
                            var encrypted_string = Convert.ToBase64String(encrypted_bytes);
                            var hexbytes = Encoding.UTF8.GetBytes(encrypted_string);
                            var HexEncryptedText = BitConverter.ToString(hexbytes).Replace("-", "");
                            Log("HexCryptedText: " + HexEncryptedText);
                            return HexEncryptedText;
                        }
                        else
                        {
                            var b64Result = Convert.ToBase64String(encrypted_bytes);
                            Log("CryptedText: " + b64Result);
                            return b64Result;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes of data with the PEM key in RsaPublicKey, after RsaKeyConverter
        /// turns it into the XML form that FromXmlString takes.
        /// </summary>
        private string EncryptRSA(string data)
        {
            try
            {
                byte[] encrypted;
                using (var rsaObj = new RSACryptoServiceProvider())
                {
                    // With PersistKeyInCsp false, the imported key is not kept in the key
                    // container once the provider is disposed.
                    rsaObj.PersistKeyInCsp = false;
                    Log("PersistKeyInCsp: " + rsaObj.PersistKeyInCsp.ToString());
                    Log("RsaPublicKey: " + Environment.NewLine + RsaPublicKey);
                    try
                    {
                        var xmlString = RsaKeyConverter.PemToXml(RsaPublicKey);
                        Log("xmlString: " + xmlString);
                        rsaObj.FromXmlString(xmlString);
                        Log("RsaKey XML: " + xmlString);
                    }
                    catch (Exception e)
                    {
                        Log("RsaKey XML Exception: " + e.Message);
                        // Rethrows after logging, so conversion and import failures still reach
                        // the caller.
                        throw;
                    }

                    // The false argument selects PKCS#1 v1.5 padding, not OAEP. That padding caps
                    // input at the key size minus 11 bytes, for example 117 bytes for a 1024-bit
                    // key, so the 32-byte AES key text fits.
                    encrypted = rsaObj.Encrypt(Encoding.UTF8.GetBytes(data), false);
                }

                // The output form follows the HexEncode property; there is no parameter for it.
                if (!HexEncode)
                {
                    Log("Format: Base64");
                    Log("Encrypted: " + Convert.ToBase64String(encrypted));
                    return Convert.ToBase64String(encrypted);
                }
                else
                {
                    Log("Format: HexEncode");
                    Log("Encrypted: " + BitConverter.ToString(encrypted).Replace("-", ""));
                    return BitConverter.ToString(encrypted).Replace("-", "");
                }
            }
            catch (Exception ex)
            {
                Log("EncryptRSA Exception:" + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// keyinfo is an XML key string passed straight to FromXmlString; the xml argument serves
        /// to select this overload.
        /// </summary>
        private string EncryptRSA(string dataToEncrypt, string keyinfo, bool xml)
        {
            try
            {
                var DataToEncrypt = Encoding.UTF8.GetBytes(dataToEncrypt);
                byte[] encrypted_bytes;

                //Create a new instance of RSACryptoServiceProvider.
                using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider())
                {
                    RSA.PersistKeyInCsp = false;

                    //Import the RSA Key information. This only needs
                    //toinclude the public key information.
                    RSA.FromXmlString(keyinfo);

                    // Uses the same PKCS#1 v1.5 padding as the PEM overload, so either decrypt
                    // overload can undo it.
                    encrypted_bytes = RSA.Encrypt(DataToEncrypt, false);
                }

                if (!HexEncode) return Convert.ToBase64String(encrypted_bytes);
                else return BitConverter.ToString(encrypted_bytes).Replace("-", "");
            }
            catch (CryptographicException ex)
            {
                throw ex;
            }
        }

        private string HashSha512(string data, bool hexresult)
        {
            // A null input returns null rather than throwing.
            if (data == null)
                return null;

            // Convert the input string to a byte array and compute the hash.
            byte[] dataBytes = Encoding.UTF8.GetBytes(data);
            System.Security.Cryptography.HashAlgorithm sha = new System.Security.Cryptography.SHA512Managed();
            byte[] hashBytes = sha.ComputeHash(dataBytes);

            if (!hexresult)
            {
                return Convert.ToBase64String(hashBytes);
            }
            else
            {
                string returnvalue = "";

                // Loop through each byte of the hashed data 
                // and format each one as a hexadecimal string.
                foreach (var item in hashBytes)
                {
                    // The X2 format gives two uppercase digits per byte, so the 64-byte SHA-512
                    // digest becomes 128 characters.
                    returnvalue += string.Format("{0:X2}", item);
                }

                // Return the hexadecimal string.
                return returnvalue;
            }
        }

        private string HmacSha512(string data, string key, bool hexresult)
        {
            // The key is the UTF-8 bytes of the key string. An empty string gives an empty key,
            // which HMAC accepts.
            using (var hmac = new System.Security.Cryptography.HMACSHA512(Encoding.UTF8.GetBytes(key)))
            {
                // Writes the input text to standard output before hashing.
                Console.WriteLine(data);
                byte[] msg = Encoding.UTF8.GetBytes(data);
                byte[] result = hmac.ComputeHash(msg);

                lock (result)
                {
                    if (!hexresult)
                    {
                        return Convert.ToBase64String(result);
                    }
                    else
                    {
                        // Create a new Stringbuilder to collect the bytes
                        // and create a string.
                        var sBuilder = new StringBuilder();

                        // Loop through each byte of the hashed data 
                        // and format each one as a hexadecimal string.
                        foreach (var item in result)
                        {
                            sBuilder.Append(item.ToString("X2"));
                        }

                        // Return the hexadecimal string.
                        return sBuilder.ToString();
                    }
                }
            }
        }

        private string HmacSha256(string data, string key, bool hexresult)
        {
            // A key made only of hex digits is parsed as hex, for example "0a1b" becomes the 2
            // bytes 0x0A and 0x1B. Anything else, such as "secret", is used as its 6 UTF-8 bytes.
            // An all-digit key like "1234" is also read as hex.
            var keyBytes = this.IsHex(key) ? ParseKeyFromHex(key) : Encoding.UTF8.GetBytes(key);
            using (var hmac = new System.Security.Cryptography.HMACSHA256(keyBytes))
            {
                Console.WriteLine(data);
                byte[] msg = Encoding.UTF8.GetBytes(data);
                byte[] result = hmac.ComputeHash(msg);

                lock (result)
                {
                    if (!hexresult)
                    {
                        return Convert.ToBase64String(result);
                    }
                    else
                    {
                        // Create a new Stringbuilder to collect the bytes
                        // and create a string.
                        var sBuilder = new StringBuilder();

                        // Loop through each byte of the hashed data 
                        // and format each one as a hexadecimal string.
                        foreach (var item in result)
                        {
                            // The 32-byte HMAC-SHA256 result gives 64 uppercase hex characters.
                            sBuilder.Append(item.ToString("X2"));
                        }

                        // Return the hexadecimal string.
                        return sBuilder.ToString();
                    }
                }
            }
        }

        string HashMd5(string input, bool hex = true)
        {
            // A null input returns null, as in HashSha512.
            if (input == null)
                return null;

            // Use input string to calculate MD5 hash
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] inputBytes = Encoding.UTF8.GetBytes(input);
                byte[] hashBytes = md5.ComputeHash(inputBytes);

                if (hex)
                {
                    // Convert the byte array to hexadecimal string
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < hashBytes.Length; i++)
                    {
                        // Uses lowercase x2, unlike the uppercase hex of the SHA and HMAC
                        // routines; the 16 MD5 bytes give 32 characters.
                        sb.Append(hashBytes[i].ToString("x2"));
                    }
                    return sb.ToString();
                }
                else
                {
                    var b64Result = Convert.ToBase64String(hashBytes);
                    return b64Result;
                }
            }
        }

        private string DecryptRSAAES(string hexencrypted, bool useXmlRsaKeyInfo = false)
        {
            try
            {
                string keyEncrypted = "";
                // Replace removes every occurrence of Salt, so this depends on Salt appearing in
                // SecureAesKey only where EnforceConfidentiality inserted it.
                if (!string.IsNullOrEmpty(Salt)) keyEncrypted = SecureAesKey.Replace(Salt, "");
                else keyEncrypted = SecureAesKey;

                // The recovered key text replaces AesKey, which DecryptAES reads next.
                if (!useXmlRsaKeyInfo) this._aeskey = DecryptRSA(keyEncrypted);
                else this._aeskey = DecryptRSA(keyEncrypted, RsaPrivateKey, true);

                // Binds to the two-parameter DecryptAES, matching the overload EncryptRSAAES used.
                return DecryptAES(hexencrypted, HexEncode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private string DecryptAES(string text, bool hex = true)
        {
            try
            {
                // GetDecoded decides between hex and Base64 from the text itself and returns the
                // Base64 form.
                var EncryptedBase64 = GetDecoded(text);
                using AesCryptoServiceProvider cryptoProvider = new AesCryptoServiceProvider();
                cryptoProvider.BlockSize = 128;
                cryptoProvider.KeySize = 256;
                cryptoProvider.Padding = PaddingMode.PKCS7;
                cryptoProvider.Mode = CipherMode.CBC;

                byte[] keyBytes = Encoding.UTF8.GetBytes(AesKey);
                cryptoProvider.Key = keyBytes;
                cryptoProvider.IV = Encoding.UTF8.GetBytes(Iv);

                using ICryptoTransform transform = cryptoProvider.CreateDecryptor(cryptoProvider.Key, cryptoProvider.IV);

                byte[] EncryptedData = Convert.FromBase64String(EncryptedBase64);
                // The buffer is sized by the Base64 length, which is about 4/3 of the ciphertext
                // length, while the plaintext is shorter than the ciphertext. For example, 32
                // ciphertext bytes give 44 characters, room for at most 31 plaintext bytes.
                byte[] buffer = new byte[EncryptedBase64.Length];
                string DecryptedDataString;
                int bytesRead;

                using (MemoryStream ms = new MemoryStream(EncryptedData))
                {
                    using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Read))
                    {
                        // With throwOnEndOfStream false, ReadAtLeast reads until the buffer is
                        // full or the stream ends, and returns the count actually read.
                        bytesRead = cs.ReadAtLeast(buffer, buffer.Length, false);
                    }
                }

                // Only the bytesRead decrypted bytes are decoded; the rest of the buffer stays
                // zero and is ignored.
                DecryptedDataString = Encoding.UTF8.GetString(buffer, 0, bytesRead);

                return DecryptedDataString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private string DecryptAES(string text, bool hex = true, bool phpInterop = true)
        {
            try
            {
                // Hex input is turned back into the Base64 text that the Rijndael encrypt
                // hex-encoded; Base64 input passes through unchanged.
                var EncryptedBase64 = GetDecoded_PHP_interop(text);
                using (var cryptoProvider = new RijndaelManaged
                {
                    KeySize = 256,
                    BlockSize = 128,
                    Mode = CipherMode.CBC,
                    Padding = PaddingMode.PKCS7,
                })
                {
                    byte[] keyBytes = Encoding.UTF8.GetBytes(AesKey);
                    cryptoProvider.Key = keyBytes;
                    cryptoProvider.IV = Encoding.UTF8.GetBytes(Iv);

                    ICryptoTransform transform = cryptoProvider.CreateDecryptor(cryptoProvider.Key, cryptoProvider.IV);

                    byte[] EncryptedData = Convert.FromBase64String(EncryptedBase64);
                    // Same sizing as the AES overload: the Base64 length always exceeds the
                    // plaintext length.
                    byte[] buffer = new byte[EncryptedBase64.Length];
                    string DecryptedDataString;
                    int bytesRead;

                    using (MemoryStream ms = new MemoryStream(EncryptedData))
                    {
                        using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Read))
                        {
                            bytesRead = cs.ReadAtLeast(buffer, buffer.Length, false);
                        }
                    }

                    DecryptedDataString = Encoding.UTF8.GetString(buffer, 0, bytesRead);

                    return DecryptedDataString;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reverses the PEM EncryptRSA. PemToXml sees "PRIVATE KEY" in the PEM and includes the
        /// private parameters that Decrypt needs.
        /// </summary>
        private string DecryptRSA(string dataToDecrypt)
        {
            try
            {
                var plainBytes = GetDecoded(dataToDecrypt, true);
                byte[] bytes;
                using (var cryptor = new System.Security.Cryptography.RSACryptoServiceProvider())
                {
                    cryptor.PersistKeyInCsp = false;
                    cryptor.FromXmlString(RsaKeyConverter.PemToXml(RsaPrivateKey));
                    // The false argument selects PKCS#1 v1.5 padding, matching both encrypt
                    // overloads.
                    bytes = cryptor.Decrypt(plainBytes, false);
                }
                return Encoding.UTF8.GetString(bytes);

            }
            catch (System.Security.Cryptography.CryptographicException ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// xmlkeyinfo must be an XML key string that contains the private parameters.
        /// </summary>
        private string DecryptRSA(string dataToDecrypt, string xmlkeyinfo, bool xml)
        {
            try
            {
                byte[] encBytes = GetDecoded(dataToDecrypt, true);
                Byte[] v2decBytes;
                using (var RSA = new System.Security.Cryptography.RSACryptoServiceProvider())
                {
                    RSA.FromXmlString(xmlkeyinfo);
                    v2decBytes = RSA.Decrypt(encBytes, false);
                }
                return Encoding.UTF8.GetString(v2decBytes);
            }
            catch (System.Security.Cryptography.CryptographicException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// XORs each byte with its mirror byte, so the result reads the same from both ends. For
        /// example, [1,2,3] gives [1^3, 2^2, 3^1] = [2,0,2]; the middle byte of an odd-length input
        /// is always 0.
        /// </summary>
        private string ComputeSalt(string base64encodded)
        {
            byte[] bytes = Convert.FromBase64String(base64encodded);

            List<byte> buffer = new List<byte>();
            for (int i = 0; i < bytes.Length; i++)
            {
                buffer.Add((byte)(bytes[i] ^ bytes[bytes.Length - 1 - i]));
            }

            string result = Convert.ToBase64String(buffer.ToArray());

            return result;
        }

        private string EnforceConfidentiality(string encryptedKey, string salt)
        {
            byte[] randomBytes = new byte[4];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(randomBytes);
            }
            // The split point is a random value modulo the length, so it falls in 0 to length
            // minus 1. For example, key "ABCD" and random value 6 give 6 % 4 = 2 and the result
            // "AB" + salt + "CD". An empty key returns just the salt.
            int split_point = encryptedKey.Length == 0 ? 0 : (int)(BitConverter.ToUInt32(randomBytes, 0) % (uint)encryptedKey.Length);

            var head = encryptedKey.Substring(0, split_point);
            var tail = encryptedKey.Substring(split_point, encryptedKey.Length - split_point);

            return head + salt + tail;
        }

        private bool CheckAlgoritm()
        {
            var algorithms = Security.supported_algorithms.Split(';');

            // Matches whole entries only, so "aes" fails while "AES-256" passes after
            // lower-casing.
            for (int i = 0; i < algorithms.Length; i++) if (algorithms[i] == Algorithm.ToLower()) return true;

            return false;
        }

        private string GetDecoded_PHP_interop(string text)
        {

            // Hex is tested first, so text that is valid as both hex and Base64, such as "ABCD",
            // is read as hex.
            if (IsHex(text))
            {
                var decodedbytes = HexStringToAscii(text);
                var b64Result = Encoding.UTF8.GetString(decodedbytes);
                return b64Result;
            }
            else if (IsBase64(text))
            {
                return text;
            }
            else
            {
                throw new Exception("Invalid expression type. Expression is not hexadecimal or base64 encoded");
            }
        }

        /// <summary>
        /// Returns Base64 text in both cases: hex input is converted to bytes and re-encoded.
        /// </summary>
        private string GetDecoded(string text)
        {
            if (IsHex(text))
                return Convert.ToBase64String(HexStringToAscii(text));
            else if (IsBase64(text))
                return text;
            else
                throw new Exception("Invalid expression type. Expression is not hexadecimal or base64 encoded");
        }

        /// <summary>
        /// Same hex-first detection as the string overload, but returns the raw bytes.
        /// </summary>
        private byte[] GetDecoded(string text, bool bytearray)
        {
            if (IsHex(text))
                return HexStringToAscii(text);
            else if (IsBase64(text))
                return Convert.FromBase64String(text);
            else
                throw new Exception("Invalid expression type. Expression is not hexadecimal or base64 encoded");
        }

        /// <summary>
        /// Reads two characters at each even index; an odd length such as "ABC" makes Substring(2,
        /// 2) throw, unlike HexStringToAscii, which drops the last character.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }

        [ComVisible(true)]
        public byte[] HexStringToAscii(string HexText)
        {
            // An odd-length input drops its last character, so "ABC" gives the single byte 0xAB. A
            // non-hex pair makes the parse throw FormatException.
            int numberChars = HexText.Length;
            byte[] bytes = new byte[numberChars / 2];

            for (int i = 0; i < numberChars / 2; i++)
            {
                string ch = HexText.Substring(2 * i, 2);
                int val = int.Parse(ch, System.Globalization.NumberStyles.AllowHexSpecifier);
                bytes[i] = Convert.ToByte(HexText.Substring(2 * i, 2), 16);
            }
            return bytes;
        }

        public byte[] Hex2Bin(string hex)
        {
            // Same pairing rule as HexStringToAscii: an odd trailing character is ignored.
            int NumberChars = hex.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for (int i = 0; i < NumberChars / 2; i++)
            {
                int value = Convert.ToInt32(hex.Substring(2 * i, 2), 16);
                bytes[i] = (byte)value;
            }
            return bytes;
        }

        public bool IsHex(string text)
        {
            // Needs at least one character, so an empty string is not hex; Regex.IsMatch throws
            // ArgumentNullException on null.
            return Regex.IsMatch(text, @"^[0-9a-fA-F]+$");
        }

        public bool IsBase64(string text)
        {
            // Accepts only padded Base64 with no whitespace, whose length is a multiple of 4; an
            // empty string matches.
            return Regex.IsMatch(text, @"^(?:[A-Za-z0-9+/]{4})*(?:[A-Za-z0-9+/]{2}==|[A-Za-z0-9+/]{3}=)?$");
        }

        [ComVisible(true)]
        public string ToBase64(string text)
        {
            byte[] decoded = null;
            var valid = false;
            // Any decode failure falls back to treating the input as plain text.
            try { decoded = GetDecoded(text, true); valid = true; } catch { valid = false; }
            
            // For example, "4142" is hex and gives "QUI=", "QUI=" is Base64 and comes back
            // unchanged, and "hello!" is neither and gives "aGVsbG8h".
            if (!valid) decoded = Encoding.UTF8.GetBytes(text);

            return Convert.ToBase64String(decoded);
        }

        [ComVisible(true)]
        public void Log(string message)
        {
            // Logging is off while logPath is empty.
            if (logPath != "")
            {
                // Every I/O failure is swallowed, so a failed log write never interrupts the
                // crypto call that made it.
                try
                {
                    // The file name includes the time to the minute, so a new log file starts each
                    // minute.
                    string LogFilePath = Path.Combine(logPath, "security_log_" + DateTime.Now.ToString("yyyy.MM.dd.HH.mm") + ".txt");

                    // A header is written only when the current minute's file does not exist yet.
                    if (!File.Exists(LogFilePath))
                    {
                        File.AppendAllText(LogFilePath, "C-Solution Security LOG" + Environment.NewLine);
                        File.AppendAllText(LogFilePath, "-----------------------------------------------------------------------" + Environment.NewLine);
                        File.AppendAllText(LogFilePath, "-----------------------------------------------------------------------" + Environment.NewLine);
                    }

                    if (File.Exists(LogFilePath))
                    {
                        File.AppendAllText(LogFilePath, "[" + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "] " + message + Environment.NewLine);
                        File.AppendAllText(LogFilePath, "-----------------------------------------------------------------------" + Environment.NewLine);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns null rather than throwing when RSA raises a CryptographicException, after
        /// writing the message to the console; DoOAEPPadding chooses OAEP over PKCS#1 v1.5.
        /// </summary>
        public static byte[] RSAEncrypt(byte[] DataToEncrypt, RSAParameters RSAKeyInfo, bool DoOAEPPadding)
        {
            try
            {
                byte[] encryptedData;
                //Create a new instance of RSACryptoServiceProvider.
                using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider())
                {
                    //Import the RSA Key information. This needs
                    //to include the private key information.
                    RSA.ImportParameters(RSAKeyInfo);

                    //Encrypt the passed byte array and specify OAEP padding.  
                    //OAEP padding is only available on Microsoft Windows XP or
                    //later.  
                    encryptedData = RSA.Encrypt(DataToEncrypt, DoOAEPPadding);
                }
                return encryptedData;
            }
            //Catch and display a CryptographicException  
            //to the console.
            catch (CryptographicException e)
            {
                Console.WriteLine(e.Message);

                return null;
            }
        }

        /// <summary>
        /// Returns null on a CryptographicException, as RSAEncrypt does; RSAKeyInfo must include
        /// private parameters, and the padding flag must match the one used to encrypt.
        /// </summary>
        public static byte[] RSADecrypt(byte[] DataToDecrypt, RSAParameters RSAKeyInfo, bool DoOAEPPadding)
        {
            try
            {
                byte[] decryptedData;
                //Create a new instance of RSACryptoServiceProvider.
                using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider())
                {
                    //Import the RSA Key information. This needs
                    //to include the private key information.
                    RSA.ImportParameters(RSAKeyInfo);

                    //Decrypt the passed byte array and specify OAEP padding.  
                    //OAEP padding is only available on Microsoft Windows XP or
                    //later.  
                    decryptedData = RSA.Decrypt(DataToDecrypt, DoOAEPPadding);
                }
                return decryptedData;
            }
            //Catch and display a CryptographicException  
            //to the console.
            catch (CryptographicException e)
            {
                Console.WriteLine(e.ToString());

                return null;
            }
        }

        /// <summary>
        /// Parses pairs of hex digits and ignores an odd trailing character, so "abc" gives the
        /// single byte 0xAB.
        /// </summary>
        public static byte[] ParseKeyFromHex(string key)
        {
            var result = new byte[key.Length / 2];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Convert.ToByte(key.Substring(i * 2, 2), 16);
            }
            return result;
        }

    }
}
