// Stand-in for the maker's ICAPKI2 library (ICA.NET.ICAPKI2): the namespace Models.XAdES exists only
// because CreateRequestVMBase.2.cs imports it; no XAdES member is used anywhere, so it holds one marker.
namespace ICA.NET.ICAPKI2.Models.XAdES;

/// <summary>Marker: XAdES signing is not part of this stand-in.</summary>
public static class XadesNotSupported;
