// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): callers import
// this namespace without using anything from it; a type is needed for the namespace to exist.
namespace ICA.CertificateProfiles.Definitions.AcroForms;

internal static class NamespaceMarker
{
}
