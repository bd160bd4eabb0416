using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
namespace BelleTec
{
    [Guid("BABA1D00-3474-48B3-8E0B-07ED7E4A9703")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Security : ISecurity
    {
        private const string supported_algorithms = "rsa;aes-256;rsa-aes-256;rijndael-128;sha-512;hmacsha-512";
        private Security _lock = null;
        private const string default_algoritm = "rsa-aes-256";
        private string RandomAesKey
        {
            get
            {
                var key = new byte[32-10];
                var generator = new System.Security.Cryptography.RNGCryptoServiceProvider();
                generator.GetBytes(key);
                return key.ToBase64();
            }
        }
        [ComVisible(true)]
        public string Iv { get => _iv; set => _iv = value; }
        [ComVisible(true)]
        public string Salt { get => _salt; set => _salt = value; }
        [ComVisible(true)]
        public string RsaPrivateKey { get => _rsaprvkey; set => _rsaprvkey = value; }
        [ComVisible(true)]
        public string RsaPublicKey { get => _rsapublickey; set => _rsapublickey = value; }
        [ComVisible(true)]
        public string AesKey { get => _aeskey; set => _aeskey = value; }
        [ComVisible(true)]
        public string SecureAesKey { get => _secureaeskey; set => _secureaeskey = value; }
        [ComVisible(true)]
        public string Algorithm { get { if (_algorithm == string.Empty) return default_algoritm; else return _algorithm; } set => _algorithm = value; }
        [ComVisible(true)]
        public bool HexEncode { get => _hex; set => _hex = value; }
        [ComVisible(true)]
        public bool IsXmlRsaKeyInfo { get => _xmlRsaKeyInfo; set => _xmlRsaKeyInfo = value; }
        [ComVisible(true)]
        public string HmacSha512Key { get => _hmacsha512Key; set => _hmacsha512Key = value; }
        private string _iv = "0000000000000000"; 
        private string _salt = "";
        private string _rsaprvkey = "";
        private string _rsapublickey = "";
        private string _aeskey = "";
        private string _secureaeskey = "";
        private string _algorithm = "";
        //HexEncode encrypted text result
        private bool _hex = false;
        private bool _xmlRsaKeyInfo = false;
        private string _hmacsha512Key = "";
        public Security()
        {
            _lock = this;
        }
        [ComVisible(true)]
        public string Encrypt(string text)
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
                                return EncryptRSA(text);
                            case "aes-256":
                                return EncryptAES(text, HexEncode);
                            case "rijndael-128":
                                return EncryptAES(text, HexEncode, true);
                            case "rsa-aes-256":
                                {
                                    if (IsXmlRsaKeyInfo) return EncryptRSAAES(text, true); else return EncryptRSAAES(text, false);
                                }
                            case "sha-512":
                                return HashSha512(text, HexEncode);
                            case "hmacsha-512":
                                return HmacSha512(text, HmacSha512Key, HexEncode);
                        }

                    }
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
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
                                return DecryptAES(encrypted, HexEncode, true);
                            case "rsa-aes-256":
                                {
                                    if (IsXmlRsaKeyInfo) return DecryptRSAAES(encrypted, true); else return DecryptRSAAES(encrypted, false);
                                }

                        }
                    }
                }
                return "";
            }
            catch (Exception ex) { return ex.Message; }


        }

        private string EncryptRSAAES(string text, bool useXmlRsaKeyInfo = false)
        {
            try
            {

                _aeskey = RandomAesKey;
                var data = EncryptAES(text, HexEncode);
                var key = "";
                if (!useXmlRsaKeyInfo) key = EncryptRSA(_aeskey); else key = EncryptRSA(_aeskey, RsaPublicKey, true);
                if (!string.IsNullOrEmpty(Salt)) SecureAesKey = EnforceConfidentiality(key, Salt); else SecureAesKey = key;
                return data;
            }
            catch (Exception ex) { throw ex; }
        }
        private string EncryptAES(string text, bool hex = true)
        {
            try
            {

                System.Security.Cryptography.AesCryptoServiceProvider crypt = new System.Security.Cryptography.AesCryptoServiceProvider();
                crypt.KeySize = 256;
                crypt.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
                crypt.Mode = System.Security.Cryptography.CipherMode.CBC;
                var iAesKey = Encoding.UTF8.GetBytes(AesKey);
                System.Security.Cryptography.ICryptoTransform encryptor = crypt.CreateEncryptor(iAesKey, Encoding.UTF8.GetBytes(Iv));

                using (var msEncrypt = new System.IO.MemoryStream())
                {
                    var iData = Encoding.UTF8.GetBytes(text);
                    using (var csEncrypt = new System.Security.Cryptography.CryptoStream(msEncrypt, encryptor,
                                        System.Security.Cryptography.CryptoStreamMode.Write))
                    {
                        csEncrypt.Write(iData, 0, iData.Length);
                    }
                    var btArray = msEncrypt.ToArray();

                    if (hex)
                    {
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
        private string EncryptAES(string text, bool hex = true, bool phpInterop = true)
        {
            try
            {
                using (var rm = new System.Security.Cryptography.RijndaelManaged())
                {
                    rm.KeySize = 256;
                    rm.Mode = System.Security.Cryptography.CipherMode.CBC;
                    rm.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

                    var k = Encoding.UTF8.GetBytes(AesKey);
                    rm.Key = k;
                    var ivArray = Encoding.UTF8.GetBytes(Iv);
                    rm.IV = ivArray;

                    var encryptor = rm.CreateEncryptor(rm.Key, rm.IV);

                    using (var msEncrypt = new System.IO.MemoryStream())
                    {
                        var iData = Encoding.UTF8.GetBytes(text);
                        using (var csEncrypt = new System.Security.Cryptography.CryptoStream(msEncrypt, encryptor,
                                            System.Security.Cryptography.CryptoStreamMode.Write))
                        {
                            csEncrypt.Write(iData, 0, iData.Length);
                        }

                        var btArray = msEncrypt.ToArray();
                        if (hex)
                        {
                            var base64encoded = Convert.ToBase64String(btArray);
                            var data = Encoding.UTF8.GetBytes(base64encoded);
                            var hexencoded = BitConverter.ToString(data).Replace("-", "");
                            return hexencoded;

                        }
                        else
                        {
                            string decrypted = System.Convert.ToBase64String(btArray);
                            return decrypted;
                        }
                    }
                }
            }
            catch (Exception ex) { throw ex; }
        }
        private string EncryptRSA(string data)
        {
            try
            {
                byte[] bytes;
                using (var cryptor = new System.Security.Cryptography.RSACryptoServiceProvider())
                {
                    cryptor.PersistKeyInCsp = false;
                    cryptor.FromXmlString(RsaKeyConverter.PemToXml(RsaPublicKey));
                    bytes = cryptor.Encrypt(Encoding.UTF8.GetBytes(data), false);
                }
                if (!HexEncode) return System.Convert.ToBase64String(bytes);
                else return BitConverter.ToString(bytes).Replace("-", "");

            }
            catch (Exception ex) { throw ex; }
        }
        private string EncryptRSA(string dataToEncrypt, string keyinfo, bool xml)
        {
            try
            {
                byte[] plainBytes = Encoding.UTF8.GetBytes(dataToEncrypt);
                Byte[] encBytes;
                using (var RSA = new System.Security.Cryptography.RSACryptoServiceProvider())
                {
                    RSA.PersistKeyInCsp = false;
                    RSA.FromXmlString(keyinfo);
                    encBytes = RSA.Encrypt(plainBytes, false);

                    if (!HexEncode) return System.Convert.ToBase64String(encBytes);
                    else return BitConverter.ToString(encBytes).Replace("-", "");
                }
            }
            catch (System.Security.Cryptography.CryptographicException ex)
            {
                throw ex;
            }
          
        }
        private string HashSha512(string data, bool hexresult)
        {
            if (data == null)
                return null;
            Byte[] bytes = Encoding.UTF8.GetBytes(data);
            System.Security.Cryptography.SHA512 sha512 = new System.Security.Cryptography.SHA512Managed();
            Byte[] encBytes = sha512.ComputeHash(bytes);
            if (!hexresult)
            {
                return System.Convert.ToBase64String(encBytes);
            }
            else
            {
                String result = "";
                foreach (byte b in encBytes)
                {
                    result += String.Format("{0:X2}", b);
                }

                return result;
            }

        }
        private string HmacSha512(string data, string key, bool hexresult)
        {
            using (var hmac = new System.Security.Cryptography.HMACSHA512(Encoding.UTF8.GetBytes(key)))
            {
                Console.WriteLine(data);
                var contentBytes = Encoding.UTF8.GetBytes(data);
                var signatureBytes = hmac.ComputeHash(contentBytes);
                lock (signatureBytes)
                {
                    if (!hexresult)
                    {
                        return System.Convert.ToBase64String(signatureBytes);
                    }
                    else
                    {
                        var signature = new StringBuilder();
                        foreach (byte b in signatureBytes)
                        {
                            signature.Append(String.Format("{0:X2}", b));
                        }
                        return signature.ToString();
                    }
                }
            }
        }
        private string DecryptRSAAES(string hexencrypted, bool useXmlRsaKeyInfo = false)
        {
            try
            {

                var key = "";
                if (!string.IsNullOrEmpty(Salt)) key = SecureAesKey.Replace(Salt, ""); else key = SecureAesKey;
                if (!useXmlRsaKeyInfo) _aeskey = DecryptRSA(key); else _aeskey = DecryptRSA(key, RsaPrivateKey, true);
                var data = DecryptAES(hexencrypted, HexEncode);
                return data;
            }
            catch (Exception ex) { throw ex; }
        }
        private string DecryptAES(string text, bool hex = true)
        {
            try
            {
                var encryptedtext = GetDecoded(text);

                System.Security.Cryptography.AesCryptoServiceProvider crypt = new System.Security.Cryptography.AesCryptoServiceProvider();
                crypt.BlockSize = 128;
                crypt.KeySize = 256;
                crypt.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
                crypt.Mode = System.Security.Cryptography.CipherMode.CBC;
                var k = Encoding.UTF8.GetBytes(AesKey);
                crypt.Key = k;
                crypt.IV = Encoding.UTF8.GetBytes(Iv);

                var decryptor = crypt.CreateDecryptor(crypt.Key, crypt.IV);
                var encryptedByteArray = Convert.FromBase64String(encryptedtext);
                var decryptedArray = new byte[encryptedtext.Length];
                var decryptedLength = 0;
                using (var msDecrypt = new System.IO.MemoryStream(encryptedByteArray))
                {
                    using (var csDecrypt = new System.Security.Cryptography.CryptoStream(msDecrypt, decryptor, System.Security.Cryptography.CryptoStreamMode.Read))
                    {
                        decryptedLength = csDecrypt.Read(decryptedArray, 0, decryptedArray.Length);
                    }
                }
                string decrypted = System.Text.Encoding.UTF8.GetString(decryptedArray, 0, decryptedLength);
                return decrypted;
            }
            catch (Exception ex) 
            {
                throw ex; }

        }
        private string DecryptAES(string text, bool hex = true, bool phpInterop = true)
        {
            try
            {
                var encryptedtext = GetDecoded_PHP_interop(text);

                using (var rm = new System.Security.Cryptography.RijndaelManaged())
                {
                    rm.KeySize = 256;
                    rm.BlockSize = 128;
                    //Mode: Strictly needed by CBC Mode, MODE_CBC from Php's libmcrypt
                    rm.Mode = System.Security.Cryptography.CipherMode.CBC;
                    rm.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

                    var AesKeyArray = Encoding.UTF8.GetBytes(AesKey);
                    rm.Key = AesKeyArray;
                    rm.IV = Encoding.UTF8.GetBytes(Iv);

                    var decryptor = rm.CreateDecryptor(rm.Key, rm.IV);
                    var enryptedByteArray = Convert.FromBase64String(encryptedtext);
                    var decryptedArray = new byte[encryptedtext.Length];
                    var decryptedLength = 0;

                    using (var msDecrypt = new System.IO.MemoryStream(enryptedByteArray))
                    {
                        using (var csDecrypt = new System.Security.Cryptography.CryptoStream(msDecrypt, decryptor, System.Security.Cryptography.CryptoStreamMode.Read))
                        {
                            decryptedLength = csDecrypt.Read(decryptedArray, 0, decryptedArray.Length);
                        }
                    }
                    string decrypted = System.Text.Encoding.UTF8.GetString(decryptedArray, 0, decryptedLength);

                    return decrypted;
                }
            }
            catch (Exception ex) 
            {
                throw ex; 
            }

        }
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
                    bytes = cryptor.Decrypt(plainBytes, false);
                }
                return Encoding.UTF8.GetString(bytes);

            }
            catch (System.Security.Cryptography.CryptographicException ex)
            {
                throw ex;
            }

        }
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
        private string ComputeSalt(string base64encodded)
        {
            var bytes = Convert.FromBase64String(base64encodded);
            var result = new List<byte>();
            for (var i = 0; i < bytes.Length; i++)
            {
                result.Add((byte)(bytes[i] ^ bytes[bytes.Length - 1 - i]));
            }

            var xored = Convert.ToBase64String(result.ToArray());
            return xored;
        }
        private string EnforceConfidentiality(string part1
                                                , string part2)
        {
            System.Random random = new System.Random();
            var pos = random.Next(0, part1.Length);

            string left = part1.Substring(0, pos);
            string right = part1.Substring(pos, part1.Length - pos);
            return left + part2 + right;
        }
        private bool CheckAlgoritm()
        {
            var algos = supported_algorithms.Split(';');
            for (int i = 0; i < algos.Length; i++)
            {
                if (algos[i] == Algorithm.ToLower()) return true;
            }
            return false;
        }
        //used in decrypt
        private string GetDecoded_PHP_interop(string text)
        {
            if (IsHex(text))
            {
                var ascii = HexStringToAscii(text);
                var s = Encoding.UTF8.GetString(ascii);
                return s;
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
        private string GetDecoded(string text)
        {
            if (IsHex(text))
            {
                return Convert.ToBase64String(HexStringToAscii(text));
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
        private byte[] GetDecoded(string text, bool bytearray)
        {
            if (IsHex(text))
            {
                return HexStringToAscii(text);
            }
            else if (IsBase64(text))
            {

                return Convert.FromBase64String(text);
            }
            else
            {

                throw new Exception("Invalid expression type. Expression is not hexadecimal or base64 encoded");
            }
        }
        [ComVisible(true)]
        public byte[] HexStringToAscii(string HexText)
        {
            int NumberChars = HexText.Length / 2;
            byte[] bytes = new byte[NumberChars];
            for (int i = 0; i < NumberChars; ++i)
            {
                bytes[i] = Convert.ToByte(HexText.Substring(2 * i, 2), 16);
            }
            return bytes;
        }
        public byte[] Hex2Bin(string hex)
        {
            int NumberChars = hex.Length / 2;
            byte[] bytes = new byte[NumberChars];
            for (int i = 0; i < NumberChars; ++i)
            {
                var value = Convert.ToInt32(hex.Substring(2 * i, 2), 16);
                bytes[i] = (byte)value;
            }
            return bytes;
        }
        public bool IsHex(string text)
        {
            return Regex.IsMatch(text, @"^[0-9a-fA-F]+$");

        }
        public bool IsBase64(string text)
        {
            return Regex.IsMatch(text, @"^(?:[A-Za-z0-9+/]{4})*(?:[A-Za-z0-9+/]{2}==|[A-Za-z0-9+/]{3}=)?$", RegexOptions.None); ;
        }
        [ComVisible(true)]
        public string ToBase64(string text)
        {
            byte[] b = null;
            bool isBase64 = false;
            try
            {
                b = GetDecoded(text, true);
                isBase64 = true;
            }
            catch
            {
                isBase64 = false;
            }
            if (!isBase64) b = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(b);
        }
    }
}
