/*
 * File formats a stored document can have; the member names match file extensions.
 */
namespace QuariZo.Shared.Services.StorageRestConnection.Insert {
	public enum StorageDocumentFileFormat {
		pdf,
		jpg,
		jpeg,
		png,
		zip,
		json,
		mkv,
		txt,
		pem,
		xml
	}
}
