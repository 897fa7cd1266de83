/*
 * Two output kinds, Email and Response, numbered zero and one by default.
 */
namespace QuariZo.Shared.Services.CAConnection.Requests.CARequests.EmailCheckCreate;

public enum OtpOutputType
{
    Email,
    Response
}
