/*
 * Extension that sorts certificate types into qualified and other.
 */
namespace QuariZo.Shared.Models.Certificates {
	public static class CertTypeExtensions {
		/// <summary>
		/// True only for the six listed Qualified variants; any other value, including enum members
		/// added later, gives false.
		/// </summary>
		public static bool IsQualified(this CertificateType certificateType)
			=> certificateType switch {
				CertificateType.Prod_Qualified
					or CertificateType.Prod_Twins_Qualified
					or CertificateType.Test_Qualified
					or CertificateType.Test_Twins_Qualified
					or CertificateType.Dev_Qualified
					or CertificateType.Dev_Twins_Qualified
					=> true,
				_ => false
			};
	}
}
