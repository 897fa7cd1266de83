/*
 * Display wrapper for a certificate in the renewal list. It adds an IsSelected flag that notifies
 * bound views when it is set.
 */
using ICA.NET.ICAPKI2.Models;
using QuariZo.Shared.Models.Certificates;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace QuariZo.Shared.ViewModels.Renewal
{
    public class DisplayCertModel : CertificateModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Builds the base from the source's Icapki2Cert through the private constructor. It then
        /// copies CertIntercon_RelatedCert, which the base constructor does not receive.
        /// </summary>
        public DisplayCertModel(CertificateModel certificateModel) : this(certificateModel.Icapki2Cert)
        {
            CertIntercon_RelatedCert = certificateModel.CertIntercon_RelatedCert;
        }

        private DisplayCertModel(Icapki2Certificate cert) : base(cert)
        {

        }

        private bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                // Raised on every set, even when the value is unchanged.
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;
        public void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
