/*
 * Certificate authority kind passed to the storage REST client.
 */
namespace QuariZo.Shared.Services.StorageRestConnection {
	public enum CaType {
		Q,
		S
	}
}
