// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): qualified
// certificates of a natural person, Czech and Slovak, without and with an organisation.
using ICA.CertificateProfiles.Definitions.Common;
using ICA.CertificateProfiles.Definitions.Common.Bases;

namespace ICA.CertificateProfiles.Definitions.QC.Q_PE;

public class Q_PE_CZ(Person person, Address? address) : PersonProfile(person, null, address);

public class Q_PE_CZ_WithOrganization(Person person, Organization organization, Address? address)
    : PersonProfile(person, organization, address);

/// <summary>With the SK IK MPSV option the person carries two serial numbers.</summary>
public class Q_PE_SK(Person person, Address? address) : PersonProfile(person, null, address);

public class Q_PE_SK_WithOrganization(Person person, Organization organization, Address? address)
    : PersonProfile(person, organization, address);
