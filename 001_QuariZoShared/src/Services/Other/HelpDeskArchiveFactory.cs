/*
 * Gathers diagnostic data into a scratch folder under the system temp path, zips it, encrypts the
 * zip and returns the path of the encrypted file. Create fixes the order: a JSON dump of the
 * configuration, copies of the configured files, MD5 hashes and versions of the files under the
 * application directory, the provider list from the Icapki2Executor and an optional log are
 * written first, then packed and encrypted. The folder is deleted at the end, but the returned
 * file is not.
 */
using ICA.NET;
using ICA.NET.Cryptography;
using ICA.NET.ICAPKI2;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.ICAPKI2.Operations;
using ICA.NET.IO;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Utils;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;

namespace QuariZo.Shared.Services.Other
{
	public sealed class HelpDeskArchiveFactory
	{
		/// <summary>
		/// Decoded from Base64 on every EncryptZip call and handed as the key bytes to
		/// EncryptDecrypt.AesEncrypt.
		/// </summary>
		private const string AES_KEY = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA=";

		private readonly ILogger<HelpDeskArchiveFactory> _logger;
		private readonly NCConfigManager _configManager;
		private readonly Icapki2Executor _icapki2;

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
		/// Every step writes into the same folder, which must exist before the first step and be
		/// complete before CreateZip. Any exception from a copy or write propagates, and the folder
		/// is left behind.
		/// </summary>
		public string Create(string? logFilePath = null)
		{
			_logger.LogInformation($"{nameof(Create)}(string? {nameof(logFilePath)} = null)");
			_logger.LogInformation($"{nameof(logFilePath)}: {{}}", logFilePath);

			// The folder name is fixed and reused. Files left by a run that failed before cleanup
			// would make the later copies throw, since none of them overwrite, so they are cleared.
			DirectoryInfo temp = Directory.CreateDirectory(Path.GetTempPath() + "\\quarizo");
			temp.Delete(true);
			temp.Create();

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
				@"User's computer info:
        ""OS version: {}"", 
        ""Machine name: {}"", 
        ""Processor count: {}"", 
        ""User domain name: {}"", 
        ""User name: {}"", ",
		Environment.OSVersion.ToString(),
		Environment.MachineName.ToString(),
		Environment.ProcessorCount,
		Environment.UserDomainName,
		Environment.UserName);

			_logger.LogInformation("Copying log");
			CopyLog(logFilePath, temp.FullName);

			// The zip is written next to the folder rather than inside it, so it is not packed
			// into itself and it survives the folder's deletion.
			string zip = CreateZip(temp);

			zip = EncryptZip(temp, zip);

			temp.Delete(true);

			return zip;
		}

		private static string EncryptZip(DirectoryInfo tempDir, string zip)
		{
			// The whole file is read into memory, encrypted, and written back over the same path
			// before the rename.
			byte[] contents = EncryptDecrypt.AesEncrypt(Convert.FromBase64String(AES_KEY), File.ReadAllBytes(zip));
			File.WriteAllBytes(zip, contents);
			// Only the file name part changes: quarizo.zip becomes "IxraLio log
			// <yyyyMMddHHmmss>.enc" in the same folder.
			string encryptedFile = zip.Replace($"{tempDir.Name}.zip",
				$"IxraLio log {DateTime.Now:yyyyMMddHHmmss}.enc");

			File.Move(zip, encryptedFile);
			zip = encryptedFile;
			return zip;
		}

		private static string CreateZip(DirectoryInfo tempDir)
		{
			string zip = Path.Combine(Path.GetTempPath(), $"{tempDir.Name}.zip");
			// CreateFromDirectory throws if the target already exists, and File.Delete does
			// nothing for a missing file, so a leftover quarizo.zip does not stop a new run.
			File.Delete(zip);
			// With includeBaseDirectory false, entries sit at the archive root, so the archive
			// holds "Files.json" rather than "quarizo/Files.json".
			ZipFile.CreateFromDirectory(tempDir.FullName, zip, CompressionLevel.SmallestSize, false);
			return zip;
		}

		private void CopyLog(string? logFilePath, string dest)
		{
			// A null or missing path is skipped without error, and the archive then has no log.
			if (logFilePath != null && File.Exists(logFilePath))
			{
				_logger.LogInformation("Copying logFile from path: {}", logFilePath);
				File.Copy(logFilePath, Path.Combine(dest, Path.GetFileName(logFilePath)));
			}
		}

		private void ComputeFileHashes(string dest)
		{
			// Lists every file below the application directory recursively, not only executables.
			string[] exeFiles = Directory.GetFiles(
							IcaDirectory.GetApplicationExeDirectory(), "*",
							SearchOption.AllDirectories);
			var entries = new List<Entry>(exeFiles.Length);

			ProcessFilesAtExeLocation(exeFiles, entries);
			_logger.LogDebug("Computed entries: {}", entries.ToJson());

			File.WriteAllText(Path.Combine(dest, "Files.json"), entries.ToJson());
		}

		private void DumpConfigManager(string dest)
		{
			string serializedConfig = _configManager.ToJson()!;
			_logger.LogDebug("{}", serializedConfig);
			File.WriteAllText(Path.Combine(dest, "NCConfigManager.json"), serializedConfig);
		}

		private void CopyConfigFiles(string dest)
		{
			foreach (ReqGroupConfigPath path in _configManager.ConfigPaths.ReqGroupPaths)
			{
				// filename might not be unique, so we must ensure uniqueness
				string destPath = Path.Combine(dest, Path.GetFileName(path.Path));
				// The counter restarts for each config path. A second "req.json" becomes
				// "0req.json", and a third becomes "1req.json" because "0req.json" already exists.
				int i = 0;
				while (File.Exists(destPath))
				{
					destPath = Path.Combine(dest, i++ + Path.GetFileName(path.Path));
				}

				string srcPath = string.Empty;
				// Relative paths resolve against the entry assembly's folder, and Path.Combine
				// returns path.Path unchanged when it is rooted. Without a usable entry assembly
				// location, the path is used as given.
				string? selfPath = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location);
				if (string.IsNullOrWhiteSpace(selfPath))
				{
					srcPath = path.Path; // absolute or relative path to CWD
				}
				else
				{
					srcPath = Path.Combine(selfPath, path.Path);
				}

				File.Copy(srcPath, destPath);
			}
		}

		private void CopyArgumentConfig(string dest)
		{
			if (_configManager.ArgumentConfigPath != null)
			{
				_logger.LogInformation("Copying ArgumentConfigPath");
				// Unlike CopyConfigFiles, this does no renaming, so a name already present in the
				// folder makes File.Copy throw.
				File.Copy(_configManager.ArgumentConfigPath, Path.Combine(dest, Path.GetFileName(_configManager.ArgumentConfigPath)));
			}
		}

		private void DumpCspProviders(string dest)
		{
			List<Provider> providers = _icapki2.GetProviders();
			_logger.LogDebug("Providers: {}", providers.ToJson());

			File.WriteAllText(Path.Combine(dest, "CspList.json"), providers.ToJson());
		}

		private static void ProcessFilesAtExeLocation(string[] exeFiles, List<Entry> entries)
		{
			foreach (string exeFile in exeFiles)
			{
				var info = FileVersionInfo.GetVersionInfo(exeFile);
				// Hashes the full file contents. BitConverter gives "0A-FF" for the bytes 0x0A and
				// 0xFF, and removing the dashes leaves "0AFF".
				byte[] hash = Hasher.HashData(HashAlgorithmName.MD5, File.ReadAllBytes(exeFile));

				entries.Add(new Entry(info.FileName, BitConverter.ToString(hash).Replace("-", ""),
					info.FileVersion!));
			}
		}

		private record Entry(string FileName, string MD5, string Version);
	}
}
