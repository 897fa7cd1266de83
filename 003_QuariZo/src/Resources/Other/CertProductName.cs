namespace QuariZo.Resources.Other
{
    /// <summary>Product names shown beside page headers.</summary>
    public static class CertProductName
    {
        public const string PSEUDONYM = "PSEUDONYM";
    }
}
