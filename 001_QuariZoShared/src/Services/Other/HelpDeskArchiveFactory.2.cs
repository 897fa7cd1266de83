/*
 * Collects diagnostic data into a temporary folder, zips it, encrypts the zip and returns the path
 * of the encrypted file. Create drives the steps in order: the folder is wiped and recreated, each
 * private helper writes one piece into it (configuration dump, copied config files, file hashes,
 * provider list, optional log), then CreateZip and EncryptZip run and the folder is removed. The
 * helpers share only that folder path and the injected config manager and executor, so a new step
 * must run after the folder exists and before CreateZip.
 */
using System.Diagnostics;
using System.IO.Compression;
using ICA.NET.Cryptography;
using ICA.NET.ICAPKI2;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Utils;
using Microsoft.Extensions.Logging;

namespace QuariZo.Shared.Services.Other;

/// <summary>
/// Create zip with information for helpdesk.
/// </summary>
public sealed class HelpDeskArchiveFactory
{
    /// <summary>
    /// Base64 text decoded into the key that EncryptZip passes to the encryption call for every
    /// archive.
    /// </summary>
    private const string AES_KEY = "<BASE64_AES_KEY_PLACEHOLDER>";
    private readonly ILogger<HelpDeskArchiveFactory> _logger;
    private readonly NCConfigManager _configManager;
    private readonly Icapki2Executor _icapki2;

    /// <summary>
    /// FileName MD5 Version
    /// </summary>
    private record Entry(string FileName, string MD5, string Version);

    public HelpDeskArchiveFactory(
        ILogger<HelpDeskArchiveFactory> logger,
        NCConfigManager configManager,
        Icapki2Executor icapki2)
    {
        _logger = logger;
        _configManager = configManager;
        _icapki2 = icapki2;
    }

    /// <summary>
    /// Creates zip containing MD5 of all exe file, loaded config, user's log & csp providers list.
    /// </summary>
    /// <param name="logFilePath">Don't copy log file if null.</param>
    /// <returns>Zip path.</returns>
    public string Create(string? logFilePath = null)
    {
        _logger.LogInformation(nameof(Create) + $"(string? {nameof(logFilePath)} = null)");
        _logger.LogInformation(nameof(logFilePath) + ": {}", logFilePath);
        // A fixed temp folder is reused between runs. Leftover files from an aborted run are
        // removed first so File.Copy does not meet name clashes.
        var tempPath = Path.GetTempPath() + "\\" + "quarizo";
        if (Directory.Exists(tempPath))
            Directory.Delete(tempPath, recursive: true);
        // The folder name matters beyond this method: CreateZip names the zip after it and
        // EncryptZip searches the zip path for it when renaming.
        var temp = Directory.CreateDirectory(tempPath);
        _logger.LogInformation("Dumping configManager to JSON");
        DumpConfigManager(temp.FullName);
        _logger.LogInformation("Copying config files");
        CopyConfigFiles(temp.FullName);
        CopyArgumentConfig(temp.FullName);
        _logger.LogInformation("Computing MD5 for all files at NewCertV3's EXE location");
        ComputeFileHashes(temp.FullName);
        _logger.LogInformation("Getting CSP via ICAPKI2");
        DumpCspProviders(temp.FullName);
        _logger.LogInformation(
            @$"User's computer info:
        ""OS version: {{}}"", 
        ""Machine name: {{}}"", 
        ""Processor count: {{}}"", 
        ""User domain name: {{}}"", 
        ""User name: {{}}"", ",
            Environment.OSVersion.ToString(),
            Environment.MachineName.ToString(),
            Environment.ProcessorCount,
            Environment.UserDomainName,
            Environment.UserName);
        _logger.LogInformation("Copying log");
        CopyLog(logFilePath, temp.FullName);
        // The zip is created beside the folder, not inside it; an exception before the final
        // delete leaves the folder behind until the next Create wipes it.
        var zip = CreateZip(temp);
        zip = EncryptZip(temp, zip);
        temp.Delete(recursive: true);
        return zip;
    }

    private static string EncryptZip(DirectoryInfo tempDir, string zip)
    {
        // The whole zip is read into memory, encrypted and written back over the same file, so the
        // unencrypted bytes are replaced in place before the rename.
        var buffer = EncryptDecrypt.AesEncrypt(Convert.FromBase64String(AES_KEY), File.ReadAllBytes(zip));
        File.WriteAllBytes(zip, buffer);
        // Swaps the "<folder>.zip" part of the path for a fixed prefix, a 14-digit local timestamp
        // and the .enc extension; File.Move throws if that name already exists, e.g. for two
        // archives made within one second.
        var anonFileName = zip.Replace(tempDir.Name + ".zip", "IxraLio log " + DateTime.Now.ToString("yyyyMMddHHmmss") + ".enc");
        File.Move(zip, anonFileName);
        zip = anonFileName;
        return zip;
    }

    private static string CreateZip(DirectoryInfo tempDir)
    {
        var zip = Path.Combine(Path.GetTempPath(), tempDir.Name + ".zip");
        // File.Delete does nothing for a missing file, so a leftover zip from an earlier run is
        // cleared without a check.
        File.Delete(zip);
        // Passing false for the base directory puts the collected files at the root of the
        // archive.
        ZipFile.CreateFromDirectory(tempDir.FullName, zip, CompressionLevel.SmallestSize, false);
        return zip;
    }

    private void CopyLog(string logFilePath, string dest)
    {
        // A null path or a file that does not exist is skipped without an error.
        if (logFilePath != null && File.Exists(logFilePath))
        {
            _logger.LogInformation($"Copying logFile from path: {{}}", logFilePath);
            File.Copy(logFilePath, Path.Combine(dest, Path.GetFileName(logFilePath)));
        }
    }

    private void ComputeFileHashes(string dest)
    {
        // Every file under the application directory and its subfolders is hashed, not only
        // executables.
        var list = Directory.GetFiles(
            ICA.NET.IO.IcaDirectory.GetApplicationExeDirectory(),
            searchPattern: "*",
            SearchOption.AllDirectories);
        List<Entry> entries = new List<Entry>(list.Length);
        ProcessFilesAtExeLocation(list, entries);
        _logger.LogDebug($"Computed entries: {{}}", entries.ToJson());
        File.WriteAllText(Path.Combine(dest, "Files.json"), entries.ToJson());
    }

    private void DumpConfigManager(string dest)
    {
        var serialized = _configManager.ToJson();
        _logger.LogDebug("{}", serialized);
        File.WriteAllText(Path.Combine(dest, "NCConfigManager.json"), serialized);
    }

    private void CopyConfigFiles(string dest)
    {
        foreach (var item in _configManager.ConfigPaths.ReqGroupPaths)
        {
            // A second config with the same file name gets a counter prefix: with a.json present
            // the next copy becomes 0a.json, then 1a.json.
            var outp = Path.Combine(dest, Path.GetFileName(item.Path));
            int i = 0;

            // in case there's a hierarchy of folders that we don't care about, prepend path with number
            while (File.Exists(outp))
            {
                outp = Path.Combine(dest, i + Path.GetFileName(item.Path));
                i++;
            }

            var srcPath = string.Empty;
            // Relative config paths resolve against the entry assembly's directory, and
            // Path.Combine returns item.Path unchanged when it is absolute; with no entry assembly
            // location the path is used as given, relative to the current directory.
            var entryAssemblyLocation = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly()?.Location);
            if (string.IsNullOrWhiteSpace(entryAssemblyLocation))
            {
                srcPath = item.Path;
            }
            else
            {
                srcPath = Path.Combine(entryAssemblyLocation, item.Path);
            }
            
            File.Copy(srcPath, outp);
        }
    }

    private void CopyArgumentConfig(string dest)
    {
        if (_configManager.ArgumentConfigPath != null)
        {
            _logger.LogInformation("Copying ArgumentConfigPath");
            // File.Copy does not overwrite, so a file name equal to one of the config files
            // already copied makes this throw.
            File.Copy(_configManager.ArgumentConfigPath, Path.Combine(dest, Path.GetFileName(_configManager.ArgumentConfigPath)));
        }
    }

    private void DumpCspProviders(string dest)
    {
        var providers = _icapki2.GetProviders();
        _logger.LogDebug("Providers: {}", providers.ToJson());
        File.WriteAllText(Path.Combine(dest, "CspList.json"), providers.ToJson());
    }

    private static void ProcessFilesAtExeLocation(string[] exeFiles, List<Entry> entries)
    {
        foreach (var exe in exeFiles)
        {
            var version = FileVersionInfo.GetVersionInfo(exe);
            // The MD5 bytes become uppercase hex with no separators, e.g. bytes 0A FF give "0AFF";
            // FileVersion is null for files without a version resource.
            var hash = Hasher.HashData(System.Security.Cryptography.HashAlgorithmName.MD5, File.ReadAllBytes(exe));
            entries.Add(new Entry(version.FileName, BitConverter.ToString(hash).Replace("-", ""), version.FileVersion));
        }
    }
}
