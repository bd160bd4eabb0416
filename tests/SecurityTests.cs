/*
 * Checks BelleTec's Security through round trips. One instance encrypts a text, and a fresh
 * instance decrypts it given only the encryptor's SecureAesKey. This covers rsa, aes-256,
 * rijndael-128 and rsa-aes-256, with PEM or XML keys. Hash algorithms are checked against fixed
 * digests, unknown algorithms against empty output, and bad keys against ArgumentException. The
 * remaining public helpers, logging and Security2 are called directly.
 */
using System.Security.Cryptography;
using System.Text;
using BelleTec;
using Xunit;

namespace Tests
{
    public class SecurityTests
    {
        const string Text = "PO WWW.SHOP.EXAMPLE";
        /// <summary>
        /// Reads PEM files from a keys folder beside the test binaries.
        /// </summary>
        static string Key(string name) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "keys", name + ".pem"));

        /// <summary>
        /// Only SecureAesKey passes from the encryptor to the decryptor, so decryption must need
        /// nothing else from the encrypting instance.
        /// </summary>
        static string RoundTrip(Security encrypt, Func<Security> decryptor, string text)
        {
            var encrypted = encrypt.Encrypt(text);
            // Fails if Encrypt returns its input unchanged.
            Assert.NotEqual(text, encrypted);
            var decrypt = decryptor();
            decrypt.SecureAesKey = encrypt.SecureAesKey;
            return decrypt.Decrypt(encrypted);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RsaRoundTripsWithPemKeys(bool hex)
        {
            // HexEncode is set only on the encryptor, so both rows expect Decrypt to accept either
            // output form.
            var encrypt = new Security { Algorithm = "rsa", HexEncode = hex, RsaPublicKey = Key("merchant_public") };
            var decrypted = RoundTrip(encrypt, () => new Security { Algorithm = "rsa", RsaPrivateKey = Key("merchant_private") }, "0123456789abcdef0123456789abcdef");
            Assert.Equal("0123456789abcdef0123456789abcdef", decrypted);
        }

        [Theory]
        [InlineData("aes-256", false)]
        [InlineData("aes-256", true)]
        [InlineData("rijndael-128", true)]
        public void AesRoundTripsLongText(string algorithm, bool hex)
        {
            // The text is 180 copies of a 28-character element containing non-ASCII letters, plus
            // "end": 5,043 characters in all, far past one AES block.
            var text = string.Concat(Enumerable.Repeat("<item>ăîșț 0123456789</item>", 180)) + "end";
            // A local function gives both sides identical settings: a 32-character key and a
            // 16-character IV.
            Security Make() => new Security { Algorithm = algorithm, HexEncode = hex, AesKey = "0123456789abcdef0123456789abcdef", Iv = "fedcba9876543210" };
            Assert.Equal(text, RoundTrip(Make(), Make, text));
        }

        [Theory]
        [InlineData("")]
        [InlineData("SALT")]
        public void RsaAesRoundTripsWithAndWithoutSalt(string salt)
        {
            var encrypt = new Security { Algorithm = "rsa-aes-256", Salt = salt, RsaPublicKey = Key("merchant_public") };
            var decrypted = RoundTrip(encrypt, () => new Security { Algorithm = "rsa-aes-256", Salt = salt, RsaPrivateKey = Key("merchant_private") }, Text);
            Assert.Equal(Text, decrypted);
            // When a salt is given, the test expects it to appear inside the SecureAesKey the
            // encryptor produced.
            if (salt != "") Assert.Contains(salt, encrypt.SecureAesKey);
        }

        [Fact]
        public void RsaAesRoundTripsWithXmlKeys()
        {
            using var rsa = RSA.Create(2048);
            // With IsXmlRsaKeyInfo set, the keys are given in .NET's RSA XML form: the public part
            // for encrypting and the full key for decrypting.
            var encrypt = new Security { Algorithm = "rsa-aes-256", IsXmlRsaKeyInfo = true, RsaPublicKey = rsa.ToXmlString(false) };
            var decrypted = RoundTrip(encrypt, () => new Security { Algorithm = "rsa-aes-256", IsXmlRsaKeyInfo = true, RsaPrivateKey = rsa.ToXmlString(true) }, Text);
            Assert.Equal(Text, decrypted);
        }

        [Theory]
        [InlineData("sha-512", "", "1BA1AC1D47021BE9ADADB2FC180B21E516E7FA18FCDC610D815ED4D1370DEB18B94CA7FABDF3A98471A6F067E131F512FA012B065E6E0BBE193A3BE14EF629D9")]
        [InlineData("hmacsha-512", "<HMAC_SHA512_KEY>", "5BF20816C57D498A9EFBC718B27BA46CF83E5EAEC7E1246EDD76353A1AD01672D43DDF985E0D3553E3DE7CC2D5992E7546A5638ABF82CCD8D6D4929799CE695E")]
        [InlineData("hmacsha-256", "00112233445566778899aabbccddeeff", "FBFBBF610D18911BCF27F4BE72F7F807EB3F4E97EF2237149651FEA42F32B824")]
        [InlineData("hmacsha-256", "merchant-key", "DE69FD7BA1F53601C89F398380D229A22236035A3502A7287E091AB7DB3C0C81")]
        [InlineData("md5", "", "c855774e9a57be8d22092327ee5037e7")]
        public void HashesGiveKnownDigests(string algorithm, string key, string digest)
        {
            // Both HMAC keys get the same value, so each row works whichever key its algorithm
            // reads. The expected digests are uppercase hex, except md5's, which is lowercase.
            var security = new Security { Algorithm = algorithm, HexEncode = true, HmacSha512Key = key };
            ((ISecurity)security).HmacSha256Key = key; // as a COM client sets it
            Assert.Equal(digest, security.Encrypt(Text));
        }

        [Fact]
        public void UnknownAlgorithmGivesEmpty()
        {
            var security = new Security { Algorithm = "des" };
            // An unknown algorithm gives empty text in both directions instead of throwing.
            Assert.Equal("", security.Encrypt(Text));
            Assert.Equal("", security.Decrypt("00"));
        }

        [Fact]
        public void FailuresThrowInsteadOfReturningText()
        {
            // A five-character AES key and a string that is not an RSA key must each raise
            // ArgumentException or a subclass.
            var aes = new Security { Algorithm = "aes-256", AesKey = "short", Iv = "fedcba9876543210" };
            Assert.ThrowsAny<ArgumentException>(() => aes.Encrypt(Text));
            var rsa = new Security { Algorithm = "rsa", RsaPublicKey = "not a key" };
            Assert.ThrowsAny<ArgumentException>(() => rsa.Encrypt(Text));
        }

        [Fact]
        public void PublicHelpersConvertAndLog()
        {
            var security = new Security();
            Assert.Equal(new byte[] { 0x0A, 0xFF }, security.HexStringToAscii("0aff"));
            Assert.Equal(new byte[] { 0x0A, 0xFF }, security.Hex2Bin("0AFF"));
            Assert.Equal(new byte[] { 0x0A, 0xFF }, Security.StringToByteArray("0aff"));
            Assert.Equal(new byte[] { 0x0A, 0xFF }, Security.ParseKeyFromHex("0aff"));
            Assert.True(security.IsHex("0aff") && !security.IsHex("xyz"));
            // "Cv8" lacks its padding character, so it is not counted as Base64.
            Assert.True(security.IsBase64("Cv8=") && !security.IsBase64("Cv8"));
            // ToBase64 decodes hex input first: "0aff" becomes the bytes 0A FF, which encode as
            // "Cv8=". Text that is not hex is encoded from its UTF-8 bytes.
            Assert.Equal("Cv8=", security.ToBase64("0aff"));
            Assert.Equal(Convert.ToBase64String(Encoding.UTF8.GetBytes("not hex!")), security.ToBase64("not hex!"));

            using var rsa = RSA.Create(2048);
            // The same true flag is passed to both static RSA calls.
            var encrypted = Security.RSAEncrypt(Encoding.UTF8.GetBytes(Text), rsa.ExportParameters(false), true);
            Assert.Equal(Text, Encoding.UTF8.GetString(Security.RSADecrypt(encrypted, rsa.ExportParameters(true), true)));

            var folder = Directory.CreateTempSubdirectory().FullName;
            security.logPath = folder;
            security.Log("logged line");
            // Log is expected to write exactly one file in logPath, and that file contains the
            // message.
            Assert.Contains("logged line", File.ReadAllText(Assert.Single(Directory.GetFiles(folder))));
        }

        [Fact]
        public void Security2PrintsHmacOfItsText()
        {
            var output = new StringWriter();
            var console = Console.Out;
            // Console output is captured to read what Encrypt prints, and the finally block
            // restores it even if Encrypt throws.
            Console.SetOut(output);
            try { Security2.INSTANCE.Encrypt(); }
            finally { Console.SetOut(console); }
            // The expected digest is the same as the hmacsha-512 row of HashesGiveKnownDigests.
            Assert.Contains("crypt:>>5BF20816C57D498A9EFBC718B27BA46CF83E5EAEC7E1246EDD76353A1AD01672D43DDF985E0D3553E3DE7CC2D5992E7546A5638ABF82CCD8D6D4929799CE695E", output.ToString());
        }
    }
}
