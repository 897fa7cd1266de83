/*
 * Signs data through Icapki2Executor.CreateSign and returns the result wrapped as PKCS7 PEM text.
 * All public overloads funnel into the private five-argument method. Byte arrays are
 * Base64-encoded and flagged dataInBase64 true, while strings go through as given with the flag
 * false. Only the four-argument string overload passes a reader name; the others send null.
 */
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
        /// The byte overloads pass the data to the builder as Base64, so the bytes are signed
        /// as given.
        /// </summary>
        public string SignData(byte[] data, X509Certificate2 certificate, string providerName)
        {
            return SignData(Convert.ToBase64String(data), certificate.ToPem(), providerName, null, true);
        }

        public string SignData(byte[] data, string signingCertificatePem, string providerName)
        {
            return SignData(Convert.ToBase64String(data), signingCertificatePem, providerName, null, true);
        }

        public string SignData(string data, string signingCertificatePem, string providerName)
        {
            return SignData(data, signingCertificatePem, providerName, null);
        }

        public string SignData(string data, string signingCertificatePem, string providerName, string? readerName)
        {
            return SignData(data, signingCertificatePem, providerName, readerName, false);
        }

        private string SignData(string data, string signingCertificatePem, string providerName, string? readerName, bool dataInBase64)
        {
            var createSignData = new CreateSignDataBuilder()
                .SetData(data)
                .SetSigninCertificatePem(signingCertificatePem)
                .SetProviderName(providerName)
                .SetDataInBase64(dataInBase64)
                .SetReaderName(readerName)
                .Build();
            // The executor's output is placed between the PEM markers verbatim, with no line
            // wrapping and no trailing newline, so a result of "ABC" becomes the BEGIN line, ABC,
            // then the END line.
            string result = _icapki.CreateSign(createSignData);

            return $"-----BEGIN PKCS7-----\n" +
                $"{result}\n" +
                $"-----END PKCS7-----";
        }
    }
}
