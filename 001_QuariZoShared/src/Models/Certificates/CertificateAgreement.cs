/*
 * State of one agreement across download, preview and signing, with downloaded and signed derived
 * from the byte arrays.
 */
namespace QuariZo.Shared.Models.Certificates {
	public record CertificateAgreement {
		public bool IsRequired { get; set; }
		public byte[] Data { get; set; }
		public bool IsDownloaded => Data != null && Data.Length > 0;
		public bool IsPreviewed { get; set; }
		public byte[] SignedData { get; set; }
		public byte[] ExternalSignature { get; set; }
		/// <summary>
		/// Needs both SignedData and ExternalSignature non-empty; either one alone leaves it false.
		/// </summary>
		public bool IsSigned => SignedData != null && SignedData.Length > 0 && ExternalSignature != null && ExternalSignature.Length > 0;
	}
}
