/*
 * Turns on an extended PIN cache for one named smart-card reader and logs the outcome: success as
 * information, a false result as a warning, and any exception also as a warning.
 */
using ICA.NET.SmartCards;
using QuariZo.Shared.Services.Crypto;
using Microsoft.Extensions.Logging;

namespace QuariZo.Services.Crypto
{
    public class ReaderManager(ILogger<ReaderManager> logger) : IReaderManager
    {

        private readonly ILogger<ReaderManager> _logger = logger;
        public void EnableReaderPinCache(string readerName)
        {
            _logger.LogInformation("Enabling PIN cache for reader {readerName}", readerName);
            try
            {
                if (MinidriverUtils.SetExtendedPinCache(readerName))
                {
                    _logger.LogInformation("PIN cache set successfully.");
                }
                else
                {
                    _logger.LogWarning("Setting reader PIN cache returned false");
                }
            }
            catch (Exception ex)
            {
                // The exception is caught and only logged, so callers get no failure signal apart
                // from the log entry.
                _logger.LogWarning(ex, "PIN cache could not be set due to the following error: {ex.Message}", ex.Message);
            }
        }
    }
}
