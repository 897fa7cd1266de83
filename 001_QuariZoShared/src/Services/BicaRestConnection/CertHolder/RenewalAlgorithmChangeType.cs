/*
 * Rules for the key algorithm at renewal, read from "renewalAlg".
 */
namespace QuariZo.Shared.Services.BicaRestConnection.CertHolder {
	public enum RenewalAlgorithmChangeType {
		Choice,
		Unchange,
		Rsa4096,
		Ecc384
	}
}
