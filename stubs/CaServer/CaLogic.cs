// Stands in for the CA's servers (renewal endpoint "renreq3" QICA/SICA and e-mail OTP check "otp4ev"): request checks, state and XML answers.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace QuariZo.Stubs.CaServer;

/// <summary>
/// Error codes written to Error/Code and to Body@status (the client's "send existing request" page
/// shows Body@status as the error code, the finish page shows Error/Message).
/// </summary>
public static class CaErrorCodes
{
    // Renewal (renreq3)
    public const string NoPkcs7Block = "100";       // body has no -----BEGIN/END PKCS7----- block
    public const string TooManyBlocks = "101";      // more than two blocks (master + twin slave)
    public const string BadBase64 = "102";          // block is not Base64
    public const string NotSignedCms = "103";       // not a CMS/PKCS#7 SignedData structure
    public const string NoContent = "104";          // detached signature or content not id-data
    public const string NoSignerCertificate = "105"; // no signer, or signer certificate not in the CMS
    public const string BadSignature = "106";       // CMS signature does not verify
    public const string BadRenewalXml = "110";      // signed content is not the <ICA><Request> XML
    public const string WrongRequestType = "111";   // Header/Type is not "renewalrequest"
    public const string BadCertSend = "112";        // CertSend not yes|no|zip
    public const string NoPkcs10 = "120";           // KeyAndRequestData/Request missing or empty
    public const string BadPkcs10 = "121";          // PKCS#10 not Base64/PEM or not decodable
    public const string BadPkcs10Signature = "122"; // PKCS#10 self-signature does not verify
    // otp4ev
    public const string BadOtpXml = "200";          // not XML, or root not <ICA>/<DORTELOR>, or no Request
    public const string WrongOtpType = "201";       // Header Type is not "otp4ev" or SubType does not match the URL
    public const string NoEmail = "202";            // create without an e-mail
    public const string BadOtpField = "203";        // Language not cs|en|sk, or OtpOutput not Email|Response
    // any handler
    public const string Internal = "999";
}

public sealed class CaException(string code, string message) : Exception(message)
{
    public string Code { get; } = code;
}

/// <summary>One signed block of a renewal request (the master, or the twin slave).</summary>
public sealed record RenewalPart(
    int Index,
    string SignerSubject,
    string SignerSerialNumber,
    string SignerThumbprint,
    string CsrSubject,
    string CsrPublicKeyAlgorithm,
    string CsrPem,
    string? Client,
    string? CardNumber,
    string? ChallengePassword,
    string? CertSend);

/// <summary>A renewal request recorded under its ReqID; a twin pair is one record with two parts.</summary>
public sealed record RenewalRecord(long ReqId, string CaType, DateTimeOffset Received, IReadOnlyList<RenewalPart> Parts);

[JsonConverter(typeof(JsonStringEnumConverter<OtpStatus>))]
public enum OtpStatus
{
    /// <summary>Created, OTP not yet confirmed: answered as not_checked.</summary>
    Pending,
    /// <summary>Confirmed (or auto-confirmed): answered as checked.</summary>
    Checked,
}

public sealed record OtpEntry(string Email, string CommonName, OtpStatus Status, string Otp, string Language,
    string OtpOutput, DateTimeOffset Created, DateTimeOffset CheckTimeTo);

public readonly record struct OtpKey(string Email, string CommonName)
{
    /// <summary>E-mail compared case-insensitively, common name exactly (both trimmed).</summary>
    public static OtpKey Of(string? email, string? commonName) =>
        new((email ?? "").Trim().ToLowerInvariant(), (commonName ?? "").Trim());
}

/// <summary>In-memory state of the stand-in CA; a singleton in the app's services.</summary>
public sealed class CaServerState
{
    private long _lastReqId;

    /// <summary>When true, otp4ev/create makes the pair checked at once instead of pending.</summary>
    public bool OtpAutoConfirm { get; set; }

    public ConcurrentDictionary<long, RenewalRecord> Requests { get; } = new();

    public ConcurrentDictionary<OtpKey, OtpEntry> Otp { get; } = new();

    public long NextReqId() => Interlocked.Increment(ref _lastReqId);
}

/// <summary>Builds the answer documents and writes them as UTF-8 XML without BOM or namespaces.</summary>
public static class CaXml
{
    public static XElement Answer(string root, XElement? header, XElement body) =>
        new(root, new XElement("Answer", header, body));

    public static XElement Ok(params object?[] content) =>
        new("Body", new XAttribute("status", "OK"), new XElement("OK", content));

    public static XElement Error(string code, string message) =>
        new("Body", new XAttribute("status", code),
            new XElement("Error", new XElement("Code", code), new XElement("Message", message)));

    public static XElement Header(string type, string version, string? subType = null) =>
        new("Header", new XElement("Type", new XAttribute("version", version), type),
            subType is null ? null : new XElement("SubType", subType));

    public static byte[] ToBytes(XElement root)
    {
        using var ms = new MemoryStream();
        using (var w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
        {
            new XDocument(new XDeclaration("1.0", "utf-8", null), root).Save(w);
        }
        return ms.ToArray();
    }

    /// <summary>Parses XML bytes (BOM and encoding declaration honoured, no DTDs).</summary>
    public static XDocument Load(byte[] bytes)
    {
        using var ms = new MemoryStream(bytes);
        using var r = XmlReader.Create(ms, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
        return XDocument.Load(r);
    }

    public static string? Text(XElement? e) => e?.Value.Trim();
}

/// <summary>
/// The renewal endpoint: body = one or two "-----BEGIN PKCS7-----" blocks (joined by "\n"), each a
/// CMS SignedData over the UTF-8 (BOM-prefixed) XML
/// &lt;ICA&gt;&lt;Request&gt;&lt;Header&gt;&lt;Type version="4"&gt;renewalrequest&lt;/Type&gt;...&lt;Body&gt;&lt;KeyAndRequestData&gt;&lt;Request&gt;PKCS#10&lt;/Request&gt;.
/// Answer: &lt;ICA&gt;&lt;Answer&gt;&lt;Body status="OK"&gt;&lt;OK&gt;&lt;ReqID ca_type="Q|S"&gt;id&lt;/ReqID&gt;.
/// </summary>
public static class Renewal
{
    private static readonly Regex Pkcs7Block = new(@"-----BEGIN PKCS7-----(.*?)-----END PKCS7-----", RegexOptions.Singleline);
    private static readonly Regex CsrPem = new(@"-----BEGIN (?:NEW )?CERTIFICATE REQUEST-----(.*?)-----END (?:NEW )?CERTIFICATE REQUEST-----", RegexOptions.Singleline);
    private static readonly Regex Whitespace = new(@"\s+");
    private const string IdData = "1.2.840.113549.1.7.1";

    public static XElement Handle(string body, string caType, CaServerState state, ILogger log)
    {
        var header = CaXml.Header("renewalrequest", "4");
        try
        {
            var blocks = Pkcs7Block.Matches(body);
            if (blocks.Count == 0)
            {
                throw new CaException(CaErrorCodes.NoPkcs7Block, "The request contains no PKCS7 block.");
            }
            if (blocks.Count > 2)
            {
                throw new CaException(CaErrorCodes.TooManyBlocks, $"The request contains {blocks.Count} PKCS7 blocks; at most 2 are allowed.");
            }

            var parts = blocks.Select((m, i) => ParseBlock(m.Groups[1].Value, i + 1)).ToList();
            long id = state.NextReqId();
            state.Requests[id] = new RenewalRecord(id, caType, DateTimeOffset.UtcNow, parts);
            log.LogInformation("Renewal {Id} ({CaType}ICA): {Parts}", id, caType,
                string.Join("; ", parts.Select(p => $"signer '{p.SignerSubject}' SN {p.SignerSerialNumber}, CSR '{p.CsrSubject}'")));

            var answer = CaXml.Answer("ICA", header,
                CaXml.Ok(new XElement("ReqID", new XAttribute("ca_type", caType), id.ToString())));
            answer.Element("Answer")!.Add(new XAttribute("product_version", "9.16"), new XAttribute("product_name", "Certification Authority"));
            return answer;
        }
        catch (CaException e)
        {
            log.LogWarning("Renewal refused ({CaType}ICA): {Code} {Message}", caType, e.Code, e.Message);
            return CaXml.Answer("ICA", header, CaXml.Error(e.Code, e.Message));
        }
        catch (Exception e)
        {
            log.LogError(e, "Renewal failed");
            return CaXml.Answer("ICA", header, CaXml.Error(CaErrorCodes.Internal, "Internal error: " + e.Message));
        }
    }

    private static RenewalPart ParseBlock(string base64, int index)
    {
        string where = $"PKCS7 block {index}";
        byte[] der;
        try
        {
            der = Convert.FromBase64String(Whitespace.Replace(base64, ""));
        }
        catch (FormatException)
        {
            throw new CaException(CaErrorCodes.BadBase64, $"{where} is not valid Base64.");
        }

        var cms = new SignedCms();
        try
        {
            cms.Decode(der);
        }
        catch (CryptographicException e)
        {
            throw new CaException(CaErrorCodes.NotSignedCms, $"{where} is not a CMS SignedData: {e.Message}");
        }

        if (cms.Detached || cms.ContentInfo.Content.Length == 0 || cms.ContentInfo.ContentType.Value != IdData)
        {
            throw new CaException(CaErrorCodes.NoContent, $"{where} does not encapsulate the request (detached or not id-data).");
        }
        if (cms.SignerInfos.Count == 0)
        {
            throw new CaException(CaErrorCodes.NoSignerCertificate, $"{where} has no signer.");
        }
        foreach (var si in cms.SignerInfos)
        {
            if (si.Certificate is null)
            {
                throw new CaException(CaErrorCodes.NoSignerCertificate, $"{where}: the signer certificate is not included.");
            }
        }
        try
        {
            // Signature only: the renewed certificates are not chained to anything this stand-in trusts.
            cms.CheckSignature(verifySignatureOnly: true);
        }
        catch (CryptographicException e)
        {
            throw new CaException(CaErrorCodes.BadSignature, $"{where}: the signature does not verify: {e.Message}");
        }
        X509Certificate2 signer = cms.SignerInfos[0].Certificate!;

        XDocument doc;
        try
        {
            doc = CaXml.Load(cms.ContentInfo.Content);
        }
        catch (XmlException e)
        {
            throw new CaException(CaErrorCodes.BadRenewalXml, $"{where}: the signed content is not XML: {e.Message}");
        }
        var root = doc.Root!;
        if (root.Name != "ICA")
        {
            throw new CaException(CaErrorCodes.BadRenewalXml, $"{where}: the root element is <{root.Name}>, expected <ICA>.");
        }
        var request = root.Element("Request")
            ?? throw new CaException(CaErrorCodes.BadRenewalXml, $"{where}: <ICA> has no <Request>.");
        string? type = CaXml.Text(request.Element("Header")?.Element("Type"));
        if (type != "renewalrequest")
        {
            throw new CaException(CaErrorCodes.WrongRequestType, $"{where}: Header/Type is '{type}', expected 'renewalrequest'.");
        }
        var body = request.Element("Body")
            ?? throw new CaException(CaErrorCodes.BadRenewalXml, $"{where}: <Request> has no <Body>.");
        var keyData = body.Element("KeyAndRequestData");
        string? csrText = CaXml.Text(keyData?.Element("Request"));
        if (string.IsNullOrEmpty(csrText))
        {
            throw new CaException(CaErrorCodes.NoPkcs10, $"{where}: Body/KeyAndRequestData/Request is missing or empty.");
        }
        var props = body.Element("CertificateProperties");
        string? certSend = CaXml.Text(props?.Element("CertSend"));
        if (certSend is not null and not ("yes" or "no" or "zip"))
        {
            throw new CaException(CaErrorCodes.BadCertSend, $"{where}: CertSend '{certSend}' is not yes|no|zip.");
        }

        var csr = LoadCsr(csrText, where, out byte[] csrDer);
        return new RenewalPart(
            index,
            signer.Subject,
            signer.SerialNumber,
            signer.Thumbprint,
            csr.SubjectName.Name,
            csr.PublicKey.Oid.FriendlyName ?? csr.PublicKey.Oid.Value ?? "",
            PemEncoding.WriteString("CERTIFICATE REQUEST", csrDer),
            CaXml.Text(request.Element("Header")?.Element("Client")),
            CaXml.Text(keyData!.Element("CardNumber")),
            props?.Element("ChallengePassword")?.Value,
            certSend);
    }

    /// <summary>Accepts PEM ("CERTIFICATE REQUEST" or "NEW CERTIFICATE REQUEST") or bare Base64 DER.</summary>
    private static CertificateRequest LoadCsr(string text, string where, out byte[] der)
    {
        var m = CsrPem.Match(text);
        try
        {
            der = Convert.FromBase64String(Whitespace.Replace(m.Success ? m.Groups[1].Value : text, ""));
        }
        catch (FormatException)
        {
            throw new CaException(CaErrorCodes.BadPkcs10, $"{where}: the PKCS#10 is neither PEM nor Base64.");
        }

        try
        {
            return CertificateRequest.LoadSigningRequest(der, HashAlgorithmName.SHA256,
                CertificateRequestLoadOptions.UnsafeLoadCertificateExtensions);
        }
        catch (CryptographicException e)
        {
            // Tell a well-formed request with a wrong self-signature from an undecodable one.
            try
            {
                CertificateRequest.LoadSigningRequest(der, HashAlgorithmName.SHA256,
                    CertificateRequestLoadOptions.SkipSignatureValidation | CertificateRequestLoadOptions.UnsafeLoadCertificateExtensions);
            }
            catch (CryptographicException)
            {
                throw new CaException(CaErrorCodes.BadPkcs10, $"{where}: the PKCS#10 cannot be decoded: {e.Message}");
            }
            throw new CaException(CaErrorCodes.BadPkcs10Signature, $"{where}: the PKCS#10 self-signature does not verify.");
        }
    }
}

/// <summary>
/// The otp4ev endpoints. Request: &lt;ICA|DORTELOR&gt;&lt;Request&gt;&lt;Header&gt;&lt;Type version="1"&gt;otp4ev&lt;/Type&gt;
/// &lt;SubType&gt;is_checked|create&lt;/SubType&gt;... ; the answer echoes the request's root element.
/// State per (e-mail, CN): none → not_found; created → not_checked (pending) until confirmed → checked;
/// empty e-mail → not_need.
/// </summary>
public static class Otp4ev
{
    private static readonly TimeSpan PendingLifetime = TimeSpan.FromHours(24);

    public static XElement Handle(byte[] body, string subType, CaServerState state, ILogger log)
    {
        string root = "ICA";
        var header = CaXml.Header("otp4ev", "1", subType);
        try
        {
            XDocument doc;
            try
            {
                doc = CaXml.Load(body);
            }
            catch (XmlException e)
            {
                throw new CaException(CaErrorCodes.BadOtpXml, $"The request is not XML: {e.Message}");
            }
            if (doc.Root!.Name != "ICA" && doc.Root.Name != "DORTELOR")
            {
                throw new CaException(CaErrorCodes.BadOtpXml, $"The root element is <{doc.Root.Name}>, expected <ICA> or <DORTELOR>.");
            }
            root = doc.Root.Name.LocalName;
            var request = doc.Root.Element("Request")
                ?? throw new CaException(CaErrorCodes.BadOtpXml, $"<{root}> has no <Request>.");
            string? type = CaXml.Text(request.Element("Header")?.Element("Type"));
            string? sub = CaXml.Text(request.Element("Header")?.Element("SubType"));
            if (type != "otp4ev" || sub != subType)
            {
                throw new CaException(CaErrorCodes.WrongOtpType, $"Header Type/SubType is '{type}/{sub}', expected 'otp4ev/{subType}'.");
            }
            var reqBody = request.Element("Body")
                ?? throw new CaException(CaErrorCodes.BadOtpXml, "<Request> has no <Body>.");
            string email = CaXml.Text(reqBody.Element("Email")) ?? "";
            string cn = CaXml.Text(reqBody.Element("Subject")?.Element("CommonName")) ?? "";

            var ok = subType == "is_checked" ? IsChecked(state, email, cn) : Create(state, reqBody, email, cn, log);
            log.LogInformation("otp4ev/{SubType} {Email} / {CN}: {Answer}", subType, email, cn, ok.ToString(SaveOptions.DisableFormatting));
            return CaXml.Answer(root, header, ok);
        }
        catch (CaException e)
        {
            log.LogWarning("otp4ev/{SubType} refused: {Code} {Message}", subType, e.Code, e.Message);
            return CaXml.Answer(root, header, CaXml.Error(e.Code, e.Message));
        }
        catch (Exception e)
        {
            log.LogError(e, "otp4ev/{SubType} failed", subType);
            return CaXml.Answer(root, header, CaXml.Error(CaErrorCodes.Internal, "Internal error: " + e.Message));
        }
    }

    private static XElement IsChecked(CaServerState state, string email, string cn)
    {
        if (email.Length == 0)
        {
            return CaXml.Ok(new XElement("Status", "not_need"));
        }
        if (!state.Otp.TryGetValue(OtpKey.Of(email, cn), out var e))
        {
            return CaXml.Ok(new XElement("Status", "not_found"));
        }
        return e.Status == OtpStatus.Checked
            ? CaXml.Ok(new XElement("Status", "checked"))
            : CaXml.Ok(new XElement("Status", "not_checked"),
                new XElement("CheckTimeTo", XmlConvert.ToString(e.CheckTimeTo.UtcDateTime, XmlDateTimeSerializationMode.Utc)));
    }

    private static XElement Create(CaServerState state, XElement body, string email, string cn, ILogger log)
    {
        if (email.Length == 0)
        {
            throw new CaException(CaErrorCodes.NoEmail, "Email is missing or empty.");
        }
        string language = CaXml.Text(body.Element("Language")) ?? "cs";
        if (language is not ("cs" or "en" or "sk"))
        {
            throw new CaException(CaErrorCodes.BadOtpField, $"Language '{language}' is not cs|en|sk.");
        }
        string output = CaXml.Text(body.Element("OtpOutput")) ?? "Email";
        if (output is not ("Email" or "Response"))
        {
            throw new CaException(CaErrorCodes.BadOtpField, $"OtpOutput '{output}' is not Email|Response.");
        }

        string otp = RandomNumberGenerator.GetHexString(6);
        var now = DateTimeOffset.UtcNow;
        var key = OtpKey.Of(email, cn);
        var entry = state.Otp.AddOrUpdate(key,
            _ => new OtpEntry(key.Email, key.CommonName, state.OtpAutoConfirm ? OtpStatus.Checked : OtpStatus.Pending,
                otp, language, output, now, now + PendingLifetime),
            // A pair already checked stays checked; a pending one gets a fresh OTP.
            (_, old) => old with
            {
                Status = state.OtpAutoConfirm ? OtpStatus.Checked : old.Status,
                Otp = otp, Language = language, OtpOutput = output, Created = now, CheckTimeTo = now + PendingLifetime,
            });
        if (output == "Email")
        {
            log.LogInformation("otp4ev: would e-mail OTP {Otp} to {Email} (language {Language})", otp, email, language);
        }
        return CaXml.Ok(output == "Response" ? new XElement("OtpHexValue", entry.Otp) : null);
    }

    /// <summary>Test side channel: null = no such pair, false = wrong OTP, true = now checked.</summary>
    public static bool? Confirm(CaServerState state, string email, string? cn, string otp)
    {
        var key = OtpKey.Of(email, cn);
        if (!state.Otp.TryGetValue(key, out var e))
        {
            return null;
        }
        if (!string.Equals(e.Otp, otp.Trim(), StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        state.Otp[key] = e with { Status = OtpStatus.Checked };
        return true;
    }
}
