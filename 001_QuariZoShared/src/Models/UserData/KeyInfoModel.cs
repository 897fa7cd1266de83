/*
 * Holds key-generation and certificate request settings as plain string, bool and nullable values
 * rather than GenericField wrappers. Each one raises a property-changed notification through
 * ObservableObject when set.
 */
using QuariZo.Shared.Models.Configuration;

namespace QuariZo.Shared.Models.UserData;

public class KeyInfoModel : FieldGroupBaseModel
{
    public KeyInfoModel()
    {
    }

    /// <summary>
    /// Each setter stores the value and then calls OnPropertyChanged with the property name. There
    /// is no equality check, so assigning the same value still raises a notification.
    /// </summary>
    private string _certChallengePwd;
    [Newtonsoft.Json.JsonProperty]
    public string CertChallengePwd
    {
        get => _certChallengePwd;
        set
        {
            _certChallengePwd = value;
            OnPropertyChanged(nameof(CertChallengePwd));
        }
    }

    /// <summary>
    /// A plain bool, so it has no unset state and defaults to false.
    /// </summary>
    private bool _sendCertInZip;
    [Newtonsoft.Json.JsonProperty]
    public bool SendCertInZip
    {
        get => _sendCertInZip;
        set
        {
            _sendCertInZip = value;
            OnPropertyChanged(nameof(SendCertInZip));
        }
    }

    private string _keyStore;
    [Newtonsoft.Json.JsonProperty]
    public string KeyStore
    {
        get => _keyStore;
        set
        {
            _keyStore = value;
            OnPropertyChanged(nameof(KeyStore));
        }
    }

    private string _keyAlgorithm;
    [Newtonsoft.Json.JsonProperty]
    public string KeyAlgorithm
    {
        get => _keyAlgorithm;
        set
        {
            _keyAlgorithm = value;
            OnPropertyChanged(nameof(KeyAlgorithm));
        }
    }

    /// <summary>
    /// Nullable, so a missing length stays null rather than becoming 0; the same holds for
    /// CertValidity.
    /// </summary>
    private int? _rsaKeyLength;
    [Newtonsoft.Json.JsonProperty]
    public int? RsaKeyLength
    {
        get => _rsaKeyLength;
        set
        {
            _rsaKeyLength = value;
            OnPropertyChanged(nameof(RsaKeyLength));
        }
    }

    private string _eccCurveOid;
    [Newtonsoft.Json.JsonProperty]
    public string EccCurveOid
    {
        get => _eccCurveOid;
        set
        {
            _eccCurveOid = value;
            OnPropertyChanged(nameof(EccCurveOid));
        }
    }

    private int? _certValidity;
    [Newtonsoft.Json.JsonProperty]
    public int? CertValidity
    {
        get => _certValidity;
        set
        {
            _certValidity = value;
            OnPropertyChanged(nameof(CertValidity));
        }
    }

    /// <summary>
    /// The setters notify under the public names, so bindings must use WSPrivKeyAllowExport here
    /// and WsPkAllowStrongProtection below, whose casing differs.
    /// </summary>
    private bool? _wsPkAllowExport;
    [Newtonsoft.Json.JsonProperty]
    public bool? WSPrivKeyAllowExport
    {
        get => _wsPkAllowExport;
        set
        {
            _wsPkAllowExport = value;
            OnPropertyChanged(nameof(WSPrivKeyAllowExport));
        }
    }

    private bool? _wsPkAllowStrongProtection;
    [Newtonsoft.Json.JsonProperty]
    public bool? WsPkAllowStrongProtection
    {
        get => _wsPkAllowStrongProtection;
        set
        {
            _wsPkAllowStrongProtection = value;
            OnPropertyChanged(nameof(WsPkAllowStrongProtection));
        }
    }

    /// <summary>
    /// A nullable bool, so null, true and false are three distinct states for this key usage flag.
    /// </summary>
    private bool? _kuNonRepudiation;
    [Newtonsoft.Json.JsonProperty]
    public bool? KuNonRepudiation
    {
        get => _kuNonRepudiation;
        set
        {
            _kuNonRepudiation = value;
            OnPropertyChanged(nameof(KuNonRepudiation));
        }
    }

    public void updatelang()
    {
    }
}
