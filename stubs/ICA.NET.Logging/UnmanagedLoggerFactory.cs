// Stand-in for the maker's logging bridge (ICA.NET.Logging.*): hands a Microsoft.Extensions.Logging
// logger to native code. There is no native code here; the handle names a logger kept in a table.
using System.Collections.Concurrent;
using ICA.NET.Logging.Interface;
using Microsoft.Extensions.Logging;

namespace ICA.NET.Logging.Interface
{
    public interface ICA_LogInterface
    {
        void Log(int level, string message);
    }
}

namespace ICA.NET.Logging.MicrosoftExtensionsLogging
{
    public class UnmanagedLoggerFactory(ILoggerFactory loggerFactory)
    {
        private static readonly ConcurrentDictionary<IntPtr, UnmanagedLogger> Loggers = new();
        private static int _lastHandle;

        public UnmanagedLogger CreateLogger(string categoryName)
        {
            var handle = (IntPtr)Interlocked.Increment(ref _lastHandle);
            var logger = new UnmanagedLogger(handle, loggerFactory.CreateLogger(categoryName));
            Loggers[handle] = logger;
            return logger;
        }

        public static UnmanagedLogger? FromHandle(IntPtr handle) => Loggers.TryGetValue(handle, out var logger) ? logger : null;
    }

    public class UnmanagedLogger(IntPtr handle, ILogger logger) : ICA_LogInterface
    {
        public IntPtr Handle { get; } = handle;

        public void Log(int level, string message) => logger.Log((LogLevel)Math.Clamp(level, 0, 6), "{Message}", message);
    }
}
