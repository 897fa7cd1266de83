/*
 * Signs data through ICAPKI2 and returns the signature wrapped in PKCS7 armor lines; every
 * overload ends in SignDataCore.
 */
using System;
using System.Text;
using System.Security.Cryptography.X509Certificates;

using ICA.NET.ICAPKI2;

namespace QuariZo.Shared.Services.Crypto
{
	public class Icapki2Signer : IDataSigner
	{
		private Icapki2Executor _icapki;
		public Icapki2Signer(Icapki2Executor icapki)
		{
			_icapki = icapki ?? throw new ArgumentNullException(paramName: nameof(icapki));
		}

		/// <summary>
		/// Byte input is Base64-encoded and passed with dataInBase64 set to true. The certificate
		/// is converted to PEM with ToPem.
		/// </summary>
		public string SignData(byte[] data, X509Certificate2 certificate, string providerName)
		{
			return SignDataCore(Convert.ToBase64String(data), true, certificate.ToPem(), providerName, null);
		}

		public string SignData(byte[] data, string signingCertificatePem, string providerName)
		{
			return SignDataCore(Convert.ToBase64String(data), true, signingCertificatePem, providerName, null);
		}

		public string SignData(string data, string signingCertificatePem, string providerName)
		{
			return SignData(data, signingCertificatePem, providerName, null);
		}

		/// <summary>
		/// String input is passed unencoded with dataInBase64 false. Only this overload can name a
		/// reader; the others pass null.
		/// </summary>
		public string SignData(string data, string signingCertificatePem, string providerName, string? readerName)
		{
			return SignDataCore(data, false, signingCertificatePem, providerName, readerName);
		}

		private string SignDataCore(string data, bool dataInBase64, string signingCertificatePem, string providerName, string? readerName)
		{
			var c = new ICA.NET.ICAPKI2.Builders.Create.CreateSignDataBuilder()
					.SetData(data)
					.SetSigninCertificatePem(signingCertificatePem)
					.SetProviderName(providerName)
					.SetDataInBase64(dataInBase64)
					.SetReaderName(readerName)
					.Build();

			// The CreateSign result is placed between BEGIN and END PKCS7 lines separated by \n.
			return $"-----BEGIN PKCS7-----\n{_icapki.CreateSign(c)}\n-----END PKCS7-----";
		}
	}
}
