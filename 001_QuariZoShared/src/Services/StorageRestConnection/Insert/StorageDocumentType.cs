/*
 * Kinds of stored document; the only kind is a renewal agreement.
 */
namespace QuariZo.Shared.Services.StorageRestConnection.Insert {
	public enum StorageDocumentType {
		AGREEMENT_RENEWAL
	}
}
