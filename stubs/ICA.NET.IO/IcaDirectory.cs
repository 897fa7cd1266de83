// Stand-in for the maker's IO library (ICA.NET.IO): the application's well-known folders. Each path
// ends with a separator, as the callers append file names directly.
namespace ICA.NET.IO;

public static class IcaDirectory
{
    public static string GetApplicationExeDirectory() => WithSeparator(AppContext.BaseDirectory);

    public static string GetLocalAppDataDirectory() =>
        WithSeparator(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create));

    public static string GetApplicationTempDirectory(bool create)
    {
        var dir = WithSeparator(Path.Combine(Path.GetTempPath(), AppDomain.CurrentDomain.FriendlyName));
        if (create)
            Directory.CreateDirectory(dir);
        return dir;
    }

    private static string WithSeparator(string path) =>
        path.EndsWith(Path.DirectorySeparatorChar) ? path : path + Path.DirectorySeparatorChar;
}
