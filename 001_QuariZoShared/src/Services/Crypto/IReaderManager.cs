/*
 * Turns on PIN caching for the card reader with the given name.
 */
using ICA.NET.ICAPKI2;
using ICA.NET.ICAPKI2.RequestParameters;

namespace QuariZo.Shared.Services.Crypto
{
    public interface IReaderManager
    {
        void EnableReaderPinCache(string readerName);
    }
}
