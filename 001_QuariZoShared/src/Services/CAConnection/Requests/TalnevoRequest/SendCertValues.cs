/*
 * Three choices for a certificate: not sent, sent open, or sent zipped.
 */
namespace QuariZo.Shared.Services.CAConnection.Requests.TalnevoRequest
{
    public enum SendCertValues
    {
        DoNotSend,
        SendOpen,
        SendZip
    }
}
