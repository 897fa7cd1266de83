using ICA.NET.ICAPKI2.Builders.Create;
using ICA.NET.ICAPKI2;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace QuariZo.Shared.Services.Crypto
{
    public class Icapki2Signer : IDataSigner
    {
        private Icapki2Executor _icapki;

        public Icapki2Signer(Icapki2Executor icapki)
        {
            _icapki = icapki ?? throw new ArgumentNullException(nameof(icapki));
        }


        /// <summary>
        /// The byte overloads decode the data as UTF-8 text before signing, so bytes that are not
        /// valid UTF-8 are replaced during decoding and will not be signed as given.
        /// </summary>
        public string SignData(byte[] data, X509Certificate2 certificate, string providerName)
        {
            return SignData(Encoding.UTF8.GetString(data), certificate.ToPem(), providerName);
        }

        public string SignData(byte[] data, string signingCertificatePem, string providerName)
        {
            return SignData(Encoding.UTF8.GetString(data), signingCertificatePem, providerName);
        }

        public string SignData(string data, string signingCertificatePem, string providerName)
        {
            return SignData(data, signingCertificatePem, providerName, null);
        }

        /// <summary>
        /// The data is passed as plain text, not Base64. A null reader name is passed on to the
        /// builder as it is.
        /// </summary>
        public string SignData(string data, string signingCertificatePem, string providerName, string? readerName)
        {
            var createSignData = new CreateSignDataBuilder()
                .SetData(data)
                .SetSigninCertificatePem(signingCertificatePem)
                .SetProviderName(providerName)
                .SetDataInBase64(false)
                .SetReaderName(readerName)
                .Build();
            string result = _icapki.CreateSign(createSignData);

            // The signature returned by the executor is wrapped in PKCS7 PEM armour, with a single
            // newline after each line.
            return $"-----BEGIN PKCS7-----\n" +
                $"{result}\n" +
                $"-----END PKCS7-----";
        }
    }
}
