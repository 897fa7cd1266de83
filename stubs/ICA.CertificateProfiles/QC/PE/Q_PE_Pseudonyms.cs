// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): qualified
// pseudonym certificates of a natural person, Czech and Slovak.
using ICA.CertificateProfiles.Definitions.Common;
using ICA.CertificateProfiles.Definitions.Common.Bases;

namespace ICA.CertificateProfiles.Definitions.QC.PE;

public class Q_PE_CZ_Pseudonym(Pseudonym? pseudonym, CountryName? country, string? serialNumber, Address? address)
    : PseudonymProfile(pseudonym, country, serialNumber, address);

public class Q_PE_SK_Pseudonym(Pseudonym? pseudonym, CountryName? country, string? serialNumber, Address? address)
    : PseudonymProfile(pseudonym, country, serialNumber, address);
