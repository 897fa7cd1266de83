/*
 * Contract for checking and requesting email verification by email and common name.
 */
namespace QuariZo.Shared.Models.Request;

public interface IEmailVerifyFacade
{
    Task<bool> IsEmailVerifiedAsync(string email, string commonName);
    Task CreateEmailVerifyRequestAsync(string email, string commonName);
}
