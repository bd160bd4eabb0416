using System;
using System.Runtime.InteropServices;

namespace BelleTec
{
    [Guid("11DE8B9F-536F-446B-9005-502BDB06332D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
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
        [DispId(13)]
        bool IsXmlRsaKeyInfo { get; set; }
        [DispId(14)]
        string HmacSha512Key { get; set; }
    }
}
