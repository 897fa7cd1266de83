/*
 * Signs byte or string data and returns the result as a string. The certificate is given as PEM
 * text or an X509Certificate2, together with a provider name.
 */
using System.Security.Cryptography.X509Certificates;

namespace QuariZo.Shared.Services.Crypto
{
    public interface IDataSigner
    {
        string SignData(byte[] data, string signingCertificatePem, string providerName);

        string SignData(byte[] data, X509Certificate2 certificate, string providerName);

        string SignData(string data, string signingCertificatePem, string providerName);

        /// <summary>
        /// The only overload that also names a card reader.
        /// </summary>
        string SignData(string data, string signingCertificatePem, string providerName, string readerName);
    }
}
