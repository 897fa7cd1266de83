// Stand-in for the maker's cryptography library (ICA.NET.Cryptography): hashing of a buffer.
using System.Security.Cryptography;

namespace ICA.NET.Cryptography;

public static class Hasher
{
    public static byte[] HashData(HashAlgorithmName algorithm, byte[] data) => algorithm.Name switch
    {
        "MD5" => MD5.HashData(data),
        "SHA1" => SHA1.HashData(data),
        "SHA384" => SHA384.HashData(data),
        "SHA512" => SHA512.HashData(data),
        _ => SHA256.HashData(data),
    };
}
