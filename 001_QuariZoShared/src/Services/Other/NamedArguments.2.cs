/*
 * Describes command-line options as named string constants and holds the values they carry: the
 * base record keeps settings shared by every mode, and the nested renewal record adds renewal-only
 * values. The raw ignored-reader text stays private and is turned into a list only when
 * ForbiddenReaders is first read, which then caches the split result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Utils.JsonConverters;
using Newtonsoft.Json;

namespace QuariZo.Shared.Services.Other;

public abstract record NamedArguments
{
    public const string USE_NAMED_ARGS = "--use-named-args";
    public const string RENEWAL = "--renewal";
    public const string ENVIRONMENT = "--environment";
    public const string CARD_RESTRICTIONS_FILE = "--card-restrictions-file";
    public const string LANGUAGE = "--language";

    public AppEnvironment Environment { get; init; }
    public string CardRestrictionsFile { get; init; }
    /// <summary>
    /// Defaults to an empty array, so readers get no null when no prefixes are supplied.
    /// </summary>
    public string[] RestricedCardPrefixes { get; init; } = Array.Empty<string>();
    public AppLanguage? Language { get; init; }

    public record RenewalArguments : NamedArguments
    {
        public const string READER_NAME                    = "--renewal-reader";
        public const string READER_NAMES_TO_IGNORE         = "--renewal-ignored-readers";
        public const string REQUEST_FILE                   = "--renewal-request-file";
        public const string RENEWING_OPERATOR_CERTIFICATE  = "--renewal-operator";
        public const string OPERATOR_CERTIFICATE_SERIAL_NUMBER = "--renewal-cert-sn";
        public const string CHANGE_CARD = "--renewal-change-card";

        /// <summary>
        /// Stores each argument as given; the serial-number parameter goes into
        /// CertificateSerialNumber, and the ignored-reader string is kept unparsed until
        /// ForbiddenReaders is read.
        /// </summary>
        public RenewalArguments(
            string           readerName,
            FileInfo         requestFile,
            bool             renewingOperatorCertificate,
            string           operatorCertificateSerialNumber,
            bool             changeCard,
            string           readerNamesToIgnoreRaw)
        {
            ReaderName                  = readerName;
            RequestFile                 = requestFile;
            RenewingOperatorCertificate = renewingOperatorCertificate;
            CertificateSerialNumber     = operatorCertificateSerialNumber;
            ChangeCard                  = changeCard;
            ReaderNamesToIgnoreRaw      = readerNamesToIgnoreRaw;
        }
        
        public string ReaderName { get; init; }
        
        /// <summary>
        /// Cache for the split reader names; it stays null until ForbiddenReaders first finds a
        /// non-empty raw value.
        /// </summary>
        private string[] _readerNamesToIgnore;
        private string ReaderNamesToIgnoreRaw { get; init; }
        public IReadOnlyList<string> ForbiddenReaders
        {
            get
            {
                // When IsNullOrEmpty reports the raw value as empty, a fresh empty list is
                // returned and nothing is cached.
                if (ReaderNamesToIgnoreRaw.IsNullOrEmpty()) return Array.Empty<string>();

                // Splits on the literal three-character text "%20", not on spaces, so
                // "ReaderA%20ReaderB" yields "ReaderA" and "ReaderB"; the raw value is init-only,
                // so the cached result stays consistent with it.
                _readerNamesToIgnore ??= ReaderNamesToIgnoreRaw.Split("%20") ?? Array.Empty<string>();

                return _readerNamesToIgnore;
            }
        }

        /// <summary>
        /// Newtonsoft.Json uses FileInfoStringConverter for this property instead of serializing
        /// the FileInfo object's members.
        /// </summary>
        [JsonConverter(typeof(FileInfoStringConverter))]
        public FileInfo RequestFile { get; init; }
        public bool    RenewingOperatorCertificate { get; init; }
        public string  CertificateSerialNumber { get; init; }
        public bool    ChangeCard { get; init; }
    }
}
