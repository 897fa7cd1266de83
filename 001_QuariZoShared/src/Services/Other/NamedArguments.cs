/*
 * Holds parsed command-line options as immutable records, with each string constant naming the
 * switch that fills the property beside it. The abstract base carries the options shared by all
 * modes. The nested RenewalArguments adds renewal options through its constructor and keeps the
 * ignored-reader list as one raw string that is split on first use.
 */
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Utils.JsonConverters;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace QuariZo.Shared.Services.Other
{
	public abstract record NamedArguments
	{
		public const string ENVIRONMENT = "--environment";
		public AppEnvironment Environment { get; init; }

		public const string LANGUAGE = "--language";
		public AppLanguage? Language { get; init; }

		public const string USE_NAMED_ARGS = "--use-named-args";

		// Renewal certificates specific arguments
		public const string RENEWAL = "--renewal";
		/// <summary>
		/// Derives from the enclosing record, so a renewal instance also carries Environment,
		/// Language and the card restriction properties, which are set with init.
		/// </summary>
		public record RenewalArguments : NamedArguments
		{
			public const string READER_NAME = "--renewal-reader";
			public string ReaderName { get; init; }

			public const string READER_NAMES_TO_IGNORE = "--renewal-ignored-readers";
			private readonly string ReaderNamesToIgnoreRaw;
			private string[]? _readerNamesToIgnore;
			public IReadOnlyList<string> ForbiddenReaders
			{
				get
				{
					if (string.IsNullOrEmpty(ReaderNamesToIgnoreRaw))
					{
						return Array.Empty<string>();
					}
					else
					{
						if (_readerNamesToIgnore == null)
						{
							// Splits on the literal text "%20", not on spaces, so "A%20B" gives
							// ["A","B"]. The result is cached, and later reads return the same
							// array.
							_readerNamesToIgnore = ReaderNamesToIgnoreRaw.Split("%20") ?? Array.Empty<string>();
						}

						return _readerNamesToIgnore;
					}
				}
			}

			public const string REQUEST_FILE = "--renewal-request-file";
			[JsonConverter(typeof(FileInfoStringConverter))]
			public FileInfo RequestFile { get; init; }

			public const string RENEWING_OPERATOR_CERTIFICATE = "--renewal-operator";
			public bool RenewingOperatorCertificate { get; init; }

			public const string OPERATOR_CERTIFICATE_SERIAL_NUMBER = "--renewal-cert-sn";
			public string CertificateSerialNumber { get; init; }

			public const string CHANGE_CARD = "--renewal-change-card";
			public bool ChangeCard { get; init; }

			public RenewalArguments(
				string readerName,
				FileInfo requestFile,
				bool renewingOperatorCertificate,
				string operatorCertificateSerialNumber,
				bool changeCard,
				string readerNamesToIgnoreRaw)
			{
				ReaderName = readerName;
				RequestFile = requestFile;
				RenewingOperatorCertificate = renewingOperatorCertificate;
				CertificateSerialNumber = operatorCertificateSerialNumber;
				ChangeCard = changeCard;
				ReaderNamesToIgnoreRaw = readerNamesToIgnoreRaw;
			}
		}

		public const string CARD_RESTRICTIONS_FILE = "--card-restrictions-file";
		public string CardRestrictionsFile { get; init; }

		/// <summary>
		/// Defaults to an empty array, so callers can enumerate it when no prefixes are set.
		/// </summary>
		public string[] RestricedCardPrefixes { get; init; } = Array.Empty<string>();
	}
}
