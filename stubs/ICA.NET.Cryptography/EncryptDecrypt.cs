// Stand-in for the maker's cryptography library (ICA.NET.Cryptography): AES encryption of a buffer.
// Format: AES-256-CBC with PKCS#7 padding, the 16-byte random IV written before the cipher text.
using System.Security.Cryptography;

namespace ICA.NET.Cryptography;

public static class EncryptDecrypt
{
    public static byte[] AesEncrypt(byte[] key, byte[] data)
    {
        using var aes = Aes.Create();
        aes.Key = key;
        aes.GenerateIV();
        var cipher = aes.EncryptCbc(data, aes.IV);
        return [.. aes.IV, .. cipher];
    }

    public static byte[] AesDecrypt(byte[] key, byte[] data)
    {
        using var aes = Aes.Create();
        aes.Key = key;
        return aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16));
    }
}
